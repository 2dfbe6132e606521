namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Asks for the online state of the black list; the body is empty.
    /// </summary>
    public class GameMsg_C2S_GetBlackListOnlineInfo : GameMsgBase
    {
        public GameMsg_C2S_GetBlackListOnlineInfo()
            : base(GameMsgType.MSG_C2S_GetBlackListOnlineInfo)
        {
        }
    }
}
