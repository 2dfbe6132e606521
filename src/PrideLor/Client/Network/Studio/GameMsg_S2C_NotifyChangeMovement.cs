/*
 * Decodes one byte into m_bMovementID, which is all this class reads. CreateMsg returns a new
 * instance for each message, so nothing carries over between notifications.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Another player changed the studio's group action.
    /// </summary>
    public class GameMsg_S2C_NotifyChangeMovement : GameMsgBase
    {
        public byte m_bMovementID;

        public GameMsg_S2C_NotifyChangeMovement() : base(GameMsgType.MSG_S2C_NotifyChangeMovement) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bMovementID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeMovement();
        }
    }
}
