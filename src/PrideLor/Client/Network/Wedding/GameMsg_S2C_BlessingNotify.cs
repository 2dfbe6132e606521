/*
 * Decodes a blessing notice that carries two names, read in order with GetPerfixString, followed
 * by the 32-bit m_line value; CreateMsg supplies the instance to fill.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_BlessingNotify : GameMsgBase
    {
        public string m_FirstPeople = string.Empty;
        public string m_SecondPeople = string.Empty;
        public int m_line;

        public GameMsg_S2C_BlessingNotify()
            : base(GameMsgType.MSG_S2C_BlessingNotify)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FirstPeople = DataIn.GetPerfixString();
            m_SecondPeople = DataIn.GetPerfixString();
            m_line = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlessingNotify();
        }
    }
}
