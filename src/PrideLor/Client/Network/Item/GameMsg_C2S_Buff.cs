/*
 * Holds the buff messages: a status query and its one-flag reply, a request for the player's full
 * buff list and its reply, and a cancel request and its reply. Requests write through
 * NetWriteBuffer and replies read through NetReadBuffer in a fixed order. The status query and its
 * reply return false, without touching the buffer, when no buffer is passed.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using PrideLor.Client.Common;
#region GameMsg_C2S__GetBuffStatusReq
namespace PrideLor.Client.Network.Item
{
	public class GameMsg_C2S__GetBuffStatusReq : GameMsgBase
	{
		public GameMsg_C2S__GetBuffStatusReq() : base(GameMsgType.MSG_C2S_GetBuffStatus)
		{
		}

		/// <summary>
		/// Writes no fields. The result only tells whether a buffer was supplied.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if (null != DataOut)
			{
				return true;
			}
			return false;
		}
	}
}
#endregion

#region GameMsg_S2C_GetBuffStatusRes
namespace PrideLor.Client.Network.Item
{
	public class GameMsg_S2C_GetBuffStatusRes : GameMsgBase
	{
		public bool m_bIsOwnBuff;
		public GameMsg_S2C_GetBuffStatusRes() : base(GameMsgType.MSG_S2C_GetBuffStatusRes)
		{
		}

		/// <summary>
		/// A single bool flag is the whole body.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (null != DataIn)
			{
				m_bIsOwnBuff = DataIn.GetBool();
				return true;
			}
			return false;
		}
	}
}
#endregion

#region GameMsg_C2S_GetAllBuff
namespace PrideLor.Client.Network.Item
{
	// 获取自己Buff列表
	public class GameMsg_C2S_GetAllBuff : GameMsgBase
	{
		public GameMsg_C2S_GetAllBuff() : base(GameMsgType.MSG_C2S_GetAllBuff)
		{
		}

		/// <summary>
		/// Empty body that always reports success. It has no null check, unlike the status query
		/// above.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	// 获取自己Buff列表返回
	public class GameMsg_S2C_GetAllBuff : GameMsgBase
	{
		public ushort m_Count;
		public List<BuffInfo> m_ListBuffData = new List<BuffInfo>();

		public GameMsg_S2C_GetAllBuff() : base(GameMsgType.MSG_S2C_GetAllBuff)
		{
		}

		/// <summary>
		/// Stores the received count in m_Count and appends one BuffInfo per entry. After decoding
		/// a fresh instance, m_Count equals the list length.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_Count = DataIn.GetUShort();
			for (int i = 0; i < m_Count; i ++) 
			{
				BuffInfo data = new BuffInfo ();
				data.doDecode (DataIn);
				m_ListBuffData.Add (data);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetAllBuff();
		}
	}
}
#endregion

#region GameMsg_C2S_UnApplyBuff
namespace PrideLor.Client.Network.Item
{
	// 取消BUFF
	public class GameMsg_C2S_UnApplyBuff : GameMsgBase
	{
		public ushort m_GeneId;
		public GameMsg_C2S_UnApplyBuff() : base(GameMsgType.MSG_C2S_UnApplyBuff)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The body is the gene id as a single ushort.
			DataOut.PutUShort(m_GeneId);
			return true;
		}
	}

    	// 取消BUFF返回
	public class GameMsg_S2C_UnApplyBuff : GameMsgBase
	{
		public ushort m_GeneId;
		public string m_strError = string.Empty;

		public GameMsg_S2C_UnApplyBuff() : base(GameMsgType.MSG_S2C_UnApplyBuff)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The gene id and the prefixed error string are both read every time, and in this
			// order.
			m_GeneId = DataIn.GetUShort();
			m_strError =  DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UnApplyBuff();
		}
	}

}
#endregion
