/*
 * Decodes, in order and all unconditionally: a byte error type, a bool guide flag, a uint
 * contribution and a RewardItemAndMoney.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error type, whether it is the guide's reward, the contribution and the reward.
    /// </summary>
    public class GameMsg_S2C_RequestGetBigMamaRewardRes : GameMsgBase
    {
        public byte m_nErrorType;
        public bool m_bIsGuideReward;
        public uint m_nContribution;
        public RewardItemAndMoney m_RewardInfo = new RewardItemAndMoney();

        public GameMsg_S2C_RequestGetBigMamaRewardRes()
            : base(GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes)
        {
        }

        /// <summary>
        /// Nothing is skipped on a nonzero error type, so a failure reply must still carry the
        /// flag, the contribution and a reward block.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_bIsGuideReward = DataIn.GetBool();
            m_nContribution = DataIn.GetUInt();
            // Filled in place by the reward type's own doDecode. The method returns true
            // regardless.
            m_RewardInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestGetBigMamaRewardRes();
        }
    }
}
