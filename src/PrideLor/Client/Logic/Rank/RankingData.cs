using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Ranking;

namespace PrideLor.Client.Logic.Rank
{
    /// <summary>
    /// 排行榜数据: the reward table shown page by page in the ranking rules, and the actions the
    /// ranking models play, by ranking type.
    /// </summary>
    public class RankingData
    {
        private static List<CRankingRewardsInfo> m_RewardsInfoList = new List<CRankingRewardsInfo>();
        private static List<RankActionConfig> m_RankActionList = new List<RankActionConfig>();
        private static List<RoleActionConfig> m_RoleActionList = new List<RoleActionConfig>();
        private static Random m_Random = new Random();
        private static List<RankModelTypeInfo> m_ModelInfoList = new List<RankModelTypeInfo>();

        public static int TotalCount
        {
            get { return m_RewardsInfoList.Count; }
        }

        public static void SerializeRewardInfo(GameMsg_S2C_GetRankingRewardInfoSuc msg)
        {
            m_RewardsInfoList = msg.m_RewardsInfoList;
        }

        public static void SerializeActionConfig(GameMSG_S2C_RankRoleActionConfig msg)
        {
            m_RankActionList = msg.m_rankActionList ?? new List<RankActionConfig>();
            m_RoleActionList = msg.m_roleActionList ?? new List<RoleActionConfig>();
        }

        /// <summary>
        /// The rewards of page pageIndex, pageSize to a page; the last page may be shorter.
        /// </summary>
        public static List<CRankingRewardsInfo> GetCurrentPageData(int pageIndex, int pageSize)
        {
            int start = pageIndex * pageSize;
            if (start < 0 || start >= m_RewardsInfoList.Count)
            {
                return new List<CRankingRewardsInfo>();
            }
            return m_RewardsInfoList.GetRange(start, Math.Min(pageSize, m_RewardsInfoList.Count - start));
        }

        /// <summary>
        /// One of the actions configured for the ranking type, picked at random, as its boy and girl
        /// animation names; empty names when the type has none.
        /// </summary>
        public static void GetRandomActionByRankType(RankingType rankType, out string boyAction, out string girlAction)
        {
            boyAction = string.Empty;
            girlAction = string.Empty;
            RankActionConfig rankAction = m_RankActionList.Find(a => a.m_rankType == (byte)rankType);
            if (rankAction == null || rankAction.m_actionIDs == null || rankAction.m_actionIDs.Count == 0)
            {
                return;
            }
            ushort actionID = rankAction.m_actionIDs[m_Random.Next(rankAction.m_actionIDs.Count)];
            RoleActionConfig roleAction = m_RoleActionList.Find(a => a.m_actionID == actionID);
            if (roleAction != null)
            {
                boyAction = roleAction.m_boyActionName;
                girlAction = roleAction.m_girlActionName;
            }
        }

        public static void ClearDatas()
        {
            m_RewardsInfoList = new List<CRankingRewardsInfo>();
        }

        /// <summary>
        /// The first of each ranking, its type and row taken at the same position of the two lists.
        /// </summary>
        public static void SerializeTopOneInfo(GameMSG_S2C_GetTopOneInfoResult msg)
        {
            m_ModelInfoList = new List<RankModelTypeInfo>();
            int count = Math.Min(msg.m_rankTypes.Count, msg.m_RankingDataInfos.Count);
            for (int i = 0; i < count; i++)
            {
                RankModelTypeInfo info = new RankModelTypeInfo();
                info.m_rankType = (RankingType)msg.m_rankTypes[i];
                info.m_rankInfo = msg.m_RankingDataInfos[i];
                m_ModelInfoList.Add(info);
            }
        }

        public static List<RankModelTypeInfo> GetModelInfoList()
        {
            return m_ModelInfoList;
        }
    }
}
