namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Missing from the first commit and written from its senders: asks which studio we own.
    /// </summary>
    public class GameMsg_C2S_GetMyStudioInfo : GameMsgBase
    {
        public GameMsg_C2S_GetMyStudioInfo() : base(GameMsgType.MSG_C2S_GetMyStudioInfo) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
