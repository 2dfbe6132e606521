/*
 * Reads the server's answer to sending a gift to an idol: an error byte, then the favour as an
 * int, always read in that fixed order.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error, then the favour the idol gained.
    /// </summary>
    public class GameMsg_S2C_SendGiftIdolRes : GameMsgBase
    {
        public byte m_nError;
        public int m_nFavor;

        public GameMsg_S2C_SendGiftIdolRes()
            : base(GameMsgType.MSG_S2C_SendGiftToIdolRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            m_nFavor = DataIn.GetInt();
            return true;
        }
    }
}
