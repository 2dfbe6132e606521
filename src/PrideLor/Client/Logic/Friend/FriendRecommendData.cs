using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 推荐好友数据: the last list of recommended players, the time left before the next refresh and
    /// the refreshes left.
    /// </summary>
    public class FriendRecommendData
    {
        public static List<PlayerInfo> m_RecommendList = new List<PlayerInfo>();
        public static float m_fRefreshCDTime = 0f;
        public static ushort m_nRefreshChance = 0;

        public static void SetRecommendFriends(GameMsg_S2C_GetRecommendFriendsResult msg)
        {
            m_RecommendList = msg.m_ListPlayerInfos;
            m_fRefreshCDTime = msg.m_nRefreshCDTime;
            m_nRefreshChance = msg.m_nRefreshChance;
        }

        /// <summary>
        /// Counts the refresh cooldown down by the frame time, stopping at 0.
        /// </summary>
        public static void UpdateCDTime(float deltaTime)
        {
            if (m_fRefreshCDTime > 0f)
            {
                m_fRefreshCDTime -= deltaTime;
                if (m_fRefreshCDTime < 0f)
                {
                    m_fRefreshCDTime = 0f;
                }
            }
        }

        public static void ClearFriendRecommendData()
        {
            m_RecommendList = new List<PlayerInfo>();
            m_fRefreshCDTime = 0f;
            m_nRefreshChance = 0;
        }
    }
}
