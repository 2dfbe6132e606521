/*
 * Carries the one-yuan limited-purchase messages. The server sends a purchase status naming a
 * purchase type. The client asks for details of a type and receives a result byte plus a
 * CUnitaryBuyInfo. The client also requests a purchase and gets back a result and the type.
 * Purchase types travel as a single byte: requests store the EUnitaryType given to their
 * constructor as a byte, and replies cast the received byte back to EUnitaryType.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.OneYuan
{
    //服务器端主动告知客户端一元限购的购买状态
    public class GameMsg_S2C_UnitaryBuyStatus : GameMsgBase
    {
        public EUnitaryType m_nUnitaryType; // 一元购类型
        public GameMsg_S2C_UnitaryBuyStatus()
            : base(GameMsgType.MSG_S2C_UnitaryBuyStatus)
        {
        }

        /// <summary>
        /// The byte is cast directly to EUnitaryType; a C# enum cast keeps whatever value arrives,
        /// whether or not it names a member.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUnitaryType = (EUnitaryType)DataIn.GetByte();
            return true;
        }
    }


    //客户端向服务器请求一元购的详细信息
    public class GameMsg_C2S_GetUnitaryBuyInfo : GameMsgBase
    {
        public byte m_nUnitaryType; //一元购类型
        /// <summary>
        /// The enum is narrowed to a byte here, so doEncode writes exactly one byte.
        /// </summary>
        public GameMsg_C2S_GetUnitaryBuyInfo(EUnitaryType e)
            : base(GameMsgType.MSG_C2S_GetUnitaryBuyInfo)
        {
            m_nUnitaryType = (byte)e;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUnitaryType);
            return true;
        }

    }


    //一元购的详细信息
    public class CUnitaryBuyInfo
    {

        public byte m_nConsumeCurrencyType; // 消费货币类型
        public int m_nConsumeCurrencyValue;// 消费货币数值
        public List<RewardItemElem> m_listItemReward; // 道具奖励列表
        public List<RewardItemElem> m_listClothesReward; // 衣服奖励列表
        public int m_nBindMCoin; //魔币
        public int m_nMoney; //美丽币
        public int m_nExp; // 经验

        /// <summary>
        /// Layout is a byte currency type and an int amount. Next come a ushort count of item
        /// rewards, each decoded by RewardItemElem, and a ushort count of clothes rewards. It ends
        /// with int bind coin, int money and int exp. Both lists are created only when null, so
        /// decoding into an existing instance appends to them. uCount and reward are reused across
        /// both loops.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {

            m_nConsumeCurrencyType = DataIn.GetByte();
            m_nConsumeCurrencyValue = DataIn.GetInt();

            if (m_listItemReward == null)
                m_listItemReward = new List<RewardItemElem>();
            ushort uCount = DataIn.GetUShort();
            RewardItemElem reward = null;
            for (int i = 0; i < uCount; ++i)
            {
                reward = new RewardItemElem();
                reward.doDecode(DataIn);
                m_listItemReward.Add(reward);
            }

            if (m_listClothesReward == null)
                m_listClothesReward = new List<RewardItemElem>();
            // The second count covers the clothes list and follows the last item reward directly.
            uCount = DataIn.GetUShort();
            for (int i = 0; i < uCount; ++i)
            {
                reward = new RewardItemElem();
                reward.doDecode(DataIn);
                m_listClothesReward.Add(reward);
            }

            m_nBindMCoin= DataIn.GetInt();
            m_nMoney = DataIn.GetInt();
            m_nExp = DataIn.GetInt();
            return true;
        }

    }

    //客户端向服务器请求一元购的详细信息回复
    internal class GameMsg_S2C_GetUnitaryBuyInfoRes : GameMsgBase
    {
        public byte m_nResult;
        public CUnitaryBuyInfo m_cInfo;

        public GameMsg_S2C_GetUnitaryBuyInfoRes()
            : base(GameMsgType.MSG_S2C_GetUnitaryBuyInfoRes)
        {
        }

        /// <summary>
        /// The info block is decoded whatever m_nResult holds, so every reply carries a full
        /// CUnitaryBuyInfo after the result byte. m_cInfo is a new object on each decode.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();

            m_cInfo = new CUnitaryBuyInfo();
            m_cInfo.doDecode(DataIn);
            return true;
        }
    }


    // 一元购请求购买
    internal class GameMsg_C2S_UnitaryBuy_Buy : GameMsgBase
    {
        public byte m_nUnitaryType; //一元购类型
        public GameMsg_C2S_UnitaryBuy_Buy(EUnitaryType e)
            : base(GameMsgType.MSG_C2S_UnitaryBuy_Buy)
        {
            m_nUnitaryType = (byte)e;
        }

        /// <summary>
        /// Same one-byte layout as GameMsg_C2S_GetUnitaryBuyInfo; only the message type differs.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUnitaryType);
            return true;
        }

    }

    // 一元购请求购买回复
    internal class GameMsg_S2C_UnitaryBuy_BuyRes : GameMsgBase
    {
        public byte m_nResult; //结果
        public EUnitaryType m_type;
        public GameMsg_S2C_UnitaryBuy_BuyRes()
            : base(GameMsgType.MSG_S2C_UnitaryBuy_BuyRes)
        {
        }

        /// <summary>
        /// The result byte comes before the type byte, and the type byte is cast back to
        /// EUnitaryType.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_type = (EUnitaryType)DataIn.GetByte();
            return true;
        }
    }


}
