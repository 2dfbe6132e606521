namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Turns the ten times challenge on or off.
    /// </summary>
    public class GameMsg_C2S_ChangeLanternTenTimesState : GameMsgBase
    {
        public bool m_bOpenTenTime;

        public GameMsg_C2S_ChangeLanternTenTimesState()
            : base(GameMsgType.MSG_C2S_ChangeLanternTenTimesState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bOpenTenTime);
            return true;
        }
    }
}
