/*
 * Carries the red-envelope exchange between client and server. Request classes encode either
 * nothing or a single UInt32 envelope id. Reply classes decode flags, counts and per-envelope or
 * per-player records, read in a fixed order from a NetReadBuffer. RedEnvelopeInfo and
 * RedEnvelope_PlayerDetailInfo are list elements that decode their own fields from the buffer the
 * reply passes in. None of these decoders checks its buffer for null.
 */
using PrideLor.Client.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.RedEnvelope
{
	#region RedEnvelope_Struct
	/// <summary>
	/// One envelope entry in the list reply. Its fields hold defaults (zero, an empty string,
	/// false) until doDecode runs.
	/// </summary>
	public class RedEnvelopeInfo
	{
		public UInt32 m_RedEnvelopeId = 0;
		public string m_strSenderName = string.Empty;
		public bool m_HasFinish = false;
		public bool m_HasReceived = false;
		public UInt32 m_ReceivedTime = 0;
        
        /// <summary>
        /// Reads a UInt32 id, a prefixed sender name, two bools, then a UInt32 received time;
        /// reading them in any other order would misalign every later list entry.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_RedEnvelopeId = DataIn.GetUInt();
            m_strSenderName = DataIn.GetPerfixString();
            m_HasFinish = DataIn.GetBool();
            m_HasReceived = DataIn.GetBool();
            m_ReceivedTime = DataIn.GetUInt();
        }
	}

	/// <summary>
	/// One player's line in an envelope's detail reply: role name and amount.
	/// </summary>
	public class RedEnvelope_PlayerDetailInfo
	{
		public string m_strRoleName = string.Empty;
		public UInt32 m_MoneyAmount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_strRoleName       = DataIn.GetPerfixString();
            m_MoneyAmount       = DataIn.GetUInt();
        }
	}

	#endregion
	#region RedEnvelope_Messages
    /// <summary>
    /// 获取红包列表
    /// </summary>
	public class GameMsg_C2S_GetRedEnvelopeList : GameMsgBase
    {
		public GameMsg_C2S_GetRedEnvelopeList() : base(GameMsgType.MSG_C2S_GetRedEnvelopeList) { }

		/// <summary>
		/// The request has no body: doEncode writes nothing and returns true, so the message type
		/// alone makes up the request.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_GetRedEnvelopeListResult : GameMsgBase
    {
		public GameMsg_S2C_GetRedEnvelopeListResult() : base(GameMsgType.MSG_S2C_GetRedEnvelopeListResult) { }

		public bool m_IsAnonymity = false;
		public bool m_IsOpen = false;

		public List<RedEnvelopeInfo> m_ListRedEnvelopeInfo = new List<RedEnvelopeInfo>();

		/// <summary>
		/// Reads two bools and a UInt16 count, then that many RedEnvelopeInfo records. The list is
		/// appended to, so each instance is meant for one decode; CreateMsg returns a fresh one.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_IsAnonymity = DataIn.GetBool();
			m_IsOpen = DataIn.GetBool();

			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				RedEnvelopeInfo Info = new RedEnvelopeInfo();
				Info.doDecode(DataIn);
				m_ListRedEnvelopeInfo.Add(Info);
			}

			return true;
		}

		/// <summary>
		/// Returns a new, empty instance typed as GameMsgBase.
		/// </summary>
		static public GameMsgBase CreateMsg() { return new GameMsg_S2C_GetRedEnvelopeListResult(); }
	}

    /// <summary>
    /// 设置匿名
    /// </summary>
	public class GameMsg_C2S_SetAnonymity : GameMsgBase
    {
		public GameMsg_C2S_SetAnonymity() : base(GameMsgType.MSG_C2S_SetAnonymity) { }

		/// <summary>
		/// No payload; the message type is the whole request.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_UpdateAnonymity : GameMsgBase
    {
		public GameMsg_S2C_UpdateAnonymity() : base(GameMsgType.MSG_S2C_UpdateAnonymity) { }

		public bool m_IsAnonymity = false;

		/// <summary>
		/// The only payload is one bool.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_IsAnonymity = DataIn.GetBool();

			return true;
		}

		static public GameMsgBase CreateMsg() { return new GameMsg_S2C_UpdateAnonymity(); }
	}

	public class GameMsg_S2C_NewRedEnvelopeNotice : GameMsgBase
    {
		public GameMsg_S2C_NewRedEnvelopeNotice() : base(GameMsgType.MSG_S2C_NewRedEnvelopeNotice) { }

		public string m_strSenderName = string.Empty;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_strSenderName = DataIn.GetPerfixString();

			return true;
		}

		static public GameMsgBase CreateMsg() { return new GameMsg_S2C_NewRedEnvelopeNotice(); }
	}

    /// <summary>
    /// 获取红包详情
    /// </summary>
	public class GameMsg_C2S_GetRedEnvelopeDetail : GameMsgBase
    {
		public GameMsg_C2S_GetRedEnvelopeDetail() : base(GameMsgType.MSG_C2S_GetRedEnvelopeDetail) { }

		public UInt32 m_RedEnvelopeId = 0;

		/// <summary>
		/// The payload is just the UInt32 id, which must be set in m_RedEnvelopeId beforehand; if
		/// it was never set, the default 0 is sent.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_RedEnvelopeId);

			return true;
		}
	}

	public class GameMsg_S2C_GetRedEnvelopeDetailFail : GameMsgBase
    {
		public GameMsg_S2C_GetRedEnvelopeDetailFail() : base(GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail) { }

		public UInt32 m_ErrorCode = 0;

		/// <summary>
		/// Reads one UInt32 error code, which nothing in this class interprets.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorCode = DataIn.GetUInt();

			return true;
		}

		static public GameMsgBase CreateMsg() { return new GameMsg_S2C_GetRedEnvelopeDetailFail(); }
	}

	public class GameMsg_S2C_GetRedEnvelopeDetailResult : GameMsgBase
    {
		public GameMsg_S2C_GetRedEnvelopeDetailResult() : base(GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult) { }

		public string m_strSenderName = string.Empty;
		public UInt32 m_MoneyType = 0;
		public UInt32 m_MontyAmount = 0;
		public int m_Total = 0;

		public List<RedEnvelope_PlayerDetailInfo> m_ListPlayerDetailInfo = new List<RedEnvelope_PlayerDetailInfo>();

		/// <summary>
		/// Reads the sender name, two UInt32 values, a signed int m_Total, then a UInt16-counted
		/// list of player lines. m_Total is decoded separately from the list, so it need not equal
		/// the list's count.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_strSenderName = DataIn.GetPerfixString();
			m_MoneyType = DataIn.GetUInt();
			m_MontyAmount = DataIn.GetUInt();
			m_Total = DataIn.GetInt();

			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				RedEnvelope_PlayerDetailInfo Info = new RedEnvelope_PlayerDetailInfo();
				Info.doDecode(DataIn);
				m_ListPlayerDetailInfo.Add(Info);
			}

			return true;
		}

		static public GameMsgBase CreateMsg() { return new GameMsg_S2C_GetRedEnvelopeDetailResult(); }
	}

    /// <summary>
    /// 开红包
    /// </summary>
	public class GameMsg_C2S_OpenRedEnvelope : GameMsgBase
    {
		public GameMsg_C2S_OpenRedEnvelope() : base(GameMsgType.MSG_C2S_OpenRedEnvelope) { }

		public UInt32 m_RedEnvelopeId = 0;

		/// <summary>
		/// Same payload layout as GameMsg_C2S_GetRedEnvelopeDetail: one UInt32 id.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_RedEnvelopeId);

			return true;
		}
	}

	public class GameMsg_S2C_OpenRedEnvelopeResult : GameMsgBase
    {
		public GameMsg_S2C_OpenRedEnvelopeResult() : base(GameMsgType.MSG_S2C_OpenRedEnvelopeResult) { }

		public UInt32 m_RedEnvelopeId = 0;
		public UInt32 m_ResultType = 0;
		public UInt32 m_MoneyType = 0;
		public UInt32 m_MoneyAmount = 0;
		public UInt32 m_ReceivedTime = 0;

		/// <summary>
		/// Reads five UInt32 fields in this order: id, result type, money type, amount, received
		/// time.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_RedEnvelopeId = DataIn.GetUInt();
			m_ResultType = DataIn.GetUInt();
			m_MoneyType = DataIn.GetUInt();
			m_MoneyAmount = DataIn.GetUInt();
			m_ReceivedTime = DataIn.GetUInt();

			return true;
		}

		static public GameMsgBase CreateMsg() { return new GameMsg_S2C_OpenRedEnvelopeResult(); }
	}

    /// <summary>
    /// 获取可领取的红包数量
    /// </summary>
	public class GameMsg_C2S_GetCanGetRedEnevlopeNum : GameMsgBase
    {
		public GameMsg_C2S_GetCanGetRedEnevlopeNum() : base(GameMsgType.MSG_C2S_GetCanGetRedEnevlopeNum) { }

		/// <summary>
		/// No payload; the message type alone makes the request.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_UpdateCanGetRedEnevlopeNum : GameMsgBase
    {
		public GameMsg_S2C_UpdateCanGetRedEnevlopeNum() : base(GameMsgType.MSG_S2C_UpdateCanGetRedEnevlopeNum) { }

		public int m_RedEnvelopeNum = 0;

		/// <summary>
		/// Reads the count as a signed int.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_RedEnvelopeNum = DataIn.GetInt();

			return true;
		}

		static public GameMsgBase CreateMsg() { return new GameMsg_S2C_UpdateCanGetRedEnevlopeNum(); }
	}
	#endregion
}
