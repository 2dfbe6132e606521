namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why a zone's stage info was refused: the tips key of its text.
    /// </summary>
    public class GameMsg_S2C_SendZoneStageInfoFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_SendZoneStageInfoFail()
            : base(GameMsgType.MSG_S2C_SendZoneStageInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendZoneStageInfoFail();
        }
    }
}
