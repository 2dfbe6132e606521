/*
 * Holds one message-center entry decoded from the network buffer in a fixed order: uint ID, uint
 * update time, byte group, icon string, byte type, then title, content and link strings.
 */
using PrideLor.Client.Network.MsgBox;


namespace PrideLor.Client.Network.MsgBox
{
	#region pb构造类
	public class InfoCenterTranFull
	{
		public uint m_id;
		public uint m_updateTime;
		public byte m_group;
		public string m_icon = string.Empty;
		public byte m_type;
		public string m_strTitle = string.Empty;
		public string m_strContext = string.Empty;
		public string m_strHref = string.Empty;

		public InfoCenterTranFull()
		{
		}

		/// <summary>
		/// Always returns true. The string fields stay empty until decoded.
		/// </summary>
		public bool doDecode(NetReadBuffer DataIn)
		{
			m_id = DataIn.GetUInt();
			m_updateTime = DataIn.GetUInt();
			m_group = DataIn.GetByte();
			m_icon = DataIn.GetPerfixString();
			m_type = DataIn.GetByte();
			m_strTitle = DataIn.GetPerfixString();
			m_strContext = DataIn.GetPerfixString();
			m_strHref = DataIn.GetPerfixString();
			return true;
		}
	}
	#endregion
}
