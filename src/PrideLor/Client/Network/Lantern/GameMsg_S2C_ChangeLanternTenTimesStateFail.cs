namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Why the lantern room's ten-times state could not be changed, a byte that names its tip.
    /// </summary>
    public class GameMsg_S2C_ChangeLanternTenTimesStateFail : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_ChangeLanternTenTimesStateFail()
            : base(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLanternTenTimesStateFail();
        }
    }
}
