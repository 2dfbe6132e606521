/*
 * Decodes a server notice whose whole body is one byte of state.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The big mama activity's new state.
    /// </summary>
    public class GameMsg_S2C_NoticeBigMamaState : GameMsgBase
    {
        /// <summary>
        /// The raw byte. Nothing in this class interprets it.
        /// </summary>
        public byte m_nState;

        public GameMsg_S2C_NoticeBigMamaState()
            : base(GameMsgType.MSG_S2C_NoticeBigMamaState)
        {
        }

        /// <summary>
        /// Reads one byte and always returns true.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeBigMamaState();
        }
    }
}
