/*
 * Read-only rank entry that pairs a uint index with two IRewardBase rewards, one selected and one
 * for fans.
 */
using System;

namespace PrideLor.Client.Common
{
    public interface IStarShowRankInfo
    {
        uint Index
        {
            get;
        }
        IRewardBase SelectedReward
        {
            get;
        }

        IRewardBase FansReward
        {
            get;
        }
    }
}
