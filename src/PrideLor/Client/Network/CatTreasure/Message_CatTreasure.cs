/*
 * Cat-treasure draw messages: requests for game info and for a draw, and server replies with
 * rules, counts, lucky players, cost tiers, draw results and timing. Small record classes (lucky
 * player, draw result, cost tier) each read their own fields, and the replies call them in a loop
 * after reading a ushort count. Lists and the cost dictionary are created only when their count is
 * above zero, so a zero count leaves them null rather than empty, and handlers must check for
 * null.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatTreasure
{
    /// <summary>
    ///     幸运玩家信息
    /// </summary>
    public class LuckyPlayerInfo
    {
        public byte m_CoinType = 0;
        public uint m_CoinNumber = 0;
        public byte m_Multiple = 0;
        public string m_PlayerName = string.Empty;

        /// <summary>
        /// Reads the name string first, then the coin type byte, the coin amount and the multiplier
        /// byte.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_PlayerName = DataIn.GetPerfixString();
            m_CoinType = DataIn.GetByte();
            m_CoinNumber = DataIn.GetUInt();
            m_Multiple = DataIn.GetByte();
        }
    }

    /// <summary>
    ///     摇奖结果信息
    /// </summary>
    public class TraesureEndInfo
    {
        public byte m_TreasureType = 0;
        public uint m_GetMoney = 0;
        public byte m_Multiple = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_TreasureType = DataIn.GetByte();
            m_GetMoney = DataIn.GetUInt();
            m_Multiple = DataIn.GetByte();
        }
    }

    /// <summary>
    ///     摇奖次数消耗配置
    /// </summary>
    public class ExpendMBConfig
    {
        public ushort m_MinTimes = 0;
        public ushort m_MaxTimes = 0;
        public uint m_UseMB = 0;

        /// <summary>
        /// Reads the two ushort counts before the uint cost.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_MinTimes = DataIn.GetUShort();
            m_MaxTimes = DataIn.GetUShort();
            m_UseMB = DataIn.GetUInt();
        }
    }

    /// <summary>
    ///     C->S 获取发财猫玩法信息
    /// </summary>
    public class GameMsg_C2S_GetCatTreasureInfo : GameMsgBase
    {
        public byte m_TreasureType = 0;

        public GameMsg_C2S_GetCatTreasureInfo()
            : base(GameMsgType.MSG_C2S_GetCatTreasureInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_TreasureType);
            return true;
        }
    }

    /// <summary>
    ///     S->C 获取发财猫玩法信息
    /// </summary>
    public class GameMsg_S2C_GetCatTreasureInfoSuc : GameMsgBase
    {
        public ushort m_RockTimes = 0;
        public ushort m_MaxRockTimes = 0;
        public string m_Rules = string.Empty;

        public bool m_IsFree = false;

        public List<LuckyPlayerInfo> m_LackyList = null;
        public Dictionary<uint, ExpendMBConfig> m_ExpendMBDic = null;

        public GameMsg_S2C_GetCatTreasureInfoSuc() : base(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc)
        {
        }

        /// <summary>
        /// Reads the rules text, the current and maximum draw counts and the free flag, then two
        /// counted sections. Each cost entry is a uint key followed by an ExpendMBConfig.
        /// Dictionary.Add throws if the server repeats a key. A count of 0 leaves m_LackyList or
        /// m_ExpendMBDic null.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Rules = DataIn.GetPerfixString();
            m_RockTimes = DataIn.GetUShort();
            m_MaxRockTimes = DataIn.GetUShort();
            m_IsFree = DataIn.GetBool();

            ushort lackLen = DataIn.GetUShort();
            if (lackLen > 0)
            {
                m_LackyList = new List<LuckyPlayerInfo>();
                for (int i = 0; i < lackLen; i++)
                {
                    LuckyPlayerInfo info = new LuckyPlayerInfo();
                    info.doDecode(DataIn);
                    m_LackyList.Add(info);
                }
            }

            lackLen = DataIn.GetUShort();
            if (lackLen > 0)
            {
                m_ExpendMBDic = new Dictionary<uint, ExpendMBConfig>();
                uint times = 0;
                for (int i = 0; i < lackLen; i++)
                {
                    times = DataIn.GetUInt();
                    ExpendMBConfig mbConfig = new ExpendMBConfig();
                    mbConfig.doDecode(DataIn);
                    m_ExpendMBDic.Add(times, mbConfig);
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCatTreasureInfoSuc();
        }
    }

    /// <summary>
    ///     C->S 请求摇奖次数
    /// </summary>
    public class GameMsg_C2S_RequestTreasureTimes : GameMsgBase
    {
        public byte m_TreasureType = 0;
        public byte m_ShakeType = 0; // 1代表普通消费1,2代表绑定金喵币，3代表免费次数;

        public GameMsg_C2S_RequestTreasureTimes()
            : base(GameMsgType.MSG_C2S_RequestTreasureTimes)
        {
        }

        /// <summary>
        /// Writes the treasure type, then the shake type, one byte each.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_TreasureType);
            DataOut.PutByte(m_ShakeType);
            return true;
        }
    }

    /// <summary>
    ///     S->C 请求摇奖次数
    /// </summary>
    public class GameMsg_S2C_RequestTreasureTimesSuc : GameMsgBase
    {
        public byte m_TreasureType = 0;
        public byte m_ReslutType = 0;
        public ushort m_RockTimes = 0;
        public List<TraesureEndInfo> m_EndRewardList = null;
        public RewardItem m_SpecialReward = null;

        public GameMsg_S2C_RequestTreasureTimesSuc()
            : base(GameMsgType.MSG_S2C_RequestTreasureTimesSuc)
        {
        }

        /// <summary>
        /// Reads the header bytes and the draw count, then a counted list of results that stays
        /// null when the count is 0. A special reward always comes last and is created and decoded
        /// even when the list is empty.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_TreasureType = DataIn.GetByte();
            m_ReslutType = DataIn.GetByte();
            m_RockTimes = DataIn.GetUShort();
            ushort RewardCount = DataIn.GetUShort();
            if (RewardCount > 0)
            {
                m_EndRewardList = new List<TraesureEndInfo>();
                for (ushort i = 0; i < RewardCount; i++)
                {
                    TraesureEndInfo info = new TraesureEndInfo();
                    info.doDecode(DataIn);
                    m_EndRewardList.Add(info);
                }
            }
            m_SpecialReward = new RewardItem();
            m_SpecialReward.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestTreasureTimesSuc();
        }
    }

    /// <summary>
    ///     S->C 服务器通知玩法开始时实际摇奖开始的时间
    /// </summary>
    public class GameMsg_S2C_BindMBTreasureStart : GameMsgBase
    {
        public byte m_StartType = 0;
        public int m_nLastTime = 0;
        public int m_nStartTime = 0;
        public int m_nEndTime = 0;
        public int m_nNowTime = 0;
        // StartType 1代表摇奖开始,2代表可以点击摇奖,3代表结果在摇旗杆上
        // m_nLastTime服务器认为从点击到结果显示的时间
        // m_nStartTime 摇奖开始时间
        // m_nEndTime 结果公布时间
        // m_nNowTime 当前时间

        public GameMsg_S2C_BindMBTreasureStart()
            : base(GameMsgType.MSG_S2C_BindMBTreasureStart)
        {
        }
        
        /// <summary>
        /// Reads the start type byte, then the four ints in the order given in the notes above.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StartType = DataIn.GetByte();
            m_nLastTime = DataIn.GetInt();
            m_nStartTime = DataIn.GetInt();
            m_nEndTime = DataIn.GetInt();
            m_nNowTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BindMBTreasureStart();
        }
    }

    /// <summary>
    ///     S->C 服务器通知刷新免费
    /// </summary>
    public class GameMsg_S2C_FreeCallRefresh : GameMsgBase
    {
        public bool m_MoneyIsFree = false;
        public bool m_BindMBIsFree = false;

        public GameMsg_S2C_FreeCallRefresh() : base(GameMsgType.MSG_S2C_FreeCallRefresh)
        {
        }

        /// <summary>
        /// m_MoneyIsFree is read before m_BindMBIsFree.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MoneyIsFree = DataIn.GetBool();
            m_BindMBIsFree = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FreeCallRefresh();
        }
    }
}
