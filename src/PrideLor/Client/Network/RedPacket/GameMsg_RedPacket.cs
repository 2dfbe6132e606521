/*
 * Encodes and decodes the red-packet messages: server config and sync, client send and grab
 * requests, and server lists of commands or grabs. Each decoder reads its fields strictly in the
 * order they were written to one NetReadBuffer. Every decoder here replaces its list and
 * dictionary fields with new instances on each decode, so decoding again does not mix in old
 * entries. RedPacketConfigInfo, RedPacketCommond and RedPacketGrabMsg decode their own blocks from
 * the same buffer.
 */
using PrideLor.Client.Common;
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.RedPacket
{
	public class GameMsg_S2C_RedPacketSyn : GameMsgBase 
	{ 
		public GameMsg_S2C_RedPacketSyn() : base(GameMsgType.MSG_S2C_RedPacketSyn) {} 

		public UInt32 m_PacketId = 0;

		public override bool doDecode(NetReadBuffer DataIn) 
		{
			m_PacketId = DataIn.GetUInt();

			return true;
		}
	}

	public class GameMsg_S2C_RedPacketConfig : GameMsgBase 
	{ 
		public GameMsg_S2C_RedPacketConfig() : base(GameMsgType.MSG_S2C_RedPacketConfig) {} 

		public bool m_IsOpen = false;
		/// <summary>
		/// Null until doDecode runs, then rebuilt from the buffer on every decode, like the other
		/// collections here.
		/// </summary>
		public Dictionary<UInt32, UInt32> m_ListNoticeDict = null;
		public List<string> m_MsgCommond = null;

		public Dictionary<RedPacketType, RedPacketConfigInfo> m_ConfigDict = null;

		public UInt32 m_AggreConsump = 0;

		public Dictionary<RedPacketType, List<UInt32>> m_BlessingProgress = null;

		/// <summary>
		/// Reads, in order: the open flag, UInt16-counted UInt32 key/value pairs, UInt16-counted
		/// strings, five typed config blocks, a UInt32 total, then two UInt16-counted lists of
		/// UInt32 values.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn) 
		{
			m_IsOpen = DataIn.GetBool();

			UInt16 size = DataIn.GetUShort();
			m_ListNoticeDict = new Dictionary<UInt32, UInt32>(size);
			UInt32 key = 0;
			UInt32 value = 0;
			for (int i = 0; i < size; i++)
			{
				key = DataIn.GetUInt();
				value = DataIn.GetUInt();

				// Uses indexer assignment, so a repeated key keeps the last value instead of
				// throwing.
				m_ListNoticeDict[key] = value;
			}

			string command = null;
			size = DataIn.GetUShort();
			m_MsgCommond = new List<string>(size);
			for (int i = 0; i < size; i++)
			{
				command = DataIn.GetPerfixString();
				m_MsgCommond.Add(command);
			}

			// Exactly five config blocks follow with no count, each starting with its type as an
			// int. If two blocks carry the same type, the later one overwrites the earlier,
			// leaving fewer than five entries.
			m_ConfigDict = new Dictionary<RedPacketType, RedPacketConfigInfo>();
			RedPacketType type = RedPacketType.None;
			RedPacketConfigInfo info = null;

			type = (RedPacketType)DataIn.GetInt();
			info = new RedPacketConfigInfo();
			info.doDecode(DataIn);
			m_ConfigDict[type] = info;

			type = (RedPacketType)DataIn.GetInt();
			info = new RedPacketConfigInfo();
			info.doDecode(DataIn);
			m_ConfigDict[type] = info;

			type = (RedPacketType)DataIn.GetInt();
			info = new RedPacketConfigInfo();
			info.doDecode(DataIn);
			m_ConfigDict[type] = info;

			type = (RedPacketType)DataIn.GetInt();
			info = new RedPacketConfigInfo();
			info.doDecode(DataIn);
			m_ConfigDict[type] = info;

			type = (RedPacketType)DataIn.GetInt();
			info = new RedPacketConfigInfo();
			info.doDecode(DataIn);
			m_ConfigDict[type] = info;

			m_AggreConsump = DataIn.GetUInt();

			// The two progress lists are not tagged with a type; the first one always goes to
			// BlessingWord and the second to BlessingLucky, the types the screens look them up by.
			m_BlessingProgress = new Dictionary<RedPacketType, List<UInt32>>();
			size = DataIn.GetUShort();
			List<UInt32> progressList = new List<UInt32>(size);
			for (int i = 0; i < size; i++)
			{
				progressList.Add(DataIn.GetUInt());
			}
			m_BlessingProgress.Add(RedPacketType.BlessingWord, progressList);
			size = DataIn.GetUShort();
			List<UInt32> goldProgressList = new List<UInt32>(size);
			for (int i = 0; i < size; i++) 
			{
				goldProgressList.Add(DataIn.GetUInt());
			
			}
			m_BlessingProgress.Add(RedPacketType.BlessingLucky, goldProgressList);
			return true;
		}
	}

    /// <summary>
	/// 发全服红包
	/// </summary>
	public class GameMsg_C2S_FullServiceRedPacket : GameMsgBase 
	{ 
		public GameMsg_C2S_FullServiceRedPacket() : base(GameMsgType.MSG_C2S_FullServiceRedPacket) {} 

		public RedPacketType m_Type = RedPacketType.None;

		public override bool doEncode(NetWriteBuffer DataOut) 
		{ 
			DataOut.PutInt((byte)m_Type);

			return true;
		}
	}

	public class GameMsg_S2C_FullServiceRedPacket : GameMsgBase 
	{ 
		public GameMsg_S2C_FullServiceRedPacket() : base(GameMsgType.MSG_S2C_FullServiceRedPacket) {} 

		public List<RedPacketCommond> m_Messages = null;

		public override bool doDecode(NetReadBuffer DataIn) 
		{
			// Reads a UInt16 count and that many RedPacketCommond entries into a new list.
			UInt16 size = DataIn.GetUShort();
			m_Messages = new List<RedPacketCommond>();
			RedPacketCommond msg = null;
			for (int i = 0; i < size; i++) 
			{
				msg = new RedPacketCommond();
				msg.doDecode(DataIn);
				m_Messages.Add(msg);
			}
			return true;
		}
	}

	public class GameMsg_C2S_SendRedPacket : GameMsgBase 
	{ 
		public GameMsg_C2S_SendRedPacket() : base(GameMsgType.MSG_C2S_SendRedPacket) {} 

		public RedPacketType m_Type = RedPacketType.None;

		public UInt32 m_Coin = 0;
		public UInt32 m_Num = 0;

		public string m_CommondMsg = null;

		public List<UInt32> m_Friends = null;

		/// <summary>
		/// Writes the type as one byte, the coin and number as UInt32 values, the command string,
		/// then the friends as a UInt16 count plus UInt32 ids. A null m_Friends is written as count
		/// 0, so both branches write a count field.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut) 
		{ 
			DataOut.PutByte((byte)m_Type);
			DataOut.PutUInt(m_Coin);
			DataOut.PutUInt(m_Num);
			DataOut.PutString(m_CommondMsg);

			if (m_Friends != null)
			{
				DataOut.PutUShort((UInt16)m_Friends.Count);
				for(int i = 0; i < m_Friends.Count; i++) 
				{
					DataOut.PutUInt(m_Friends[i]);
				}
			}
			else
			{
				DataOut.PutUShort(0);
			}


			return true;
		}
	}

	public class GameMsg_S2C_SendRedPacket : GameMsgBase 
	{ 
		public GameMsg_S2C_SendRedPacket() : base(GameMsgType.MSG_S2C_SendRedPacket) {} 

		public RedPacketError m_Error = RedPacketError.RedPacket_Success;
		public RedPacketType m_Type = RedPacketType.None;
		public UInt32 m_Progress = 0;

		/// <summary>
		/// Error and type arrive as ints and are cast straight to their enums; progress is a
		/// UInt32.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn) 
		{ 
			m_Error = (RedPacketError)DataIn.GetInt();
			m_Type = (RedPacketType)DataIn.GetInt();
			m_Progress = DataIn.GetUInt();
			return true;
		}
	}



	/// <summary>
	/// Decoder for messages that carry a grab list. The constructor takes the message type, so this
	/// class can be created for different message types.
	/// </summary>
	public class GameMsg_S2C_RedPacket : GameMsgBase 
	{ 
		public GameMsg_S2C_RedPacket(GameMsgType MsgType) : base(MsgType) {} 

		public List<RedPacketGrabMsg> m_GrabList = null;

		public override bool doDecode(NetReadBuffer DataIn) 
		{
			// Sizes the list to the UInt16 count up front, then decodes that many RedPacketGrabMsg
			// entries.
			UInt16 size = DataIn.GetUShort();
			m_GrabList = new List<RedPacketGrabMsg>(size);
			RedPacketGrabMsg msg = null;
			for (int i = 0; i < size; i++) 
			{
				msg = new RedPacketGrabMsg();
				msg.doDecode(DataIn);
				m_GrabList.Add(msg);
			}
			return true;
		}
	}

	public class GameMsg_C2S_GrabRedPacket : GameMsgBase 
	{ 
		public GameMsg_C2S_GrabRedPacket() : base(GameMsgType.MSG_C2S_GrabRedPacket) {} 

		public UInt32 m_RedPacketId = 0;

		/// <summary>
		/// The payload is the single UInt32 packet id.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut) 
		{
			DataOut.PutUInt(m_RedPacketId);

			return true;
		}
	}
}
