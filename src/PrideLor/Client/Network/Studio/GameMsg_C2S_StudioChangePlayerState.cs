/*
 * Encodes the sender's ready state as one byte, with no other fields written.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// A guest sets their ready state.
    /// </summary>
    public class GameMsg_C2S_StudioChangePlayerState : GameMsgBase
    {
        public byte m_State;

        public GameMsg_C2S_StudioChangePlayerState() : base(GameMsgType.MSG_C2S_StudioChangePlayerState) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_State);
            return true;
        }
    }
}
