/*
 * Decodes the sender's accepted state as one byte, which is the whole payload. A new instance
 * comes from CreateMsg for each message.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Our own ready state change was accepted.
    /// </summary>
    public class GameMsg_S2C_StudioChangePlayerStateSuc : GameMsgBase
    {
        public byte m_State;

        public GameMsg_S2C_StudioChangePlayerStateSuc() : base(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_State = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioChangePlayerStateSuc();
        }
    }
}
