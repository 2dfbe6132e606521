/*
 * Defines the client-server messages for piece reward exchange, star rewards, lantern rubbing,
 * crystal purchase, crystal recovery and zone info requests. Each C2S class passes its type to the
 * base constructor and writes its fields in doEncode. Each S2C class reads its fields in doDecode
 * and offers a static CreateMsg factory that returns a fresh instance. Every encoder and decoder
 * here returns true without checking the buffer.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using UnityEngine;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Request carrying only the reward index, written as a four-byte uint.
    /// </summary>
    public class GameMsg_C2S_ExchangePieceReward : GameMsgBase
    {
        public uint m_RewardIndex;

        public GameMsg_C2S_ExchangePieceReward() :
            base(GameMsgType.MSG_C2S_ExchangePieceReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RewardIndex);
            return true;
        }
    }

    /// <summary>
    /// Success reply for a piece exchange: reward index, a piece count, then a count-prefixed list
    /// of reward items.
    /// </summary>
    public class GameMsg_S2C_ExchangePieceRewardSuc : GameMsgBase
    {
        public uint m_RewardIndex;
        public uint m_PieceCount;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_ExchangePieceRewardSuc() :
            base(GameMsgType.MSG_S2C_ExchangePieceRewardSuc)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RewardIndex = DataIn.GetUInt();
            m_PieceCount = DataIn.GetUInt();
            RewardItemElem itemInfo = null;
            // A ushort count comes before the items, so at most 65535 can follow. Each
            // RewardItemElem decodes itself from the current buffer position.
            ushort tempLength = DataIn.GetUShort();
			for (int i = 0; i < tempLength; ++i)
            {
                itemInfo = new RewardItemElem();
                itemInfo.doDecode(DataIn);
                m_RewardList.Add(itemInfo);
            }
            return true;
        }

        /// <summary>
        /// Returns a new object each time, so every incoming message decodes into its own empty
        /// reward list.
        /// </summary>
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExchangePieceRewardSuc();
        }
    }


    /// <summary>
    /// Failure reply holding a single error byte, unlike the string errors of the other failure
    /// replies here.
    /// </summary>
    public class GameMsg_S2C_ExchangePieceRewardFail : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_ExchangePieceRewardFail() :
            base(GameMsgType.MSG_S2C_ExchangePieceRewardFail)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExchangePieceRewardFail();
        }
    }

    /// <summary>
    /// Requests a star reward by a byte-sized index.
    /// </summary>
    public class GameMsg_C2S_RequestStarReward : GameMsgBase
    {
        public byte m_RewardIndex;

        public GameMsg_C2S_RequestStarReward()
            : base(GameMsgType.MSG_C2S_RequestStarReward)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_RewardIndex);

            return true;
        }
    }

    public class GameMsg_S2C_GetStarRewardSuc : GameMsgBase
    {
        public byte m_RewardIndex;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public int m_Money;

        public GameMsg_S2C_GetStarRewardSuc()
            : base(GameMsgType.MSG_S2C_GetStarRewardSuc)
        { }

        /// <summary>
        /// Reads the index, the counted reward list, then money. Money follows the list, so every
        /// item must consume exactly its own bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RewardIndex = DataIn.GetByte();

            RewardItemElem itemInfo = null;
            ushort tempLength = DataIn.GetUShort();
			for (int i = 0; i < tempLength; ++i)
            {
                itemInfo = new RewardItemElem();
                itemInfo.doDecode(DataIn);
                m_RewardList.Add(itemInfo);
            }

            m_Money = DataIn.GetInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetStarRewardSuc();
        }
    }

    public class GameMsg_S2C_GetStarRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetStarRewardFail()
            : base(GameMsgType.MSF_S2C_GetStarRewardFail)
        { }

        /// <summary>
        /// The whole payload is one string read into m_strError.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetStarRewardFail();
        }
    }    

    /// <summary>
    /// Sends the rub count as a signed four-byte int.
    /// </summary>
    public class GameMsg_C2S_RequestRubLantern : GameMsgBase
    {
        public int m_Count;

        public GameMsg_C2S_RequestRubLantern()
            : base(GameMsgType.MSG_C2S_RequestRubLantern)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_Count);

            return true;
        }
    }

    public class GameMsg_S2C_RubLanternSuc : GameMsgBase
    {
        public int m_StarDustRemain;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public int m_Money;

        public GameMsg_S2C_RubLanternSuc()
            : base(GameMsgType.MSG_S2C_RubLanternSuc)
        { }

        /// <summary>
        /// Layout is remaining star dust, counted rewards, then money, the same list-then-money
        /// order as the star reward reply.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StarDustRemain = DataIn.GetInt();

            RewardItemElem itemInfo = null;
            ushort tempLength = DataIn.GetUShort();
			for (int i = 0; i < tempLength; ++i)
            {
                itemInfo = new RewardItemElem();
                itemInfo.doDecode(DataIn);
                m_RewardList.Add(itemInfo);
            }
            m_Money = DataIn.GetInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RubLanternSuc();
        }
    }

    public class GameMsg_S2C_RubLanternFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_RubLanternFail()
            : base(GameMsgType.MSF_S2C_RubLanternFail)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RubLanternFail();
        }
    }    

    /// <summary>
    /// Requests a crystal purchase by a byte trade index.
    /// </summary>
    public class GameMsg_C2S_RequestBuyCrystal : GameMsgBase
    {
        public byte m_TradeIndex;

        public GameMsg_C2S_RequestBuyCrystal()
            : base(GameMsgType.MSG_C2S_RequestBuyCrystal)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_TradeIndex);

            return true;
        }
    }

    public class GameMsg_S2C_BuyCrystalSuc : GameMsgBase
    {
        public ushort m_CurCrystal;
        public uint m_CrystalTradeVipCurCount;

        public GameMsg_S2C_BuyCrystalSuc()
            : base(GameMsgType.MSG_S2C_BuyCrystalSuc)
        { }

        /// <summary>
        /// Reads the current crystal total as a ushort, then a uint VIP trade count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystal = DataIn.GetUShort();
            m_CrystalTradeVipCurCount = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BuyCrystalSuc();
        }
    }

    public class GameMsg_S2C_BuyCrystalFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_BuyCrystalFail()
            : base(GameMsgType.MSG_S2C_BuyCrystalFail)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BuyCrystalFail();
        }
    }

    /// <summary>
    /// Server message with the current crystal amount and a float countdown, decoded in that order.
    /// </summary>
    public class GameMsg_S2C_CrystalRecover : GameMsgBase
    {
        public ushort m_CurCrystal;
        public float m_Countdown;

        public GameMsg_S2C_CrystalRecover()
            : base(GameMsgType.MSG_S2C_CrystalRecover)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystal = DataIn.GetUShort();
            m_Countdown = DataIn.GetFloat();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CrystalRecover();
        }
    }    

    public class GameMsg_C2S_RequestInstanceZoneInfo : GameMsgBase
    {
        public bool m_IsMainStage;
        public byte m_ZoneIndex;

        public GameMsg_C2S_RequestInstanceZoneInfo()
            : base(GameMsgType.MSG_C2S_RequestInstanceZoneInfo)
        { }

        /// <summary>
        /// Writes the main-stage flag before the zone index; this order is the wire layout.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            return true;
        }
    }

    public class GameMsg_S2C_SendInstanceZoneInfo : GameMsgBase
    {
        /// <summary>
        /// Created along with the message, so m_ZoneInfo is never null when doDecode fills it.
        /// </summary>
        public LanternInstanceZoneCompleteInfo m_ZoneInfo = new LanternInstanceZoneCompleteInfo();

        public GameMsg_S2C_SendInstanceZoneInfo()
            : base(GameMsgType.MSG_S2C_SendInstanceZoneInfo)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Hands all reading to the zone info, which decodes its header and then the counted
            // stage list.
            m_ZoneInfo.DoDecode(DataIn);
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendInstanceZoneInfo();
        }
    }
}
