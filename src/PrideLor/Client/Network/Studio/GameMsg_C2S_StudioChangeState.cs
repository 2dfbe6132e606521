/*
 * Encodes the requested studio state as a single byte, the whole body of the message.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host sets the studio state.
    /// </summary>
    public class GameMsg_C2S_StudioChangeState : GameMsgBase
    {
        public byte m_StudioState;

        public GameMsg_C2S_StudioChangeState() : base(GameMsgType.MSG_C2S_StudioChangeState) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StudioState);
            return true;
        }
    }
}
