namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Enters the studio we own, of the given theme.
    /// </summary>
    public class GameMsg_C2S_TryEnterMyStudio : GameMsgBase
    {
        public byte m_StudioType;

        public GameMsg_C2S_TryEnterMyStudio() : base(GameMsgType.MSG_C2S_TryEnterMyStudio) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StudioType);
            return true;
        }
    }
}
