namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Asks for the bind activation info; it has no body.
    /// </summary>
    public class GameMsg_C2S_GetBindActivationInfo : GameMsgBase
    {
        public GameMsg_C2S_GetBindActivationInfo()
            : base(GameMsgType.MSG_C2S_GetBindActivationInfo)
        {
        }
    }
}
