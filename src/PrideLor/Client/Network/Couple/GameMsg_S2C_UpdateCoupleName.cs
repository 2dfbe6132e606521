/*
 * Decodes a server push carrying the couple's new name as one prefixed string, which replaces the
 * empty default.
 */
namespace PrideLor.Client.Network.Couple
{
    public class GameMsg_S2C_UpdateCoupleName : GameMsgBase
    {
        public string m_NewName = string.Empty;
        public GameMsg_S2C_UpdateCoupleName() : base(GameMsgType.MSG_S2C_UpdateCoupleName)
		{
		}
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewName = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleName();
        }
    }
}
