/*
 * Decodes the fan reward claim reply. The payload is two unsigned 16-bit counters, then a
 * count-prefixed list of RewardItem entries, each read by RewardItem.doDecode.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 领取粉丝奖励次数返回 MSG_S2C_StarShow_GetFanRewardsRes
    /// </summary>
    public class GameMsg_S2C_StarShow_GetFansRewards : GameMsgBase
    {
        public ushort m_nRewardCount;
        public ushort m_nTotalCount;
        /// <summary>
        /// 如果第一次领取，那么返回的为null
        /// </summary>
        public IList<RewardItem> m_Rewards;

        public GameMsg_S2C_StarShow_GetFansRewards()
            : base(GameMsgType.MSG_S2C_StarShow_GetFanRewardsRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // m_nRewardCount comes before m_nTotalCount on the wire.
            m_nRewardCount = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            // The list is created only when count is above 0, so a count of 0 leaves m_Rewards
            // null. Callers must check for null, not just for emptiness.
            if (count > 0)
            {
                RewardItem temp = null;
                m_Rewards = new List<RewardItem>();
                for (int i = 0; i < count; ++i)
                {
                    temp = new RewardItem();
                    temp.doDecode(DataIn);
                    m_Rewards.Add(temp);
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetFansRewards();
        }
    }
}
