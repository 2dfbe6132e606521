/*
 * Decodes one state byte and always returns true. Its message type is
 * MSG_S2C_ChangeStudioStateSuc, whose name differs from this class's own name.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host's studio state change was accepted.
    /// </summary>
    public class GameMsg_S2C_StudioChangeStateSuc : GameMsgBase
    {
        public byte m_StudioState;

        public GameMsg_S2C_StudioChangeStateSuc() : base(GameMsgType.MSG_S2C_ChangeStudioStateSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StudioState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioChangeStateSuc();
        }
    }
}
