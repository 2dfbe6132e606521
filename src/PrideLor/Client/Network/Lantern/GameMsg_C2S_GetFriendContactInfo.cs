namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its senders (LanternControl,
    /// LanternVitControl): asks for the friends' contact info; it has no body.
    /// </summary>
    public class GameMsg_C2S_GetFriendContactInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFriendContactInfo()
            : base(GameMsgType.MSG_C2S_GetFriendContactInfo)
        {
        }
    }
}
