/*
 * Encodes the requested backdrop as a single byte. That byte is the entire body this message
 * writes.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host asks for another backdrop.
    /// </summary>
    public class GameMsg_C2S_ChangeCurtain : GameMsgBase
    {
        public byte m_CurtainIndex;

        public GameMsg_C2S_ChangeCurtain() : base(GameMsgType.MSG_C2S_ChangeCurtain) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_CurtainIndex);
            return true;
        }
    }
}
