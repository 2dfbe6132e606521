using System.Collections.Generic;
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// The catwalk's group ranking as the rank-list reply gives it, each rank with its group (null
    /// for a rank no group holds), the player's group's rank and the number of groups.
    /// </summary>
    public static class CatWalkRankData
    {
        public static uint SelfGroupRank;
        public static uint MaxRankCount;

        private static Dictionary<uint, CatWalkRankGroupInfo> s_RankInfos = new Dictionary<uint, CatWalkRankGroupInfo>();

        public static void AttachRankInfo(uint rank, CatWalkRankGroupInfo info)
        {
            s_RankInfos[rank] = info;
        }

        public static void ReleaseRankData()
        {
            s_RankInfos.Clear();
            SelfGroupRank = 0;
            MaxRankCount = 0;
        }
    }
}
