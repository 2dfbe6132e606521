/*
 * Decodes a single byte into m_bMovementID, which is all this class reads. CreateMsg returns a new
 * instance for every message received.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Our group action change was accepted.
    /// </summary>
    public class GameMsg_S2C_ChangeMovementSuc : GameMsgBase
    {
        public byte m_bMovementID;

        public GameMsg_S2C_ChangeMovementSuc() : base(GameMsgType.MSG_S2C_ChangeMovementSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bMovementID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeMovementSuc();
        }
    }
}
