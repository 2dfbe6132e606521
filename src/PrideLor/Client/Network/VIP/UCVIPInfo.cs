using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// One UC VIP level's cached reward state, and its reward details once they have been asked
    /// for.
    /// </summary>
    public class UCVIPInfo
    {
        public int mLevel;
        public int mLowLevel;
        public UCVIPRewardStatus mStatus;
        public List<RewardItemElem> mRewardItems;
    }
}
