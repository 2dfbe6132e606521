using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 明星好友: the star friend conditions and the effect of each fit degree the server configures,
    /// the invitations a friend can take, and the progress of the friend last looked at.
    /// </summary>
    public class FriendStarData
    {
        private static List<StarFriendCondition> m_ConditionList = new List<StarFriendCondition>();
        private static List<StarFriendDegreeCondition> m_DegreeList = new List<StarFriendDegreeCondition>();
        private static List<StarFriendProgress> m_ProgressList = new List<StarFriendProgress>();
        private static uint m_LwStarTotalNum = 0;
        private static uint m_LanternTotalNum = 0;

        public static void SetConfig(GameMsg_S2C_StarFriendConfig config)
        {
            m_LwStarTotalNum = config.m_LwStarTotalNum;
            m_LanternTotalNum = config.m_LanternTotalNum;
            m_ConditionList = config.m_ConditionData ?? new List<StarFriendCondition>();
            m_DegreeList = config.m_EffectData ?? new List<StarFriendDegreeCondition>();
        }

        public static void SetProgress(List<StarFriendProgress> progress)
        {
            m_ProgressList = progress ?? new List<StarFriendProgress>();
        }

        /// <summary>
        /// The conditions and effect of a fit degree; degrees count from 1. Null past the table.
        /// </summary>
        public static StarFriendDegreeCondition GetStarDegreeCondition(int degree)
        {
            return degree >= 1 && degree <= m_DegreeList.Count ? m_DegreeList[degree - 1] : null;
        }

        public static StarFriendCondition GetStarCondition(int conditionID)
        {
            return m_ConditionList.Find(condition => condition.m_Index == conditionID);
        }

        public static StarFriendProgress GetStarProgress(int conditionID)
        {
            return m_ProgressList.Find(progress => (int)progress.m_Condition == conditionID);
        }

        /// <summary>
        /// The LWStar invitations a friend has left, after the ones already used.
        /// </summary>
        public static uint GetLeftLwStarNum(ushort usedNum)
        {
            return m_LwStarTotalNum > usedNum ? m_LwStarTotalNum - usedNum : 0;
        }

        public static uint GetLeftLanternNum(ushort usedNum)
        {
            return m_LanternTotalNum > usedNum ? m_LanternTotalNum - usedNum : 0;
        }

        public static void SendInviteFriendReq(StarFriendInviteType type, List<uint> roleIDs)
        {
            GameMsg_C2S_InviteStarFriend msg = new GameMsg_C2S_InviteStarFriend();
            msg.m_InviteType = type;
            msg.m_RoleIds = roleIDs ?? new List<uint>();
            NetworkMgr.SendMsg(msg);
        }
    }
}
