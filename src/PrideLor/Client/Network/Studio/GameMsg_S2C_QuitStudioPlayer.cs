/*
 * Decodes the leaving player's 4-byte unsigned role ID, the only field this class reads. CreateMsg
 * returns a new instance per message.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Another player left the studio.
    /// </summary>
    public class GameMsg_S2C_QuitStudioPlayer : GameMsgBase
    {
        public uint m_QuitPlayerId;

        public GameMsg_S2C_QuitStudioPlayer() : base(GameMsgType.MSG_S2C_QuitStudioPlayer) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_QuitPlayerId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitStudioPlayer();
        }
    }
}
