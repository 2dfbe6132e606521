namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Asks which studio we own.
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
