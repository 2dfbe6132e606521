/*
 * Builds the client request for lantern base info; its whole payload is the single byte
 * m_nPhoneOS.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks for the player's lantern base info.
    /// </summary>
    public class GameMsg_C2S_RequestLanternBaseInfo : GameMsgBase
    {
        public byte m_nPhoneOS;

        public GameMsg_C2S_RequestLanternBaseInfo()
            : base(GameMsgType.MSG_C2S_RequestLanternBaseInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes only m_nPhoneOS; the message type is the one passed to the base constructor.
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}
