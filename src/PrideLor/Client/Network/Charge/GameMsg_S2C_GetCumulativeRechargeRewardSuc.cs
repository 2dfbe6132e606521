namespace PrideLor.Client.Network.Charge
{
    /// <summary>
    /// The tier taken: its index, as the request's m_nLevel (as the
    /// spend-for-medal reward's answer carries its level).
    /// </summary>
    public class GameMsg_S2C_GetCumulativeRechargeRewardSuc : GameMsgBase
    {
        public byte m_nLevel;

        public GameMsg_S2C_GetCumulativeRechargeRewardSuc()
            : base(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeRechargeRewardSuc();
        }
    }
}
