/*
 * Asks the server for the player's cooldowns and decodes either the full list or a single-entry
 * update. Both replies decode through CoolDownInfo, which reads a ushort type followed by an int
 * duration.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Item
{
	// 获取自己冷却时间
	public class GameMsg_C2S_GetCoolDown : GameMsgBase
	{
		public GameMsg_C2S_GetCoolDown() : base(GameMsgType.MSG_C2S_GetCoolDown)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	// 获取冷却时间返回
	public class GameMsg_S2C_GetCoolDown : GameMsgBase
	{
		public List<CoolDownInfo> m_ListCoolDownData = new List<CoolDownInfo>();

		public GameMsg_S2C_GetCoolDown() : base(GameMsgType.MSG_S2C_GetCoolDown)
		{
		}

		/// <summary>
		/// Reads a ushort count, then that many CoolDownInfo entries appended in arrival order. A
		/// count of zero leaves the list empty.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			ushort Count = DataIn.GetUShort();
			for (int i = 0; i < Count; i++) 
			{
				CoolDownInfo data = new CoolDownInfo();
				data.doDecode (DataIn);
				m_ListCoolDownData.Add (data);
			}

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetCoolDown();
		}
	}

    // 刷新冷却时间
	public class GameMsg_S2C_UpdateCoolDown : GameMsgBase
	{
		/// <summary>
		/// Created with the message, so doDecode overwrites its fields in place rather than
		/// allocating a new entry.
		/// </summary>
		public CoolDownInfo m_ItemCoolDown = new CoolDownInfo();

		public GameMsg_S2C_UpdateCoolDown() : base(GameMsgType.MSG_S2C_UpdateCoolDown)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ItemCoolDown.doDecode(DataIn);
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UpdateCoolDown();
		}
	}

	// 冷却时间信息
	public class CoolDownInfo
	{
		public ushort m_nType;
		public int m_nDuration;

		public CoolDownInfo()
		{
		}

		public void doDecode(NetReadBuffer DataIn)
		{
			m_nType = DataIn.GetUShort();
			m_nDuration = DataIn.GetInt();
		}

		/// <summary>
		/// Copies both fields into a new instance, so the copy can be changed without affecting
		/// this one.
		/// </summary>
		public CoolDownInfo Clone()
		{
			CoolDownInfo info = new CoolDownInfo();
			info.m_nType = m_nType;
			info.m_nDuration = m_nDuration;
			return info;
		}
	}
}
