namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why a lantern zone's info was refused: the tips key of its text.
    /// </summary>
    public class GameMsg_S2C_SendInstanceZoneInfoFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_SendInstanceZoneInfoFail()
            : base(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendInstanceZoneInfoFail();
        }
    }
}
