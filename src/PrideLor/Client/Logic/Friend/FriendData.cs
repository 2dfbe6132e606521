using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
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
        public static FindFriendType m_searchCurrentType = FindFriendType.ID;
        public static byte[] m_searchCurrentItems = new byte[(int)FindFriendNameType.Max];
        public static List<FriendInfo> m_PlayMateList = new List<FriendInfo>();
        public static List<FriendInfo> m_ChatMateList = new List<FriendInfo>();

        /// <summary>
        /// The friends by the call (form of address) they were given; friends with no call (0) are
        /// in no group.
        /// </summary>
        public static Dictionary<ushort, List<FriendInfo>> m_FriendCallMap
        {
            get
            {
                Dictionary<ushort, List<FriendInfo>> map = new Dictionary<ushort, List<FriendInfo>>();
                foreach (FriendInfo info in m_FriendList)
                {
                    if (info.m_bCallToID == 0)
                    {
                        continue;
                    }
                    if (!map.ContainsKey(info.m_bCallToID))
                    {
                        map.Add(info.m_bCallToID, new List<FriendInfo>());
                    }
                    map[info.m_bCallToID].Add(info);
                }
                return map;
            }
        }

        /// <summary>
        /// The friends by role id.
        /// </summary>
        public static Dictionary<uint, FriendInfo> m_FriendMap
        {
            get
            {
                Dictionary<uint, FriendInfo> map = new Dictionary<uint, FriendInfo>();
                foreach (FriendInfo info in m_FriendList)
                {
                    map[info.m_nRoleID] = info;
                }
                return map;
            }
        }

        /// <summary>
        /// The star friends whose fit degree has reached needStar stars, in friend-list order.
        /// </summary>
        public static List<FriendInfo> GetStarFriendList(int needStar)
        {
            return m_FriendList.FindAll(info => info.m_IsStar && info.m_FitDegree >= needStar);
        }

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

        /// <summary>
        /// The sex of a friend or black-listed player; defaultSex for anyone else.
        /// </summary>
        public static Sex_Type GetFrindSexType(uint roleID, Sex_Type defaultSex = Sex_Type.None)
        {
            FriendInfo info = GetFriend(roleID) ?? GetBlackFriend(roleID);
            return info != null ? (Sex_Type)info.m_nSex : defaultSex;
        }

        /// <summary>
        /// The friend's list rows of a temporary list (play mates or chat mates) from the server's
        /// online info.
        /// </summary>
        public static void SetTempList(FriendTempType type, List<FriendMsgOnlineInfo> players)
        {
            List<FriendInfo> list = new List<FriendInfo>();
            for (int i = 0; players != null && i < players.Count; i++)
            {
                FriendInfo info = new FriendInfo();
                info.SetFriendMsgInfo(players[i]);
                list.Add(info);
            }
            if (type == FriendTempType.PlayMate)
            {
                m_PlayMateList = list;
            }
            else if (type == FriendTempType.ChatMate)
            {
                m_ChatMateList = list;
            }
        }

        /// <summary>
        /// A new friend, or a friend's changed information; a friend once in the list is updated in
        /// place and leaves the black list.
        /// </summary>
        public static void AddOrUpdateFriend(FriendMsgInfo msgInfo)
        {
            FriendInfo info = GetFriend(msgInfo.m_nRoleID);
            if (info == null)
            {
                info = new FriendInfo();
                info.Line = -1;
                m_FriendList.Add(info);
            }
            info.SetFriendMsgInfo(msgInfo);
            m_BlackList.RemoveAll(black => black.m_nRoleID == msgInfo.m_nRoleID);
        }

        public static void RemoveFriend(uint roleID)
        {
            m_FriendList.RemoveAll(info => info.m_nRoleID == roleID);
        }

        /// <summary>
        /// A player put on the black list stops being a friend.
        /// </summary>
        public static void AddBlack(FriendMsgInfo msgInfo)
        {
            RemoveFriend(msgInfo.m_nRoleID);
            FriendInfo info = GetBlackFriend(msgInfo.m_nRoleID);
            if (info == null)
            {
                info = new FriendInfo();
                info.Line = -1;
                m_BlackList.Add(info);
            }
            info.SetFriendMsgInfo(msgInfo);
        }

        public static void RemoveBlack(uint roleID)
        {
            m_BlackList.RemoveAll(info => info.m_nRoleID == roleID);
        }

        public static void SetBlackList(List<FriendMsgInfo> blackList)
        {
            m_BlackList = new List<FriendInfo>();
            for (int i = 0; blackList != null && i < blackList.Count; i++)
            {
                AddBlack(blackList[i]);
            }
            m_hasRecBlackData = true;
        }

        /// <summary>
        /// The online state of the black-listed players; a player not in the list is skipped.
        /// </summary>
        public static void SetBlackListOnline(List<FriendMsgOnlineInfo> players)
        {
            for (int i = 0; players != null && i < players.Count; i++)
            {
                FriendInfo info = GetBlackFriend(players[i].m_nRoleID);
                if (info != null)
                {
                    info.SetFriendMsgInfo(players[i]);
                }
            }
        }

        /// <summary>
        /// The online state of the friends; a player not in the list is skipped.
        /// </summary>
        public static void SetFriendListOnline(List<FriendMsgOnlineInfo> players)
        {
            for (int i = 0; players != null && i < players.Count; i++)
            {
                FriendInfo info = GetFriend(players[i].m_nRoleID);
                if (info != null)
                {
                    info.SetFriendMsgInfo(players[i]);
                }
            }
        }

        public static void RequestRemoveFriend(uint roleID)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RemoveFriend() { m_nRoleID = roleID });
        }

        public static void SendFriendFollowTryEnterRoomMsg(uint roleID)
        {
            GameMsg_C2S_FriendFollowTryEnterRoom msg = new GameMsg_C2S_FriendFollowTryEnterRoom();
            msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            msg.m_nFollowRoleId = roleID;
            NetworkMgr.SendMsg(msg);
        }

        /// <summary>
        /// Follows a friend into a room that asked for its password.
        /// </summary>
        public static void SendFriendFollowEnterRoomMsg(string pwd, uint roleID)
        {
            GameMsg_C2S_FriendFollowEnterRoom msg = new GameMsg_C2S_FriendFollowEnterRoom();
            msg.m_nFollowRoleId = roleID;
            msg.m_strRoomPwd = pwd;
            NetworkMgr.SendMsg(msg);
        }

        public static void ClearFriendCache()
        {
            m_FriendList = new List<FriendInfo>();
            m_BlackList = new List<FriendInfo>();
            m_hasRecBlackData = false;
            m_nMaxFriendCount = 0;
            m_SearchFirst = new List<SearchItemInfo>();
            m_DicSearchSecondLevel = new Dictionary<FindFriendNameType, List<SearchItemInfo>>();
            m_searchCurrentType = FindFriendType.ID;
            m_searchCurrentItems = new byte[(int)FindFriendNameType.Max];
            m_PlayMateList = new List<FriendInfo>();
            m_ChatMateList = new List<FriendInfo>();
        }
    }
}
