/*
 * Decodes one error byte into m_ErrorType, the entire payload this class reads. CreateMsg returns
 * a new instance so that each failure is decoded on its own.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// A kick failed; the code is a KickStudioPlayerError.
    /// </summary>
    public class GameMsg_S2C_StudioKickOutPlayerFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_StudioKickOutPlayerFail() : base(GameMsgType.MSG_S2C_StudioKickOutPlayerFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioKickOutPlayerFail();
        }
    }
}
