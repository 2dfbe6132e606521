/*
 * Decodes an invitation to a room. doDecode reads, in fixed order: inviter ID, room type, room ID,
 * song mode, inviter name, VIP flag, VIP level and difficulty. The IDs are uints, the VIP level a
 * ushort, the name a prefixed string, and the other fields single bytes or a bool.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// An invitation to a room, with the inviter's VIP state.
    /// </summary>
    public class GameMsg_S2C_InviteeNotice : GameMsgBase
    {
        public uint m_nInviterId;
        public byte m_nRoomType;
        public uint m_nRoomID;
        public byte m_nSongMode;
        public string m_strInviterName;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        public byte m_chDifficulty;

        public GameMsg_S2C_InviteeNotice()
            : base(GameMsgType.MSG_S2C_InviteeNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The order must match the server's layout exactly. A wrong read width here, such as a
            // byte for the uint room ID, would shift every later field.
            m_nInviterId = DataIn.GetUInt();
            m_nRoomType = DataIn.GetByte();
            m_nRoomID = DataIn.GetUInt();
            m_nSongMode = DataIn.GetByte();
            m_strInviterName = DataIn.GetPerfixString();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_chDifficulty = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeNotice();
        }
    }
}
