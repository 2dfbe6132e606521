/*
 * Defines the month card messages: four requests with empty bodies (dredge, renew, get rewards and
 * request) and the server replies to them. The success and status replies share one layout: a
 * state byte, int start and end times, a ushort reward count, that many RewardItemElem entries
 * that each decode themselves, then two ints. Failure replies carry a single error byte. Field
 * order must match the server's writes, because the buffer is read sequentially.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.MonthCard
{
	public class GameMsg_S2C_DredgeMonthCardSuc : GameMsgBase
	{
		public byte				m_MonthCardState;
		public int				m_StartTime;
		public int				m_EndTime;
		public byte				m_GetGift;

		public List<RewardItemElem>	m_RewardList = new List<RewardItemElem>();

		public int				m_nBindMBill;
		public int				m_Money;

		public GameMsg_S2C_DredgeMonthCardSuc() : base(GameMsgType.MSG_S2C_DredgeMonthCardSuc)
		{}
		/// <summary>
		/// Reads the state, start time, end time and gift byte, then the rewards and two ints. The
		/// reward list is not cleared first, so a reused instance appends.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_MonthCardState	= DataIn.GetByte();
			m_StartTime			= DataIn.GetInt();
			m_EndTime			= DataIn.GetInt();
			m_GetGift			= DataIn.GetByte();
			
			ushort nRewardCount = DataIn.GetUShort();
			// The count must be read just before the entries, because each RewardItemElem consumes
			// its own bytes and the loop has no other way to know where the list ends.
			for (int nRewards = 0; nRewards < nRewardCount; ++nRewards)
			{	
				RewardItemElem item = new RewardItemElem();
				item.doDecode(DataIn);

				m_RewardList.Add(item);
			}
			// These two ints follow the last reward entry, so any misread inside the rewards
			// shifts them.
			m_nBindMBill		= DataIn.GetInt();
			m_Money				= DataIn.GetInt();
			
			return true;
		}
		public static GameMsgBase   CreateMsg()
		{
			return new GameMsg_S2C_DredgeMonthCardSuc();
		}
	}

    public class GameMsg_S2C_DredgeMonthCardFail : GameMsgBase
    {
        /// <summary>
        /// The only field in the body, a single byte error code.
        /// </summary>
        public byte	m_errorTypes;

        public GameMsg_S2C_DredgeMonthCardFail() : base(GameMsgType.MSG_S2C_DredgeMonthCardFail)
        {}
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_errorTypes = DataIn.GetByte();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DredgeMonthCardFail();
        }
    }

    public class GameMsg_C2S_DredgeMonthCard : GameMsgBase
    {
        public GameMsg_C2S_DredgeMonthCard() : base(GameMsgType.MSG_C2S_DredgeMonthCard)
        {}

        /// <summary>
        /// Writes no bytes. The same holds for every request in this group, so each one sends an
        /// empty body.
        /// </summary>
        public override bool doEncode( NetWriteBuffer DataOut )
        {
            return true;
        }
    }


    public class GameMsg_S2C_RenewMonthCardSuc : GameMsgBase
    {
        public byte				m_MonthCardState;
        public int				m_StartTime;
        public int				m_EndTime;

        public List<RewardItemElem>	m_RewardList = new List<RewardItemElem>();

        public int				m_nBindMBill;
        public int				m_Money;

        public GameMsg_S2C_RenewMonthCardSuc() : base(GameMsgType.MSG_S2C_RenewMonthCardSuc)
        {}
        /// <summary>
        /// Same layout as the dredge success reply, except there is no gift byte between the end
        /// time and the reward count. Reading one here would misalign every later field.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MonthCardState	= DataIn.GetByte();
            m_StartTime			= DataIn.GetInt();
            m_EndTime			= DataIn.GetInt();

            ushort nRewardCount = DataIn.GetUShort();
            for (int nRewards = 0; nRewards < nRewardCount; ++nRewards)
            {	
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);

                m_RewardList.Add(item);
            }
            m_nBindMBill		= DataIn.GetInt();
            m_Money				= DataIn.GetInt();

            return true;
        }
        public static GameMsgBase   CreateMsg()
        {
            return new GameMsg_S2C_RenewMonthCardSuc();
        }
    }

    public class GameMsg_S2C_RenewMonthCardFail : GameMsgBase
    {
        public byte	m_errorTypes;

        public GameMsg_S2C_RenewMonthCardFail() : base(GameMsgType.MSG_S2C_RenewMonthCardFail)
        {}
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_errorTypes = DataIn.GetByte();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RenewMonthCardFail();
        }
    }

    public class GameMsg_C2S_RenewMonthCard : GameMsgBase
    {
        public GameMsg_C2S_RenewMonthCard() : base(GameMsgType.MSG_C2S_RenewMonthCard)
        {}

        public override bool doEncode( NetWriteBuffer DataOut )
        {
            return true;
        }
    }


    public class GameMsg_S2C_GetMonthCardRewardsSuc : GameMsgBase
    {	
        public byte				m_GetGift;
        public GameMsg_S2C_GetMonthCardRewardsSuc() : base(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc)
        {
        }
        /// <summary>
        /// The body holds only the gift byte.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GetGift = DataIn.GetByte();

            return true;
        }
        public static GameMsgBase   CreateMsg()
        {
            return new GameMsg_S2C_GetMonthCardRewardsSuc();
        }
    }

    public class GameMsg_S2C_GetMonthCardRewardsFail : GameMsgBase
    {
        public byte	m_errorTypes;

        public GameMsg_S2C_GetMonthCardRewardsFail() : base(GameMsgType.MSG_S2C_GetMonthCardRewardsFail)
        {}
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_errorTypes = DataIn.GetByte();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMonthCardRewardsFail();
        }
    }

    public class GameMsg_C2S_GetMonthCardRewards : GameMsgBase
    {
        public GameMsg_C2S_GetMonthCardRewards() : base(GameMsgType.MSG_C2S_GetMonthCardRewards)
        {}

        public override bool doEncode( NetWriteBuffer DataOut )
        {
            return true;
        }
    }


    public class GameMsg_C2S_RequestMonthCard : GameMsgBase
    {
        public GameMsg_C2S_RequestMonthCard() : base(GameMsgType.MSG_C2S_RequestMonthCard)
        {}

        public override bool doEncode( NetWriteBuffer DataOut )
        {
            return true;
        }
    }

    public class GameMsg_S2C_RequestMonthCardRes : GameMsgBase
    {
        public byte				m_MonthCardState;
        /// <summary>
        /// These defaults of 0 and empty stay in place until doDecode runs.
        /// </summary>
        public int				m_StartTime = 0;
        public int				m_EndTime = 0;
        public byte				m_GetGift;

        public List<RewardItemElem>	m_RewardList = new List<RewardItemElem>();

        public int				m_nBindMBill = 0;
        public int				m_Money = 0;
        public string           m_RuleText = string.Empty;
        public int              m_OpenUseMB = 0;
        public int              m_AfterOpenGain = 0;

        
        public GameMsg_S2C_RequestMonthCardRes() : base(GameMsgType.MSG_S2C_RequestMonthCardRes)
        {}
        /// <summary>
        /// Extends the dredge success layout with a rule text string and two more ints. These are
        /// read after m_Money, in that order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MonthCardState	= DataIn.GetByte();
            m_StartTime			= DataIn.GetInt();
            m_EndTime			= DataIn.GetInt();
            m_GetGift			= DataIn.GetByte();
            
            ushort nRewardCount = DataIn.GetUShort();
            for (int nRewards = 0; nRewards < nRewardCount; ++nRewards)
            {	
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);

                m_RewardList.Add(item);
            }
            m_nBindMBill		= DataIn.GetInt();
            m_Money				= DataIn.GetInt();
            m_RuleText          = DataIn.GetPerfixString();
            m_OpenUseMB         = DataIn.GetInt();
            m_AfterOpenGain     = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase   CreateMsg()
        {
            return new GameMsg_S2C_RequestMonthCardRes();
        }
    }

	
}
