namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host closes the studio.
    /// </summary>
    public class GameMsg_C2S_CloseStudio : GameMsgBase
    {
        public GameMsg_C2S_CloseStudio() : base(GameMsgType.MSG_C2S_CloseStudio) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
