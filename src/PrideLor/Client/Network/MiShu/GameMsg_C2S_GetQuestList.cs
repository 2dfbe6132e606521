/*
 * Defines the task messages exchanged with the server. Client requests list tasks, claim a reward,
 * report a client-side completion or ask for completion counts. Server replies decode task lists,
 * accept and reward results, state changes, static data blocks, and pushed tasks or functions.
 * Each decoder reads fields in a fixed order that must match the bytes the server writes, because
 * the buffer is consumed sequentially and one misread shifts every later field. QuestInfo and
 * QuestTargetSend carry decoded task data. PushFunctionInfo decodes one pushed function entry and
 * is reused by both function push messages.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Data.MiShu;   
using System.Collections.Generic;   
using System.Linq;

namespace PrideLor.Client.Network.MiShu
{

	/// <summary>获取任务列表请求</summary>
	public class GameMsg_C2S_GetQuestList : GameMsgBase
	{
		public GameMsg_C2S_GetQuestList()
			: base(GameMsgType.MSG_C2S_GetQuestList)
		{
		}

		/// <summary>
		/// Writes no bytes, so the request has no body.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	/// <summary>提交任务通知</summary>
	public class GameMsg_C2S_GetReward : GameMsgBase
	{
		public ushort m_nQuestID;

		public GameMsg_C2S_GetReward()
			: base(GameMsgType.MSG_C2S_GetQuestReward)
		{
		}

		/// <summary>
		/// The body is just the task ID as a ushort.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nQuestID);
			return true;
		}
	}

	/// <summary>
	/// Decoded task entry. The decoders that build it set only the ID, state, target count, targets
	/// and progress string, and leave name and description at their defaults.
	/// </summary>
	public class QuestInfo
	{
		public ushort m_nQuestID;
		public string m_strName;
		public byte m_nState;
		public string m_strDes;
		/// <summary>
		/// Held as a byte, so one entry can list at most 255 targets.
		/// </summary>
		public byte m_nTargetCount;
		public List<PrideLor.Client.Data.MiShu.QuestTargetSend> m_listTarget = new List<PrideLor.Client.Data.MiShu.QuestTargetSend>();
		/// <summary>
		/// Defaults to empty rather than null, so an entry that never reads a progress string still
		/// holds a string.
		/// </summary>
		public string m_strJsonProgress = string.Empty;

	    public QuestInfo()
	    {		
	    }

	}
	/// <summary>获取任务列表通知</summary>
	public class GameMsg_S2C_GetQuestList : GameMsgBase
	{
		/// <summary>
		/// Count as read from the buffer; after a full decode it equals the list length.
		/// </summary>
		public ushort m_nCount;
		public List<QuestInfo> m_questList = new List<QuestInfo>();

		//构造列表
		public GameMsg_S2C_GetQuestList()
			: base(GameMsgType.MSG_S2C_GetQuestListResult)
		{

		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetQuestList();
		}

		/// <summary>
		/// A null buffer returns true and leaves the list as it was. Otherwise the list is cleared
		/// first, so a reused instance holds only the latest tasks. Per task the layout is ushort
		/// ID, byte state and byte target count, then that many targets, then one progress string.
		/// Each target is a byte type followed by three uints: item, required and completed. For
		/// example, a count of 2 where the first task has 3 targets and the second 0 reads 3
		/// targets and a string, then no targets and a string.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
            if (DataIn != null)
            {
                if (null != m_questList)
                {
                    m_questList.Clear();
                }
                m_nCount = DataIn.GetUShort();
                for (int i = 0; i < m_nCount; i++)
                {
                    QuestInfo info = new QuestInfo();
                    if (null != info)
                    {
                        info.m_nQuestID = DataIn.GetUShort();
                        info.m_nState = DataIn.GetByte();
                        info.m_nTargetCount = DataIn.GetByte();
                        for (int j = 0; j < info.m_nTargetCount; j++)
                        {
                            // The four target values are read in type, item, required, completed
                            // order before the target object is built.
                            byte type = 0;
                            type = DataIn.GetByte();
                            uint nItem = 0;
                            nItem = DataIn.GetUInt();
                            uint require = 0;
                            require = DataIn.GetUInt();
                            uint complete = 0;
                            complete = DataIn.GetUInt();
                            QuestTargetSend target = new QuestTargetSend();
                            if (null != target)
                            {
                                target.m_ntype = type;
                                target.m_nItem = nItem;
                                target.m_nRequireCount = require;
                                target.m_nCompleteCount = complete;
                                info.m_listTarget.Add(target);
                            }
                        }
                        // Read once per task, after all its targets. Unlike the newcomer reply,
                        // completed counts are not capped at the required count.
                        info.m_strJsonProgress = DataIn.GetPerfixString();
                        m_questList.Add(info);
                    }
                }
            }
			return true;
		}
	}
	/// <summary>任务领取结果</summary>
	public class GameMsg_S2C_AcceptQuestResult : GameMsgBase
	{
		public ushort m_nQuestID;
		public byte m_nResult;
		public byte m_nState;
		public List<PrideLor.Client.Data.MiShu.QuestTargetSend> m_listTarget = new List<PrideLor.Client.Data.MiShu.QuestTargetSend>();
		public string m_strJsonProgress = string.Empty;

		public GameMsg_S2C_AcceptQuestResult()
			: base(GameMsgType.MSG_S2C_AcceptQuestResult)
		{

		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_AcceptQuestResult();
		}

		/// <summary>
		/// Clears the target list before reading, so a reused instance holds only the latest
		/// targets. The layout is ushort ID, byte result, byte state and a ushort target count,
		/// which is wider than the byte count in QuestInfo. Each target is a byte type and three
		/// uints, and the progress string comes last.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (null != m_listTarget)
			{
				m_listTarget.Clear();
			}
            if (DataIn != null)
            {
                m_nQuestID = DataIn.GetUShort();
                m_nResult = DataIn.GetByte();
                m_nState = DataIn.GetByte();
                ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; i++)
                {
                    QuestTargetSend target = new QuestTargetSend();
                    if (null != target)
                    {
                        target.m_ntype = DataIn.GetByte();
                        target.m_nItem = DataIn.GetUInt();
                        target.m_nRequireCount = DataIn.GetUInt();
                        target.m_nCompleteCount = DataIn.GetUInt();
                    }
                    m_listTarget.Add(target);
                }
            }
			
			
			// The progress string follows the whole target list.
			m_strJsonProgress = DataIn.GetPerfixString();
			return true;
		}
	}

	/// <summary>DOM.Server.S2C.GetQuestRewardResult</summary>
	public class GameMsg_S2C_GetQuestRewardResult : GameMsgBase
	{
		public ushort m_nQuestID;
		public byte m_nResult;

		public string m_str;

		public GameMsg_S2C_GetQuestRewardResult()
			: base(GameMsgType.MSG_S2C_GetQuestRewardResult)
		{

		}

		/// <summary>
		/// A null buffer leaves every field at its default. Otherwise the decoder reads the ID, a
		/// byte result and a message string, in that order.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (null != DataIn)
			{
				m_nQuestID = DataIn.GetUShort();
				m_nResult = DataIn.GetByte();

				m_str = DataIn.GetPerfixString();

			}
			return true;
		}


		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetQuestRewardResult();
		}
	}
	//任务状态变更
	public class GameMsg_S2C_QuestStateChange : GameMsgBase
	{
		public ushort m_nQuestID;
		public byte m_nState;
		public List<PrideLor.Client.Data.MiShu.QuestTargetSend> m_QuestTargetSend = new List<PrideLor.Client.Data.MiShu.QuestTargetSend>();
		public string m_strJsonProgress = string.Empty;

		public GameMsg_S2C_QuestStateChange()
			: base(GameMsgType.MSG_S2C_QuestStateChanged)
		{
		}

		/// <summary>
		/// Uses the same target layout as the accept reply, but the list is not cleared first, so
		/// decoding the same instance twice appends the second set after the first.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nQuestID = DataIn.GetUShort();
			m_nState = DataIn.GetByte();
	
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; i++)
			{
				QuestTargetSend target = new QuestTargetSend();
				if (null != target)
				{
					target.m_ntype = DataIn.GetByte();
					target.m_nItem = DataIn.GetUInt();
					target.m_nRequireCount = DataIn.GetUInt();
					target.m_nCompleteCount = DataIn.GetUInt();
				}
				m_QuestTargetSend.Add(target);
			}
			m_strJsonProgress = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuestStateChange();
		}

	}
	//客户端静态任务列表
	public class GameMsg_S2C_SendQuestStaticBinData : GameMsgBase
	{
		public byte[] m_szBinData;

		public GameMsg_S2C_SendQuestStaticBinData()
			: base(GameMsgType.MSG_S2C_SendQuestStaticBinData)
		{
		}

		/// <summary>
		/// GetFixLenBytes takes the whole body as one byte array; nothing here interprets it.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_szBinData = DataIn.GetFixLenBytes();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SendQuestStaticBinData();
		}
	}


	//客户端静态任务列表
	public class GameMsg_S2C_SendQuestNewStaticBinData : GameMsgBase
	{
		public bool m_bLastPack;
		public byte[] m_szBinData;

		public GameMsg_S2C_SendQuestNewStaticBinData()
			: base(GameMsgType.MSG_S2C_SendQuestNewStaticBinData)
		{
		}

		/// <summary>
		/// The last-pack flag is read before the byte block, so it sits at the front of the body.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_bLastPack = DataIn.GetBool();
			m_szBinData = DataIn.GetFixLenBytes();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SendQuestNewStaticBinData();
		}
	}

    //客户端完成任务
    public class GameMsg_C2S_ClientCompleteQuest : GameMsgBase
    {
        public ushort m_QuestID = 0;
        /// <summary>
        /// Defaults to the None member until the caller sets a completion type.
        /// </summary>
        public Quest_Complete_Type m_QuestType = Quest_Complete_Type.Music_Complete_None;
        public uint m_Param1 = 0;
        public ushort m_Param2 = 0;

        public GameMsg_C2S_ClientCompleteQuest()
            : base(GameMsgType.MSG_C2S_ClientCompleteQuest)
        {
        }

        /// <summary>
        /// Writes the task ID, the completion type, a uint and a ushort. The type is cast to byte
        /// and then passed to PutUShort, so on the wire it has ushort width with a value from 0 to
        /// 255.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_QuestID);
            DataOut.PutUShort((byte)m_QuestType);
            DataOut.PutUInt(m_Param1);
            DataOut.PutUShort(m_Param2);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ClientCompleteQuest();
        }
    }

    //客户端发送请求任务状态列表协议
    public class GameMsg_C2S_GetQuestState : GameMsgBase
    {
        public List<ushort> m_QuestIDList = new List<ushort>();

        public GameMsg_C2S_GetQuestState()
            : base(GameMsgType.MSG_C2S_GetQuestState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes the count first, then each ID in list order. An empty list sends only a count
            // of 0.
            DataOut.PutUShort((ushort)m_QuestIDList.Count);
            for (int i = 0, nMax = m_QuestIDList.Count; i < nMax; ++i)
            {
                DataOut.PutUShort(m_QuestIDList[i]);
            }
            return true;
        }
        
    }

    //服务器返回请求任务状态列表协议
    public class GameMsg_S2C_GetQuestStateRes : GameMsgBase
    {
        /// <summary>
        /// Maps each task ID to the completed count read for it.
        /// </summary>
        public Dictionary<ushort, ushort> m_QuestState = new Dictionary<ushort, ushort>();
        public GameMsg_S2C_GetQuestStateRes()
            : base(GameMsgType.MSG_S2C_GetQuestStateRes)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort nQuestCount = DataIn.GetUShort();
            for (ushort i = 0; i < nQuestCount; i++)
            {
                ushort nKeyQuestID = DataIn.GetUShort();
                ushort nCompleteCount = DataIn.GetUShort();
                // Dictionary.Add throws ArgumentException if a task ID repeats within the reply.
                // Entries from an earlier decode of the same instance stay in the map and collide
                // the same way.
                m_QuestState.Add(nKeyQuestID, nCompleteCount);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetQuestStateRes();
        }
    }

	public class GameMsg_S2C_UnRewardQuest : GameMsgBase
	{
		public ushort m_nQuestCount;
		public List<ushort> idList = new List<ushort>();

		public GameMsg_S2C_UnRewardQuest(): base(GameMsgType.MSG_S2C_UnRewardQuest) {}
        /// <summary>
        /// Reads a ushort count and then that many ushort task IDs, appending to idList without
        /// clearing it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {   
            m_nQuestCount = DataIn.GetUShort();
            for (ushort i = 0; i < m_nQuestCount; i++)
            {
                ushort questID = DataIn.GetUShort();
                idList.Add(questID);
		    }
		    return true;
	    }

	    public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnRewardQuest();
	    }
   }

    public class GameMsg_S2C_PushNewQuest : GameMsgBase
    {
        /// <summary>
        /// Null until doDecode runs. Each decode assigns a fresh list, so earlier results are
        /// dropped.
        /// </summary>
        public List<ushort> m_PushQuestList = null;
        public string m_PushDescribe = null;

        public GameMsg_S2C_PushNewQuest()
            : base(GameMsgType.MSG_S2C_PushNewQuest)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PushQuestList = new List<ushort>();
            ushort nCount = 0;
            ushort nQuestID = 0;
            nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                nQuestID = DataIn.GetUShort();
                m_PushQuestList.Add(nQuestID);
            }
            // The describe string follows the full ID list.
            m_PushDescribe = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PushNewQuest();
        }

    }


	public class GameMsg_S2C_PushNewFunction : GameMsgBase
	{
		public List<PushFunctionInfo> m_PushFuncList = null;
		public string m_PushDescribe = null;
		public GameMsg_S2C_PushNewFunction()
			: base(GameMsgType.MSG_S2C_PushNewFunction)
		{ }

		/// <summary>
		/// Each PushFunctionInfo reads its own fields, reward included, from the shared buffer, so
		/// that decode decides where the next entry starts. The describe string comes after the
		/// last entry.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_PushFuncList = new List<PushFunctionInfo>();
			
			PushFunctionInfo pushFunc = null;
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; i++)
			{
				pushFunc = new PushFunctionInfo();
				pushFunc.doDecode(DataIn);
				m_PushFuncList.Add(pushFunc);
			}

			m_PushDescribe = DataIn.GetPerfixString();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_PushNewFunction();
		}

	}

    //服务器推送GameMsg_S2C_PushFunction
    public class GameMsg_S2C_PushFunction : GameMsgBase
    {   
        public bool m_IsNewProtect = false;
        public List<PushFunctionInfo> m_PushFuncList = null;
        public GameMsg_S2C_PushFunction()
            : base(GameMsgType.MSG_S2C_PushFunction)
        { }

        /// <summary>
        /// Unlike the new-function push, this body starts with a bool flag and has no trailing
        /// describe string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsNewProtect = DataIn.GetBool();
            m_PushFuncList = new List<PushFunctionInfo>();

            PushFunctionInfo pushFunc = null;
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                pushFunc = new PushFunctionInfo();
                pushFunc.doDecode(DataIn);
                m_PushFuncList.Add(pushFunc);
            }

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PushFunction();
        }

    }
    /// <summary>
    /// One pushed function entry, filled in place by its own doDecode. m_IsRecommend is not read
    /// from the buffer and stays false after decoding.
    /// </summary>
    public class PushFunctionInfo
    {
        public ushort m_functionID;
        public string m_strName = null;
        public string m_strSynopsis = null;
        public JumpType m_JumpType ;
        public string m_strIconName = null;
        public byte m_IconType;

        public RewardItem m_completeReward = null;//完成奖励
        public bool m_IsRecommend = false;
		public PushFunctionInfo()
		{
			
		}

        /// <summary>
        /// Reads the ID, name, synopsis, jump type byte, icon name and icon type byte, then the
        /// reward. Casting the byte to JumpType accepts any value, including ones with no named
        /// member.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_functionID = DataIn.GetUShort();
            m_strName = DataIn.GetPerfixString();
            m_strSynopsis = DataIn.GetPerfixString();
            m_JumpType = (JumpType)DataIn.GetByte();
            m_strIconName = DataIn.GetPerfixString();
            m_IconType = DataIn.GetByte();
            // Each decode creates a fresh RewardItem, which then reads its own fields from the
            // same buffer.
            m_completeReward = new RewardItem();
            m_completeReward.doDecode(DataIn);//解复杂奖励


        }
    }


}
