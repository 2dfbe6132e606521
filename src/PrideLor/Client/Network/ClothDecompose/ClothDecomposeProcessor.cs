/*
 * Defines the wire messages and config records for two features: breaking clothing down into
 * debris, and a mystical store whose stock, refresh costs and exchange limits come from the
 * server. Client requests encode at most one field each, while server replies decode their fields
 * in a fixed order and pass arrays of IDoDecode records to NetReadBuffer.GetArray. Most encoders
 * and decoders here return false for a null buffer and true otherwise, so the result tells a
 * caller only whether a buffer was given. CMysteriousShopConfig also merges its two debris arrays
 * into the inherited request list and maps a single price onto the matching currency field.
 */
using UnityEngine;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;
using System.Collections.Generic;
using PrideLor.Client;





namespace PrideLor.Client.Network.ClothDecompose
{
    //***********************神秘商店协议**************************//
    /// <summary>
    /// 神秘商店商品配置   换来的物品(开箱) + 请求的物品
    /// </summary>
    public class CMysteriousShopConfig : MallExchangeInfoBase, IDoDecode
    {
        /// <summary>
        /// Low-tier debris read from the wire; doDecode copies it, followed by m_listHighDebris,
        /// into the inherited m_ListRequestItem.
        /// </summary>
        private RewardItemElem[] m_listLowDebris = null;       //低级碎片 和低级碎片合成的物品 listRequestItem
        private RewardItemElem[] m_listHighDebris = null;      //高级碎片  和高级碎片合成的物品
        public int m_nExchangeCount = 0;     //兑换次数  为0时  无限兑换
        public bool m_IsRare = false;        //是稀有箱子
        public int m_nAlreadyExchangeCount =0;     //已经兑换的次数

        /// <summary>
        /// Owned when the inherited m_nAlreadyHave flag is set, or when a positive exchange limit
        /// has been reached; with a limit of 3, two exchanges give false and three give true, while
        /// a limit of 0 never makes this true by itself.
        /// </summary>
        public override bool AlreadyHave
        {
            get 
            {
                bool isBuyed = false;
                if (m_nAlreadyHave)
                {//已经购买过道具
                    isBuyed = true;
                }
                else if (m_nExchangeCount > 0)
                {//可以兑换次数大于0
                    isBuyed = (m_nAlreadyExchangeCount >= m_nExchangeCount);
                }

                return isBuyed; 
            }
        }
        public uint FasionValueTemp { get; set; }

        /// <summary>
        /// Reads one store entry in wire order: int index, exchange item, low debris array, high
        /// debris array, int currency type, int price, int exchange limit, bool rare flag, int
        /// exchanges used. Reads are sequential, so swapping any two steps would shift every later
        /// field.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
               //物品索引号                  
                m_nIndex = CommonFunc.Int2UInt(DataIn.GetInt());
                // The exchange item is a RewardItemElem decoded in place, between the index and
                // the debris arrays.
                m_ExchangeItem = new RewardItemElem();
                m_ExchangeItem.doDecode(DataIn);

                //低级碎片 和高级碎片
                m_listLowDebris = DataIn.GetArray<RewardItemElem>();

                m_listHighDebris = DataIn.GetArray<RewardItemElem>();

                // A fresh list replaces any earlier one, so decoding the same object twice does
                // not pile up request items; low debris come first, then high.
                m_ListRequestItem = new List<RewardItemElem>();
                m_ListRequestItem.AddRange(m_listLowDebris);
                m_ListRequestItem.AddRange(m_listHighDebris);

                //价格类型  - 现金  rmb  积分                  
                Money_Type nCashType = (Money_Type)DataIn.GetInt();
                uint nPrice = CommonFunc.Int2UInt(DataIn.GetInt());

                // All three price fields are cleared first so that only the one matching the
                // currency type holds the price; for example, GoldCoin with price 500 gives
                // m_nGoldCoin 500 and the other two 0, and a currency type not listed in the
                // switch leaves all three at 0.
                m_nMBCount = 0;
                m_nGoldCoin = 0;
                m_nBindMBCount = 0;
                switch (nCashType)
                {
                    case Money_Type.MB:
                        m_nMBCount = nPrice;
                        break;
                    case Money_Type.GoldCoin:
                        m_nGoldCoin = nPrice;
                        break;
                    case Money_Type.MBbind:
                        m_nBindMBCount = nPrice;
                        break;
                    default:
                        break;

                }
                //兑换次数
                m_nExchangeCount = DataIn.GetInt();

                //是否是稀有箱子
                m_IsRare = DataIn.GetBool();

                //已经兑换的次数
                m_nAlreadyExchangeCount = DataIn.GetInt();
            }
        }
       
    }
    //神秘商店刷新花费配置
    public class CRefreshCostConfig : IDoDecode
    {
        public int m_nRefreshCount = 0;       //第几次刷新
        public Money_Type m_nCurrencyType;    //兑换花费的货币类型
        public int m_nCurrencyValue = 0;      //货币的数量

        /// <summary>
        /// Reads three ints in order: refresh number, currency type, amount; a null buffer leaves
        /// the defaults.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nRefreshCount = DataIn.GetInt();

                m_nCurrencyType = (Money_Type)DataIn.GetInt();

                m_nCurrencyValue = DataIn.GetInt();
            }
        }
    }
    //***********************系统分解服饰**************************//
    /// <summary>
    /// 系统分解服饰配置
    /// </summary>
    public class CClothDecomposeConfig : IDoDecode
    {
        public int m_nEffectLv = 0;                //效果等级
        public ItemCloth_Type m_nClothPart;               //服饰类型
        public IItemBriefInfo[] m_listLowDebris = null;       //低级碎片
        public IItemBriefInfo[] m_listHighDebris = null;      //高级碎片
        /// <summary>
        /// Reads the effect level and cloth part as ints, then the low and high debris lists
        /// through GetItemBriefs; nothing is read for a null buffer.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {

            if (DataIn != null)
            {
                m_nEffectLv = DataIn.GetInt();
                m_nClothPart = (ItemCloth_Type)DataIn.GetInt();
                m_listLowDebris = GetItemBriefs(DataIn);
                m_listHighDebris = GetItemBriefs(DataIn);
            }
        }
        /// <summary>
        /// Reads a 16-bit count and then that many RewardItemElem records, stored through the
        /// IItemBriefInfo interface; a count of 0 gives an empty array, while a null buffer gives
        /// null.
        /// </summary>
        private IItemBriefInfo[] GetItemBriefs(NetReadBuffer buffer)
        {
            IItemBriefInfo[] briefs = null;
            if (buffer != null)
            {
                int len = buffer.GetUShort();
                briefs = new IItemBriefInfo[len];
                RewardItemElem briefInfo = null;
                for (int pos = 0; pos < len; pos++)
                {
                    briefInfo = new RewardItemElem();
                    briefInfo.doDecode(buffer);
                    briefs[pos] = briefInfo;
                }
            }
            return briefs;
        }
    }
    /// <summary>
    /// 获取系统分解服饰请求
    /// </summary>
    public class GameMsg_C2S_GetClothDecomposeInfo : GameMsgBase
    {
        public GameMsg_C2S_GetClothDecomposeInfo() : base(GameMsgType.MSG_C2S_GetClothDecomposeInfo)
        {
        }
        /// <summary>
        /// This request has no payload, so encoding writes nothing and always returns true.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    /// <summary>
    /// 获取系统分解服饰请求的回复
    /// </summary>
    public class GameMsg_S2C_GetClothDecomposeInfoResult : GameMsgBase
    {
        /// <summary>
        /// Stays null until a decode with a non-null buffer.
        /// </summary>
        public CClothDecomposeConfig[] m_listConfig;
        public GameMsg_S2C_GetClothDecomposeInfoResult() : base(GameMsgType.MSG_S2C_GetClothDecomposeInfoResult)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_listConfig = DataIn.GetArray<CClothDecomposeConfig>();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 请求分解服饰道具
    /// </summary>
    public class GameMsg_C2S_ClothDecompose : GameMsgBase
    {
        /// <summary>
        /// IDs of the items to decompose; this array is the whole payload.
        /// </summary>
        public uint[] m_listItemType;
        public GameMsg_C2S_ClothDecompose() : base(GameMsgType.MSG_C2S_ClothDecompose) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutArray(m_listItemType);
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 请求分解服饰道具结果
    /// </summary>
    public class GameMsg_S2C_DecomposeResult : GameMsgBase
    {
        public EClothDecomposeError m_Error;
        public RewardItemElem[] m_listDebris;                 //碎片  无成功时为空
        public RewardItemElem[] m_listSurprise;               //惊喜奖励 成功后
        public GameMsg_S2C_DecomposeResult() : base(GameMsgType.MSG_S2C_ClothDecomposeResult) { }
        public override bool doDecode(Network.NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                // The error code comes first as an int, then the debris array and the surprise
                // reward array.
                m_Error = (EClothDecomposeError)dataIn.GetInt();
                m_listDebris = dataIn.GetArray<RewardItemElem>();
                m_listSurprise = dataIn.GetArray<RewardItemElem>();
                return true;
            }
            return false;
        }
    }

    //***********************神秘商店消息**************************//
    /// <summary>
    /// 获取神秘商店信息消息
    /// </summary>
    public class GameMsg_C2S_GetMysticalStoreInfo : GameMsgBase
    {
        public int m_State;
        public GameMsg_C2S_GetMysticalStoreInfo() : base(GameMsgType.MSG_C2S_GetMysticalStoreInfo)
        {
            
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                // The only payload is m_State as an int.
                DataOut.PutInt(m_State);
                return true;
            }
            return false;
        }
    }
    public class GameMsg_S2C_GetMysticalStoreInfoResult:GameMsgBase
    {
        public int m_MaxDailyRefreshCount;        //可以刷新的次数  0时可以无限刷新
        public CRefreshCostConfig[] m_listConfig;
        public GameMsg_S2C_GetMysticalStoreInfoResult()
            : base(GameMsgType.MSG_S2C_GetMysticalStoreInfoResult)
        {
        }
        public override bool  doDecode(NetReadBuffer DataIn)
        {
 	        if (DataIn != null)
            {
                // Reads the daily refresh limit first, then the per-refresh cost table.
                m_MaxDailyRefreshCount = DataIn.GetInt();
                m_listConfig = DataIn.GetArray<CRefreshCostConfig>();
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 同步神秘商店信息
    /// </summary>
    public class GameMsg_S2C_SyncMysticalStoreInfo : GameMsgBase
    {
        public CMysteriousShopConfig[] m_MallList;         //神秘商店商城物品
        public int m_AlreadyRefreshCount = 0;                   //已刷新的次数
        public uint m_CountDown=0;                        //倒计时 时长 单位秒
        public int m_RateLeftCount;               //提升概率按钮剩余操作次数

        public GameMsg_S2C_SyncMysticalStoreInfo() : base(GameMsgType.MSG_S2C_SyncMysticalStoreInfo)
        {
            
        }
        public override bool doDecode(Network.NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // Reads the stock array first, then the refresh count, the countdown as a uint,
                // and the remaining rate-boost uses.
                m_MallList = DataIn.GetArray<CMysteriousShopConfig>();
                m_AlreadyRefreshCount = DataIn.GetInt();
                m_CountDown = DataIn.GetUInt();
                m_RateLeftCount = DataIn.GetInt();//增加提高稀有按钮剩余次数
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 请求刷新神秘商店商品
    /// </summary>
    public class GameMsg_C2S_RefreshMysticalStore : GameMsgBase
    {
        public GameMsg_C2S_RefreshMysticalStore() : base(GameMsgType.MSG_C2S_RefreshMysticalStore) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // No payload is written; success depends only on the buffer being non-null.
            if (DataOut != null)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 请求刷新神秘商店商品结果
    /// </summary>
    public class GameMsg_S2C_RefreshMysticalStoreResult : GameMsgBase
    {
        public EMysticalStoreError m_nError;
        public GameMsg_S2C_RefreshMysticalStoreResult(): base(GameMsgType.MSG_S2C_RefreshMysticalStoreResult) {}
        public override bool doDecode(Network.NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nError = (EMysticalStoreError)DataIn.GetInt();
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 请求兑换神秘商店物品
    /// </summary>
    public class GameMsg_C2S_ExchangeMysticalItem : GameMsgBase
    {
        public int m_nStoreIndex;
        public GameMsg_C2S_ExchangeMysticalItem() : base(GameMsgType.MSG_C2S_ExchangeMysticalItem) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                // The store slot index is the only payload, sent as an int.
                DataOut.PutInt(m_nStoreIndex);
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 请求兑换神秘商店物品结果
    /// </summary>
    public class GameMsg_S2C_ExchangeMysticalItemResult : GameMsgBase
    {
        public EMysticalStoreError m_nError;
        public GameMsg_S2C_ExchangeMysticalItemResult() : base(GameMsgType.MSG_S2C_ExchangeMysticalItemResult) { }
        public override bool doDecode(Network.NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // Same layout as the refresh result: a single int read as EMysticalStoreError.
                m_nError = (EMysticalStoreError)DataIn.GetInt();
                return true;
            }
            return false;
        }
    }
}
