/*
 * Plain holder pairing a reward with its reward type, which starts as Base; it has no decode
 * logic.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
    public class StarShowReward
    {
        public RewardItemOrMoney m_Item;
        public StarShowRewardType m_Type = StarShowRewardType.Base;

        public StarShowReward()
        {
        }
    }
}
