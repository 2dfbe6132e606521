namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Asks for the players in the lobby who may be invited to the room; it carries its message
    /// type only. The answer is GameMsg_S2C_GetInviteeListSuc.
    /// </summary>
    public class GameMsg_C2S_GetInviteeList : GameMsgBase
    {
        public GameMsg_C2S_GetInviteeList()
            : base(GameMsgType.MSG_C2S_GetInviteeList)
        {
        }
    }
}
