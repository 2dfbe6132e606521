/*
 * Decodes one byte into m_CurtainIndex, the whole payload this class reads. CreateMsg creates a
 * new instance per message, so values from earlier messages are not carried over.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Our backdrop change was accepted.
    /// </summary>
    public class GameMsg_S2C_ChangeCurtainSuc : GameMsgBase
    {
        public byte m_CurtainIndex;

        public GameMsg_S2C_ChangeCurtainSuc() : base(GameMsgType.MSG_S2C_ChangeCurtainSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurtainIndex = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeCurtainSuc();
        }
    }
}
