/*
 * Decodes an invitation as a 4-byte room ID, a 4-byte inviter ID and a length-prefixed name, in
 * that order. The name starts as an empty string, so it is non-null even before decoding.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// An invitation into another player's studio.
    /// </summary>
    public class GameMsg_S2C_InviteeStudioNotice : GameMsgBase
    {
        public uint m_nRoomID;
        public uint m_nInviterId;
        public string m_strInviterName = string.Empty;

        public GameMsg_S2C_InviteeStudioNotice() : base(GameMsgType.MSG_S2C_InviteeStudioNotice) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_nInviterId = DataIn.GetUInt();
            m_strInviterName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeStudioNotice();
        }
    }
}
