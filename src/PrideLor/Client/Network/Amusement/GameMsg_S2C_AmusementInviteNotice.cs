namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// An invitation into an amusement room or onto a device: the fields the invite handler reads,
    /// in the order it reads them.
    /// </summary>
    public class GameMsg_S2C_AmusementInviteNotice : GameMsgBase
    {
        public uint m_nRoomID;
        public string m_strRoomName = string.Empty;
        public uint m_nInviterId;
        public string m_strInviterName = string.Empty;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;

        public GameMsg_S2C_AmusementInviteNotice()
            : base(GameMsgType.MSG_S2C_AmuseInviteeNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_nInviterId = DataIn.GetUInt();
            m_strInviterName = DataIn.GetPerfixString();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AmusementInviteNotice();
        }
    }
}
