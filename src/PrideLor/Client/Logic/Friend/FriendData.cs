using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 好友数据: the friend list and the black list, the friend limit and the settings of the player
    /// search. m_hasRecBlackData turns true when the server has sent the black list; entering the
    /// world waits for it.
    /// </summary>
    public class FriendData
    {
        public static List<FriendInfo> m_FriendList = new List<FriendInfo>();
        public static List<FriendInfo> m_BlackList = new List<FriendInfo>();
        public static bool m_hasRecBlackData = false;
        public static List<NearbyPlayer> m_nearbyPlayerList = new List<NearbyPlayer>();
        public static UnityEngine.Vector2 m_OwnPlayerPostion;
        public static ushort m_nMaxFriendCount = 0;
        public static List<SearchItemInfo> m_SearchFirst = new List<SearchItemInfo>();
        public static Dictionary<FindFriendNameType, List<SearchItemInfo>> m_DicSearchSecondLevel = new Dictionary<FindFriendNameType, List<SearchItemInfo>>();

        public static FriendInfo GetFriend(uint roleID)
        {
            return m_FriendList.Find(info => info.m_nRoleID == roleID);
        }

        public static FriendInfo GetBlackFriend(uint roleID)
        {
            return m_BlackList.Find(info => info.m_nRoleID == roleID);
        }

        public static bool IsInFriendList(uint roleID)
        {
            return GetFriend(roleID) != null;
        }

        public static bool IsInBlackList(uint roleID)
        {
            return GetBlackFriend(roleID) != null;
        }

        public static bool IsFriendOnline(uint roleID)
        {
            FriendInfo info = GetFriend(roleID);
            return info != null && info.IsOnLine;
        }

        /// <summary>
        /// The note the player gave the friend, else the friend's role name.
        /// </summary>
        public static string GetFriendDisplayName(FriendInfo info)
        {
            if (info == null)
            {
                return string.Empty;
            }
            return string.IsNullOrEmpty(info.m_strNotes) ? info.m_strRoleName : info.m_strNotes;
        }

        /// <summary>
        /// The display name of a friend; for a role not in the friend list, the name given.
        /// </summary>
        public static string GetFriendDisplayName(uint roleID, string roleName)
        {
            FriendInfo info = GetFriend(roleID);
            return info != null ? GetFriendDisplayName(info) : roleName;
        }

        public static void ClearFriendCache()
        {
            m_FriendList = new List<FriendInfo>();
            m_BlackList = new List<FriendInfo>();
            m_hasRecBlackData = false;
            m_nMaxFriendCount = 0;
            m_SearchFirst = new List<SearchItemInfo>();
            m_DicSearchSecondLevel = new Dictionary<FindFriendNameType, List<SearchItemInfo>>();
        }
    }
}
