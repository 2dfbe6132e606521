namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Creates a studio of the given theme.
    /// </summary>
    public class GameMsg_C2S_CreateStudio : GameMsgBase
    {
        public byte m_nStudioType;

        public GameMsg_C2S_CreateStudio() : base(GameMsgType.MSG_C2S_CreateStudio) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nStudioType);
            return true;
        }
    }
}
