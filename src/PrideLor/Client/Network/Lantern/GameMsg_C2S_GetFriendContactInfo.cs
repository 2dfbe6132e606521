namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks for the friends' contact info; it has no body.
    /// </summary>
    public class GameMsg_C2S_GetFriendContactInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFriendContactInfo()
            : base(GameMsgType.MSG_C2S_GetFriendContactInfo)
        {
        }
    }
}
