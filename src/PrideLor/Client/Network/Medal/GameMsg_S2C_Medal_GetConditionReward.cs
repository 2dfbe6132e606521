namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The answer to taking a medal whose condition is met: a byte result (eMedalGetConditionReward,
    /// 1 success).
    /// </summary>
    public class GameMsg_S2C_Medal_GetConditionReward : GameMsgBase
    {
        public byte m_nErrorCode;

        public GameMsg_S2C_Medal_GetConditionReward()
            : base(GameMsgType.MSG_S2C_GET_MEDAL)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_GetConditionReward();
        }
    }
}
