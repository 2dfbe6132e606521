namespace PrideLor.Client.Network
{
    /// <summary>
    /// Asks for the player's wish list; it carries its message type only. The answer is
    /// GameMsg_S2C_GetDesireListSuc.
    /// </summary>
    public class GameMsg_C2S_GetDesireList : GameMsgBase
    {
        public GameMsg_C2S_GetDesireList()
            : base(GameMsgType.MSG_C2S_GetDesireList)
        {
        }
    }
}
