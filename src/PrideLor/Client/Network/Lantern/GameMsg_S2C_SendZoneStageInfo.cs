namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The stage the main player is on, as completed so far.
    /// </summary>
    public class GameMsg_S2C_SendZoneStageInfo : GameMsgBase
    {
        public LanternZoneStageCompleteInfo m_StageInfo = new LanternZoneStageCompleteInfo();

        public GameMsg_S2C_SendZoneStageInfo()
            : base(GameMsgType.MSG_S2C_SendZoneStageInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StageInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendZoneStageInfo();
        }
    }
}
