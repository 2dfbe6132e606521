using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 好友关系圈: the relations and the forms of address (calls) the server configures, the size of
    /// each circle, the player's call count, and the friends picked for a batch regrouping.
    /// </summary>
    public class FriendCircleData
    {
        private static List<FriendRelation> m_RelationList = new List<FriendRelation>();
        private static List<FriendCallInfo> m_CallList = new List<FriendCallInfo>();
        private static List<FriendCircleInfo> m_CircleList = new List<FriendCircleInfo>();
        private static List<uint> m_ChangeFriendID = new List<uint>();

        /// <summary>
        /// 呼朋友求现次数, as the server last told it.
        /// </summary>
        public static uint DoCallNum = 0;

        public static List<FriendCircleInfo> CitcleList
        {
            get { return m_CircleList; }
        }

        /// <summary>
        /// The friends picked for regrouping, in the order they were picked.
        /// </summary>
        public static List<uint> ChangeFriendID
        {
            get { return m_ChangeFriendID; }
        }

        /// <summary>
        /// The relation ids, in the server's order.
        /// </summary>
        public static List<ushort> AllRelation
        {
            get { return m_RelationList.ConvertAll(relation => relation.m_nRelationID); }
        }

        public static void SetConfig(List<FriendRelation> relations, List<FriendCallInfo> calls)
        {
            m_RelationList = relations ?? new List<FriendRelation>();
            m_CallList = calls ?? new List<FriendCallInfo>();
        }

        public static void SetCircleInfo(List<FriendCircleInfo> circles)
        {
            m_CircleList = circles ?? new List<FriendCircleInfo>();
        }

        public static string GetRelationName(ushort relationID)
        {
            FriendRelation relation = m_RelationList.Find(r => r.m_nRelationID == relationID);
            return relation != null ? relation.m_strRelationName : string.Empty;
        }

        /// <summary>
        /// The calls of one relation; the relation's own list, or an empty one for an unknown relation.
        /// </summary>
        public static List<ushort> GetCallsBayRelation(ushort relationID)
        {
            FriendRelation relation = m_RelationList.Find(r => r.m_nRelationID == relationID);
            return relation != null && relation.m_FriendCallList != null ? relation.m_FriendCallList : new List<ushort>();
        }

        /// <summary>
        /// The relation a call belongs to; 0 when no relation has it.
        /// </summary>
        public static ushort GetRelationByCall(ushort callID)
        {
            FriendRelation relation = m_RelationList.Find(r => r.m_FriendCallList != null && r.m_FriendCallList.Contains(callID));
            return relation != null ? relation.m_nRelationID : (ushort)0;
        }

        public static string GetCallName(ushort callID)
        {
            FriendCallInfo call = m_CallList.Find(c => c.m_FriendCallID == callID);
            return call != null ? call.m_strCallName : string.Empty;
        }

        public static Sex_Type GetSexByCall(ushort callID)
        {
            FriendCallInfo call = m_CallList.Find(c => c.m_FriendCallID == callID);
            return call != null ? (Sex_Type)call.m_bSex : Sex_Type.None;
        }

        /// <summary>
        /// Picks (isAdd) or unpicks a friend for regrouping; a friend is picked once.
        /// </summary>
        public static void AddNeedChangeID(uint roleID, bool isAdd)
        {
            if (isAdd)
            {
                if (!m_ChangeFriendID.Contains(roleID))
                {
                    m_ChangeFriendID.Add(roleID);
                }
            }
            else
            {
                m_ChangeFriendID.Remove(roleID);
            }
        }

        public static bool GetCheckedStateByID(uint roleID)
        {
            return m_ChangeFriendID.Contains(roleID);
        }

        public static void ClearChangeData()
        {
            m_ChangeFriendID = new List<uint>();
        }

        public static void CleatData()
        {
            m_RelationList = new List<FriendRelation>();
            m_CallList = new List<FriendCallInfo>();
            m_CircleList = new List<FriendCircleInfo>();
            m_ChangeFriendID = new List<uint>();
            DoCallNum = 0;
        }
    }
}
