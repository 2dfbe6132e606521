namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and
    /// LanternRoom_WndControl and LanternStageInfoCtrl, which read it.
    /// </summary>
    public class GameMsg_S2C_ChangeLanternStageInfoFail : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_ChangeLanternStageInfoFail()
            : base(GameMsgType.MSG_S2C_ChangeLanternStageInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLanternStageInfoFail();
        }
    }
}
