namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Whether the last ranking's reward waits to be taken: a bool.
    /// </summary>
    public class GameMsg_S2C_FairyCheckReward : GameMsgBase
    {
        public bool m_bHasReward;

        public GameMsg_S2C_FairyCheckReward()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bHasReward = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyCheckReward();
        }
    }
}
