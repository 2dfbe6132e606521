/*
 * Decodes the new studio state as a single byte and always returns true. CreateMsg hands out a new
 * instance per message.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// The host changed the studio state.
    /// </summary>
    public class GameMsg_S2C_NotifyChangeStudioState : GameMsgBase
    {
        public byte m_StudioState;

        public GameMsg_S2C_NotifyChangeStudioState() : base(GameMsgType.MSG_S2C_NotifyChangeStudioState) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StudioState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeStudioState();
        }
    }
}
