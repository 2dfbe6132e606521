namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Our answer to a studio invitation failed; the code is a StudioInviteeResponseError.
    /// </summary>
    public class GameMsg_S2C_InviteeStudioResponseFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_InviteeStudioResponseFail() : base(GameMsgType.MSG_S2C_InviteeStudioResponseFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeStudioResponseFail();
        }
    }
}
