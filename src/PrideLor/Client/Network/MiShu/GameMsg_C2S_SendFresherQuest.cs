/*
 * Covers the newcomer task flow. An empty request asks for the current state, and the reply is
 * decoded past its open flag only when the feature is on. A claim request sends one task ID, and
 * the server answers with a success ID, a failure string or an unclaimed-task notice.
 * CFresherQuestDoc reads one main task entry together with its normal and VIP rewards. The reply
 * builds a list of these entries after its task list.
 */
using PrideLor.Client.Data.MiShu;   
using System.Collections.Generic;   
   
namespace PrideLor.Client.Network.MiShu
{
    public class CFresherQuestDoc
	{
		public byte m_nDay = 0;			//第几天
		public ushort m_QuestID = 0;		//任务ID
		public byte m_nTargetType = 0;	//任务条件类型
		public int m_nTargetTypeCount = 0;	//任务条件类型的次数
		public string m_QuestDes = string.Empty;		//任务描述
		public RewardItemAndMoney m_RewardItem = new RewardItemAndMoney();	//任务奖励
		public RewardItemAndMoney m_VipRewardItem = new RewardItemAndMoney();   //VIP会员任务奖励

	    public CFresherQuestDoc()
	    {		
	    }

	    /// <summary>
	    /// Reads the day, task ID, target type, an int target count and the description. The normal
	    /// reward and then the VIP reward read themselves; both reward objects exist from
	    /// construction and are filled in place.
	    /// </summary>
	    public void doDecode(NetReadBuffer DataIn)
	    {
            m_nDay = DataIn.GetByte();
            m_QuestID = DataIn.GetUShort();
            m_nTargetType = DataIn.GetByte();
            m_nTargetTypeCount = DataIn.GetInt();
            m_QuestDes = DataIn.GetPerfixString();
            m_RewardItem.doDecode(DataIn);
            m_VipRewardItem.doDecode(DataIn);
	    }

	}

	public class GameMsg_C2S_SendFresherQuest : GameMsgBase
	{
		/// <summary>新人任务</summary>
		public GameMsg_C2S_SendFresherQuest()
			: base(GameMsgType.MSG_C2S_SendFresherQuest)
		{
		}

		/// <summary>
		/// Writes no bytes; the request has no body.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{	
			return true;
		}
	}

	public class GameMsg_S2C_SendFresherQuest : GameMsgBase
	{
		//是否开通新手任务
		public bool m_bIsOpen = false;
		/// <summary>
		/// Read even when the feature is off, because it comes before the open check.
		/// </summary>
		public string m_strError = string.Empty;
		//当前任务
		public ushort m_bCurrentQuestID = 0;

		//新手任务
		public List<QuestInfo> m_questList = new List<QuestInfo>();
		public List<CFresherQuestDoc> mListQuestDoc = new List<CFresherQuestDoc>();

		public GameMsg_S2C_SendFresherQuest()
			: base(GameMsgType.MSG_S2C_SendFresherQuest)
		{
		}

		/// <summary>
		/// A null buffer returns true and leaves the defaults. Otherwise the open flag and error
		/// string are always read. The current task ID, task list and main task entries follow only
		/// when the flag is true. When the flag is false, both lists keep whatever they already
		/// held.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (null != DataIn)
			{
				//首先解包判断是否开启
				m_bIsOpen = DataIn.GetBool();
				m_strError = DataIn.GetPerfixString();
				//如果开启，则继续解包
				if (m_bIsOpen)
				{
					//解出当前任务ID
					m_bCurrentQuestID = DataIn.GetUShort();
					//解开新手任务
					if (null != m_questList)
					{
						m_questList.Clear();
					}
                    ushort count = DataIn.GetUShort();
                    for (int i = 0; i < count; i++)
                    {
                        QuestInfo info = new QuestInfo();
                        if (null != info)
                        {
                            info.m_nQuestID = DataIn.GetUShort();
                            info.m_nState = DataIn.GetByte();
                            info.m_nTargetCount = DataIn.GetByte();
                            for (int j = 0; j < info.m_nTargetCount; j++)
                            {
                                byte type = 0;
                                type = DataIn.GetByte();
                                uint nItem = 0;
                                nItem = DataIn.GetUInt();
                                uint require = 0;
                                require = DataIn.GetUInt();
                                uint complete = 0;
                                complete = DataIn.GetUInt();
                                // Caps the completed count at the required count. For example,
                                // required 5 with completed 7 becomes 5 of 5. The plain task list
                                // reply keeps the raw value.
                                if (complete > require)
                                {
                                    complete = require;
                                }
                                QuestTargetSend target = new QuestTargetSend();
                                if (null != target)
                                {
                                    target.m_ntype = type;
                                    target.m_nItem = nItem;
                                    target.m_nRequireCount = require;
                                    target.m_nCompleteCount = complete;
                                    info.m_listTarget.Add(target);
                                }
                                // Here the progress string is read inside the target loop, once
                                // per target. A task with 3 targets consumes 3 strings and keeps
                                // the last one. A task with no targets reads none and keeps an
                                // empty string.
                                info.m_strJsonProgress = DataIn.GetPerfixString();
                            }
                            m_questList.Add(info);
                        }
                    }
					

					//解包主任务
					count = DataIn.GetUShort();
					// The main task list is cleared before it is refilled, and the count variable
					// is reused for its ushort length.
					mListQuestDoc.Clear();
					for (int i = 0; i < count; i++)
					{
						CFresherQuestDoc mQuestdoc = new CFresherQuestDoc();
						mQuestdoc.doDecode(DataIn);
						mListQuestDoc.Add(mQuestdoc);
					}

				}
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SendFresherQuest();
		}
	}

	//请求领取主任务奖励
	public class GameMsg_C2S_GetFresherQuestReward : GameMsgBase
	{
		public ushort m_nQuestID;

		public GameMsg_C2S_GetFresherQuestReward()
			: base(GameMsgType.MSG_C2S_GetFresherQuestReward)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nQuestID);
			return true;
		}
	}

	//前台领取奖励返回成功
	public class GameMsg_S2C_GetFresherQuestRewardSuc : GameMsgBase
	{
		public ushort m_nQuestID;

		public GameMsg_S2C_GetFresherQuestRewardSuc()
			: base(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nQuestID = DataIn.GetUShort();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetFresherQuestRewardSuc();
		}
	}

	//前台领取奖励返回失败
	public class GameMsg_S2C_GetFresherQuestRewardFail : GameMsgBase
	{
		public string m_strError = string.Empty;

		public GameMsg_S2C_GetFresherQuestRewardFail()
			: base(GameMsgType.MSG_S2C_GetFresherQuestRewardFail)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_strError = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetFresherQuestRewardFail();
		}
	}

	//发送服务器未领取的任务
	public class GameMsg_S2C_UnRewardFresherQuest : GameMsgBase
	{
		public ushort m_nQuestID;
		public int nCompleteCount;
		public byte m_nQuestState;

		public GameMsg_S2C_UnRewardFresherQuest() : base(GameMsgType.MSG_S2C_UnRewardFresherQuest) { }
		/// <summary>
		/// Reads a ushort task ID, an int completed count and a byte state, in that order.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nQuestID = DataIn.GetUShort();
			nCompleteCount = DataIn.GetInt();
			m_nQuestState = DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UnRewardFresherQuest();
		}
	}

}
