namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks to be matched into a lantern room of a zone.
    /// </summary>
    public class GameMsg_C2S_ApplyLanternMatch : GameMsgBase
    {
        public byte m_nZoneID;
        public byte m_nPhoneOS;

        public GameMsg_C2S_ApplyLanternMatch()
            : base(GameMsgType.MSG_C2S_ApplyLanternMatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nZoneID);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}
