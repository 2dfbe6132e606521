/*
 * Network messages and record types for a card-flip lottery. Small record classes each decode
 * their own fields from a NetReadBuffer, and the message classes call them in a fixed order.
 * GameMsg_S2C_SendFlipCardConfig reads an extra-config block, then six ushort-counted lists.
 * GameMsg_S2C_FlipCard decodes the rewards of one flip and sorts them by reward type into a
 * card-ID dictionary and into single slots for rare, super and aggregate rewards. PreviewInfo and
 * FlipedCardRewardInfo are base records whose subclasses run the base decode first and then read
 * their own trailing fields. Most C2S messages send no body; GameMsg_C2S_FlipCard writes a card ID
 * and a type byte.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Common;
// 翻牌抽奖接口

namespace PrideLor.Client.Network.LuckyToFlip
{
    /// <summary>
    /// 奖池信息
    /// </summary>
    public class BonusPoolInfo
    {
        public uint m_Index = 0u;
        public uint m_DayIndex = 0u;
        public uint m_TurnIndex = 0u;
        public uint m_TypeMaleId = 0u;
        public uint m_TypeFemaleId = 0u;
        public ushort m_Num = 0;
        public byte m_MoneyType = 0;
        public uint m_Money = 0u;
        public ushort m_Weight1 = 0;
        public ushort m_Weight2 = 0;
        public ushort m_Weight3 = 0;
        public ushort m_Weight4 = 0;
        public ushort m_Weight5 = 0;
        public ushort m_Weight6 = 0;
        public ushort m_Weight7 = 0;
        public ushort m_Weight8 = 0;
        public ushort m_Weight9 = 0;
        public byte m_RefreshFlag = 0;
        public byte m_IsLuckyFlag = 0;
        public byte m_IsPushToLight = 0;
        public ushort m_RepeateScore = 0;
    
        /// <summary>
        /// Reads every field in declaration order: five uints, a ushort count, a money-type byte
        /// and uint amount, nine ushort weights, three flag bytes and a final ushort. Moving any
        /// line misaligns the rest of the record.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetUInt();            
            m_DayIndex = DataIn.GetUInt();
            m_TurnIndex = DataIn.GetUInt();
            m_TypeMaleId = DataIn.GetUInt();
            m_TypeFemaleId = DataIn.GetUInt();
            m_Num = DataIn.GetUShort();
            
            m_MoneyType = DataIn.GetByte();
            m_Money = DataIn.GetUInt();
            m_Weight1 = DataIn.GetUShort();
            m_Weight2 = DataIn.GetUShort();
            m_Weight3 = DataIn.GetUShort();
            m_Weight4 = DataIn.GetUShort();
            m_Weight5 = DataIn.GetUShort();
            m_Weight6 = DataIn.GetUShort();
            m_Weight7 = DataIn.GetUShort();
            m_Weight8 = DataIn.GetUShort();
            m_Weight9 = DataIn.GetUShort();
            m_RefreshFlag = DataIn.GetByte();
            m_IsLuckyFlag = DataIn.GetByte();
            m_IsPushToLight = DataIn.GetByte();
            m_RepeateScore = DataIn.GetUShort();
        }

       
    }

    /// <summary>
    /// 预览信息
    /// </summary>
    public class PreviewInfo
    {
        public ushort m_DayIndex;
        public RewardItemElem m_MaleRewardElem;
        public RewardItemElem m_FemaleRewardElem;
        public Money_Type m_MoneyType;
        public uint m_Money;
 
        /// <summary>
        /// Reads a ushort day index, the male and then the female reward item, a money-type byte
        /// and a uint amount. It is virtual so AggregateRewardInfo and SuperRewardInfo can append
        /// fields after it.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_DayIndex = DataIn.GetUShort();
            m_MaleRewardElem = GetRewardItemElem(DataIn);
            m_FemaleRewardElem = GetRewardItemElem(DataIn);
            // The cast accepts any byte, including values that match no named Money_Type member.
            m_MoneyType = (Money_Type)DataIn.GetByte();
            m_Money = DataIn.GetUInt();
        }

        /// <summary>
        /// Picks the decoded male or female reward element from the two fields doDecode filled.
        /// </summary>
        public RewardItemElem GetRewardItemElem(bool isMale)
        {
            return isMale ? m_MaleRewardElem : m_FemaleRewardElem;
        }

        /// <summary>
        /// Object initializer assignments run in the order written, so the item ID (uint),
        /// m_nMatune (int) and count (ushort) are read in that wire order.
        /// </summary>
        private RewardItemElem GetRewardItemElem(NetReadBuffer DataIn)
        {
            return new RewardItemElem
            {
                m_nItemID = DataIn.GetUInt(),
                m_nMatune = DataIn.GetInt(),
                m_nCount = DataIn.GetUShort()
            };
        }
    }

    /// <summary>
    /// Adapts a flip-cost entry to IItemBriefInfo: ItemId and Count expose the decoded type ID and
    /// amount, and Matune is fixed at -1.
    /// </summary>
    public class FlipCardPriceInfo : IItemBriefInfo
    {
        public byte m_NumIndex;
        public uint m_TypeId;
        public ushort m_Num;

        public uint ItemId
        {
            get { return m_TypeId; }
        }

        public ushort Count
        {
            get { return m_Num; }
        }

        public int Matune
        {
            get { return -1; }
        }

        /// <summary>
        /// Wire order is a byte index, a uint type ID, then a ushort count.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_NumIndex = DataIn.GetByte();
            m_TypeId = DataIn.GetUInt();
            m_Num = DataIn.GetUShort();
        }
    }

    public class RefreshCardInfo
    {
        public uint m_MinNumIndex;
        public uint m_MaxNumIndex;
        public byte m_MoneyType;
        public uint m_Money;
        /// <summary>
        /// Reads two uint index bounds, a money-type byte, then a uint amount.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_MinNumIndex = DataIn.GetUInt();
            m_MaxNumIndex = DataIn.GetUInt();
            m_MoneyType = DataIn.GetByte();
            m_Money = DataIn.GetUInt();
        }
    }


    public class LuckyCardActTimeInfo
    {
        public uint m_Index;
        public uint m_StartTime;
        public uint m_EndTime;
        /// <summary>
        /// Three uints: index, start time, end time.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetUInt();
            m_StartTime = DataIn.GetUInt();
            m_EndTime = DataIn.GetUInt();
        }
    }

    public class LuckyCardExtraConfig
    {
        // 王牌幸运玩家数量
        public uint m_LuckyPlayerNum;

        // 开奖倒计时
        public uint m_CountDown;

        // 消耗抽奖次数额外百分比的翻牌
        public uint m_FlipCardRewardNeedNum;

        // 消耗经验
        public uint m_ExperienceItemID;

        /// <summary>
        /// Four uints, read in the order the fields are declared.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_LuckyPlayerNum = DataIn.GetUInt();
            m_CountDown = DataIn.GetUInt();
            m_FlipCardRewardNeedNum = DataIn.GetUInt();
            m_ExperienceItemID = DataIn.GetUInt();
        }
    }

    // 集齐卡片奖励信息
    public class AggregateRewardInfo : PreviewInfo
    {
        public byte m_IsPushToLight;
        public byte m_IsLuckyPlayer;

        /// <summary>
        /// Base fields come first, then the two flag bytes; calling base.doDecode last would change
        /// the layout this reads.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_IsPushToLight = DataIn.GetByte();
            m_IsLuckyPlayer = DataIn.GetByte();
        }
    }

    // 终极奖励信息
    public class SuperRewardInfo : PreviewInfo
    {
        public uint m_Score;
        public byte m_IsPushToLight;
        public byte m_IsLuckyPlayer;
        /// <summary>
        /// After the base fields: a uint score, then two flag bytes.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_Score = DataIn.GetUInt();
            m_IsPushToLight = DataIn.GetByte();
            m_IsLuckyPlayer = DataIn.GetByte();
        }        
    }

    // 获取到的翻牌奖励信息
    public class FlipedCardRewardInfo
    {
        public byte m_CardId;
        public RewardItemElem m_Reward;
        public Money_Type m_MoneyType;
        public uint m_Money;

        /// <summary>
        /// Reads the card ID byte, lets a new RewardItemElem decode itself, then reads a money-type
        /// byte and a uint amount.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_CardId = DataIn.GetByte();
            m_Reward = new RewardItemElem();
            m_Reward.doDecode(DataIn);
            m_MoneyType = (Money_Type)DataIn.GetByte();
            m_Money = DataIn.GetUInt();
        }
    }

    // 翻牌奖励信息
    public class FlipCardRewardInfo : FlipedCardRewardInfo
    {
        public FlipRewardType m_RewardType;
        public ushort m_Score;

        /// <summary>
        /// Appends a reward-type byte and a ushort score after the base fields;
        /// GameMsg_S2C_FlipCard.HandleReward sorts on the m_RewardType set here.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_RewardType = (FlipRewardType)DataIn.GetByte();
            m_Score = DataIn.GetUShort();
        }
    }

    // 获奖玩家信息
    public class LuckyToFlipPlayerInfo
    {
        public string m_strPlayerName;
        public uint m_TypeId;
        public ushort m_Num;
        public byte m_MoneyType;
        public uint m_Money;
        public uint m_Time;

        /// <summary>
        /// A name read with GetPerfixString, then a uint type ID, a ushort count, a money-type byte
        /// and two uints.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_strPlayerName = DataIn.GetPerfixString();
            m_TypeId = DataIn.GetUInt();
            m_Num = DataIn.GetUShort();
            m_MoneyType = DataIn.GetByte();
            m_Money = DataIn.GetUInt();
            m_Time = DataIn.GetUInt();
        }
    }

    // 翻牌抽奖配置文件
    public class GameMsg_C2S_SendFlipCardConfig : GameMsgBase
    {
        public GameMsg_C2S_SendFlipCardConfig()
            : base(GameMsgType.MSG_C2S_FlipCardConfig)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_SendFlipCardConfig : GameMsgBase
    {
        public LuckyCardExtraConfig m_ExtraConfig;
        public List<PreviewInfo> m_ViewConfig;
        public List<FlipCardPriceInfo> m_FlipCardConfig;
        public List<LuckyCardActTimeInfo> m_ActTimeConfig;
        public List<SuperRewardInfo> m_SuperRewardConfig;
        public List<AggregateRewardInfo> m_AggregateRewardConfig;
        public List<RefreshCardInfo> m_RefreshCardConfig;

        public GameMsg_S2C_SendFlipCardConfig()
            : base(GameMsgType.MSG_S2C_FlipCardConfig)
        {
        }

        /// <summary>
        /// The sections must be read in exactly this order because nothing marks where one ends and
        /// the next begins. An empty section is just a zero count. A null buffer leaves every field
        /// unchanged and still returns true.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                //额外配置信息
                m_ExtraConfig = new LuckyCardExtraConfig();
                m_ExtraConfig.doDecode(DataIn);

                //道具预览列表
                int iLen = DataIn.GetUShort();
                // The count also sets the list capacity, so the loop adds without resizing.
                m_ViewConfig = new List<PreviewInfo>(iLen);
                PreviewInfo previewInfo = null;
                for (int iIndex = 0; iIndex < iLen; ++iIndex)
                {
                    previewInfo = new PreviewInfo();
                    previewInfo.doDecode(DataIn);
                    m_ViewConfig.Add(previewInfo);
                }

                //翻卡所需积分配置信息
                iLen = DataIn.GetUShort();
                m_FlipCardConfig = new List<FlipCardPriceInfo>(iLen);
                FlipCardPriceInfo flipCardpriceInfo = null;
                for (int iIndex = 0; iIndex < iLen; ++iIndex)
                {
                    flipCardpriceInfo = new FlipCardPriceInfo();
                    flipCardpriceInfo.doDecode(DataIn);
                    m_FlipCardConfig.Add(flipCardpriceInfo);
                }

                //活动时间配置信息
                iLen = DataIn.GetUShort();
                m_ActTimeConfig = new List<LuckyCardActTimeInfo>(iLen);
                LuckyCardActTimeInfo actTimeInfo = null;
                for (int iIndex = 0; iIndex < iLen; ++iIndex)
                {
                    actTimeInfo = new LuckyCardActTimeInfo();
                    actTimeInfo.doDecode(DataIn);
                    m_ActTimeConfig.Add(actTimeInfo);
                }

                //终极奖励预览
                iLen = DataIn.GetUShort();
                m_SuperRewardConfig = new List<SuperRewardInfo>(iLen);
                SuperRewardInfo superRewardInfo = null;
                for (int iIndex = 0; iIndex < iLen; ++iIndex)
                {
                    superRewardInfo = new SuperRewardInfo();
                    superRewardInfo.doDecode(DataIn);
                    m_SuperRewardConfig.Add(superRewardInfo);
                }

                //集齐卡牌奖励预览
                iLen = DataIn.GetUShort();
                m_AggregateRewardConfig = new List<AggregateRewardInfo>(iLen);
                AggregateRewardInfo aggregateRewardInfo = null;
                for (int iIndex = 0; iIndex < iLen; ++iIndex)
                {
                    aggregateRewardInfo = new AggregateRewardInfo();
                    aggregateRewardInfo.doDecode(DataIn);
                    m_AggregateRewardConfig.Add(aggregateRewardInfo);
                }

                //刷新卡牌配置信息
                iLen = DataIn.GetUShort();
                m_RefreshCardConfig = new List<RefreshCardInfo>(iLen);
                RefreshCardInfo refreshCardInfo = null;
                for (int iIndex = 0; iIndex < iLen; ++iIndex)
                {
                    refreshCardInfo = new RefreshCardInfo();
                    refreshCardInfo.doDecode(DataIn);
                    m_RefreshCardConfig.Add(refreshCardInfo);
                }
            }
            return true;
        }
    }

    // 玩家点击幸运翻牌
    public class GameMsg_C2S_ClickLuckyCard : GameMsgBase
    {
        public GameMsg_C2S_ClickLuckyCard()
            : base(GameMsgType.MSG_C2S_ClickFlipCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    // 红点提示状态
    public class GameMsg_S2C_RedPointState : GameMsgBase
    {
        public byte m_nState;
        public GameMsg_S2C_RedPointState()
            : base(GameMsgType.MSG_S2C_FlipCardRedPointState)
        {
        }

        /// <summary>
        /// A null buffer leaves m_nState unchanged.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_nState = DataIn.GetByte();
            }
            return true;
        }
    }

    // 向服务器请求翻牌奖励
    public class GameMsg_C2S_FlipCard : GameMsgBase
    {
        public byte m_CardID= 0;
        // 翻牌奖励类型，值参考:FlipCardRewardHandler
        public byte m_Type=0;
        public GameMsg_C2S_FlipCard()
            : base(GameMsgType.MSG_C2S_FlipCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // With a null buffer nothing is written, but the call still reports success.
            if (null != DataOut)
            {
                DataOut.PutByte(m_CardID);
                DataOut.PutByte(m_Type);
            }
            return true;
        }
    }

    // 收到翻牌奖励
    public class GameMsg_S2C_FlipCard : GameMsgBase
    {
        public byte m_ErrorCode;
        public byte m_CardID;
        public List<FlipCardRewardInfo> m_FlipCardReward;
        /// <summary>
        /// Holds rewards of type None and Rare keyed by card ID, for GetInfoById; it is created in
        /// the constructor so it exists before the first decode.
        /// </summary>
        private Dictionary<byte, FlipCardRewardInfo> m_NormalList;

        // 非常规奖励都在这里面
        public FlipCardRewardInfo RareReward { get; private set; }
        /// <summary>
        /// Super and Aggregate rewards are kept only in these properties and in m_FlipCardReward,
        /// never in m_NormalList.
        /// </summary>
        public FlipCardRewardInfo SuperReward { get; private set; }
        public FlipCardRewardInfo AggregateReward { get; private set; }

        public GameMsg_S2C_FlipCard() : base(GameMsgType.MSG_S2C_FlipCard)
        {
            m_NormalList = new Dictionary<byte, FlipCardRewardInfo>();
        }


        /// <summary>
        /// Each decoded reward goes into m_FlipCardReward in wire order and also through
        /// HandleReward for sorting. For example, rewards of type None on card 3, Rare on card 5
        /// and Super on card 0 leave cards 3 and 5 in m_NormalList, card 5 also in RareReward, and
        /// the super entry only in SuperReward.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_ErrorCode = DataIn.GetByte();
                m_CardID = DataIn.GetByte();
                int iLen = DataIn.GetUShort();
                m_FlipCardReward = new List<FlipCardRewardInfo>(iLen);
                FlipCardRewardInfo flipCardRewardInfo = null;
                for (int iIndex = 0; iIndex < iLen; ++iIndex)
                {
                    flipCardRewardInfo = new FlipCardRewardInfo();
                    flipCardRewardInfo.doDecode(DataIn);
                    m_FlipCardReward.Add(flipCardRewardInfo);
                    HandleReward(flipCardRewardInfo);
                }
            }

            return true;
        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="id">卡片ID</param>
        public FlipCardRewardInfo GetInfoById(byte id)
        {
            // Returns null for an unknown ID, including a card whose reward was Super or
            // Aggregate.
            return null != m_NormalList && m_NormalList.ContainsKey(id) ? m_NormalList[id] : null;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two None or Rare rewards in one reply share a
        /// card ID.
        /// </summary>
        private void HandleReward(FlipCardRewardInfo info)
        {
            if (null == info)
                return;

            // Each property keeps only the last reward of its type when several arrive.
            switch (info.m_RewardType)
            {
                case FlipRewardType.None:
                    m_NormalList.Add(info.m_CardId, info);
                    break;
                case FlipRewardType.Rare:
                    // 小利也要加一份到大家手里
                    m_NormalList.Add(info.m_CardId, info);
                    RareReward = info;
                    break;
                case FlipRewardType.Super:
                    SuperReward = info;
                    break;
                case FlipRewardType.Aggregate:
                    AggregateReward = info;
                    break;
                // Unrecognised type values stay in m_FlipCardReward but are reachable through no
                // lookup or property.
                default:
                    break;
            }
        }
            
    }


    // 玩家点击换一换
    public class GameMsg_C2S_RefreshCard : GameMsgBase
    {
        public GameMsg_C2S_RefreshCard()
            : base(GameMsgType.MSG_C2S_RefreshCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_RefreshCard : GameMsgBase
    {
        public byte m_ErrorCode;
        public ushort m_HasRefreshNum;

        public GameMsg_S2C_RefreshCard() : base(GameMsgType.MSG_S2C_RefreshCard)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                // Reads a byte error code, then the ushort m_HasRefreshNum.
                m_ErrorCode = DataIn.GetByte();
                m_HasRefreshNum = DataIn.GetUShort();
            }
            return true;
        }
    }

    // 获取翻牌信息
    public class GameMsg_C2S_GetLuckyCard : GameMsgBase
    {
        /// <summary>
        /// Unlike the other requests in this file, it does not override doEncode.
        /// </summary>
        public GameMsg_C2S_GetLuckyCard() : base(GameMsgType.MSG_C2S_LuckyCardInfo)
        {
        }
    }

    public class GameMsg_S2C_GetLuckyCard : GameMsgBase
    {
        public byte m_RedPointState = 0;

        // 当前轮数，0表示未开始
        public ushort m_CurTurn = 0;

        // 当前轮总和
        public ushort m_TotalScore = 0;

        // 当前已翻牌总和
        public ushort m_TotalNum = 0;        
        public ushort m_HasRefreshNum = 0;
        public bool m_IsFirstFlipCard = false;
        public uint m_TimeStamp = 0;
        public bool m_IsGetSuperReward;
        public Dictionary<byte, FlipedCardRewardInfo> m_CardIdDict;

        public GameMsg_S2C_GetLuckyCard() : base(GameMsgType.MSG_S2C_LuckyCardInfo)
        {           
        }

        /// <summary>
        /// Reads eight header fields (a byte, four ushorts, a bool, a uint timestamp and a bool),
        /// then a ushort count of FlipedCardRewardInfo records.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_RedPointState = DataIn.GetByte();
                m_CurTurn = DataIn.GetUShort();
                m_TotalScore = DataIn.GetUShort();
                m_TotalNum = DataIn.GetUShort();
                m_HasRefreshNum = DataIn.GetUShort();
                m_IsFirstFlipCard = DataIn.GetBool();
                m_TimeStamp = DataIn.GetUInt();
                m_IsGetSuperReward = DataIn.GetBool();
                ushort size = DataIn.GetUShort();
                m_CardIdDict = new Dictionary<byte, FlipedCardRewardInfo>(size);
                FlipedCardRewardInfo info = null;
                for (int iIndex = 0; iIndex < size; ++iIndex)
                {
                    info = new FlipedCardRewardInfo();
                    info.doDecode(DataIn);
                    // The indexer replaces an earlier entry with the same card ID instead of
                    // throwing, so the dictionary can end up with fewer entries than the count
                    // read.
                    m_CardIdDict[info.m_CardId] = info;
                }
            }
            return true;
        }
    }


    // 获取幸运玩家列表
    public class GameMsg_C2S_GetLuckyPlayerList : GameMsgBase
    {
        public GameMsg_C2S_GetLuckyPlayerList() 
            : base(GameMsgType.MSG_C2S_LuckyPlayerInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_GetLuckyPlayerList : GameMsgBase
    {
        public List<LuckyToFlipPlayerInfo> m_LuckyPlayerInfoList;
        public GameMsg_S2C_GetLuckyPlayerList() : base(GameMsgType.MSG_S2C_LuckyPlayerInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                ushort iLen = DataIn.GetUShort();
                // A fresh list sized to the count replaces the previous one on each decode; a null
                // buffer keeps the old list.
                m_LuckyPlayerInfoList = new List<LuckyToFlipPlayerInfo>(iLen);
                LuckyToFlipPlayerInfo luckyInfo = null;
                for (int iIndex = 0; iIndex < iLen; ++iIndex)
                {
                    luckyInfo = new LuckyToFlipPlayerInfo();
                    luckyInfo.doDecode(DataIn);
                    m_LuckyPlayerInfoList.Add(luckyInfo);
                }
            }

            return true;
        }
    }



}
