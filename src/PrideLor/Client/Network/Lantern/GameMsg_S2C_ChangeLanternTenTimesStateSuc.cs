namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room's ten-times state, changed: whether it is now on.
    /// </summary>
    public class GameMsg_S2C_ChangeLanternTenTimesStateSuc : GameMsgBase
    {
        public bool m_bOpenTenTime;

        public GameMsg_S2C_ChangeLanternTenTimesStateSuc()
            : base(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bOpenTenTime = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLanternTenTimesStateSuc();
        }
    }
}
