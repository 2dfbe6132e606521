namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The reply to GameMsg_C2S_DanceGroupActivityStarAddPower: its kind comes back, and whether
    /// the first add of the day gave a reward.
    /// </summary>
    public class GameMg_S2C_DanceGroupActivityAddPowerResult : GameMsgBase
    {
        public ushort m_nErrorCode;
        public ushort m_nType;
        public bool m_bReward;

        public GameMg_S2C_DanceGroupActivityAddPowerResult()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            m_nType = DataIn.GetUShort();
            m_bReward = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMg_S2C_DanceGroupActivityAddPowerResult();
        }
    }
}
