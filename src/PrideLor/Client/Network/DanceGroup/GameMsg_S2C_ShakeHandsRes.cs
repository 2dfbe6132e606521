/*
 * Reads the server's handshake reply, whose only payload is one error byte; unlike most
 * neighbouring replies it has no static CreateMsg factory.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error of the handshake.
    /// </summary>
    public class GameMsg_S2C_ShakeHandsRes : GameMsgBase
    {
        public byte m_nError;

        public GameMsg_S2C_ShakeHandsRes()
            : base(GameMsgType.MSG_S2C_ShakeHandsRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            return true;
        }
    }
}
