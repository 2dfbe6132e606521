namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why the lantern room's stage could not be changed, as an error type.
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
