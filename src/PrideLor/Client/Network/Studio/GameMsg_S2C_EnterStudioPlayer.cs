/*
 * Decodes an entering player by passing the buffer to StudioPlayerMsgInfo.doDecode. The info
 * object is created with the message, so it is never null before decoding.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Another player entered the studio.
    /// </summary>
    public class GameMsg_S2C_EnterStudioPlayer : GameMsgBase
    {
        public StudioPlayerMsgInfo m_PlayerInfo = new StudioPlayerMsgInfo();

        public GameMsg_S2C_EnterStudioPlayer() : base(GameMsgType.MSG_S2C_EnterStudioPlayer) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterStudioPlayer();
        }
    }
}
