/*
 * Encodes a reply to an invitation as a bool followed by the 4-byte room ID. Reversing that order
 * would make the receiver misread both fields.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Our answer to a studio invitation.
    /// </summary>
    public class GameMsg_C2S_InviteeStudioResponse : GameMsgBase
    {
        public bool m_bAccept;
        public uint m_nRoomID;

        public GameMsg_C2S_InviteeStudioResponse() : base(GameMsgType.MSG_C2S_InviteeStudioResponse) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAccept);
            DataOut.PutUInt(m_nRoomID);
            return true;
        }
    }
}
