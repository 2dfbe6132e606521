namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A bound invitation code; it carries its message type only.
    /// </summary>
    public class GameMsg_S2C_BindInvitationCodeSuc : GameMsgBase
    {
        public GameMsg_S2C_BindInvitationCodeSuc()
            : base(GameMsgType.MSG_S2C_BindInvitationCodeSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BindInvitationCodeSuc();
        }
    }
}
