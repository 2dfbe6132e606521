/*
 * Client-side friend record filled from four sources. CopyFrom clones another FriendInfo, the two
 * SetFriendMsgInfo overloads take decoded FriendMsgInfo or FriendMsgOnlineInfo payloads, and
 * SetPlayerInfo takes a PlayerInfo. Each source sets a different subset of fields, and any field a
 * source does not carry keeps the value it held before. Online status is not stored but derived
 * from the line number.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Friend
{
    public class FriendInfo
    {
        public uint m_nRoleID;
        public string m_strRoleName;
        public string m_strNotes;
        public ushort m_nLev;
        public int m_nRoomID;
        public byte m_nSex;
        public byte m_State;
        public bool m_bPlaying;
        public uint m_bRelationType;
        public ushort m_bCallToID;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        public byte m_nConstellation;

        /// <summary>
        /// 是否在线
        /// </summary>
        public bool IsOnLine
        {
            // Any line of 0 or above counts as online; only negative values such as -1 count as
            // offline. m_nLine starts at 0, so the record reads as online until a source sets it.
            get { return m_nLine > -1; }
        }

        private int m_nLine;
        public int Line
        {
            get { return m_nLine; }
            set { m_nLine = value; }
        }
        public string m_strLineName = string.Empty;                 // 仅OnlineInfo中有效

        public uint m_nOfflineTime;                                 // OnlineInfo

        public CreateRoomType m_nRoomType;                          // 仅OnlineInfo中有效

        #region 明星好友信息

        /// <summary>
        /// 是不是明星
        /// </summary>
        public bool m_IsStar;
        /// <summary>
        /// 明星锁定契合度
        /// </summary>
        public ushort m_StarLockedDegree;
        /// <summary>
        /// 契合度
        /// </summary>
        public ushort m_FitDegree;
        public ushort m_LanternInviteNum;
        public ushort m_LwStarInviteNum;

        #endregion

        public FriendInfo()
        {

        }

        /// <summary>
        /// Copies all 22 fields one by one, including the private line. Strings and other
        /// references are shared, not deep-copied. A null argument throws NullReferenceException.
        /// </summary>
        public void CopyFrom(FriendInfo info)
        {
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strRoleName;
            m_strNotes = info.m_strNotes;
            m_nLev = info.m_nLev;
            m_nSex = info.m_nSex;
            m_nLine = info.m_nLine;
            m_strLineName = info.m_strLineName;
            m_nRoomID = info.m_nRoomID;
            m_State = info.m_State;
            m_bRelationType = info.m_bRelationType;
            m_bCallToID = info.m_bCallToID;
            m_bIsVIP = info.m_bIsVIP;
            m_nVIPLevel = info.m_nVIPLevel;
            m_bPlaying = info.m_bPlaying;
            m_nConstellation = info.m_nConstellation;
            m_nOfflineTime = info.m_nOfflineTime;
            m_nRoomType = info.m_nRoomType;
            m_IsStar = info.m_IsStar;
            m_StarLockedDegree = info.m_StarLockedDegree;
            m_FitDegree = info.m_FitDegree;
            m_LanternInviteNum = info.m_LanternInviteNum;
            m_LwStarInviteNum = info.m_LwStarInviteNum;
        }

        /// <summary>
        /// The plain message carries no line, line name, room, state, offline time, room type,
        /// playing flag or constellation, so those fields keep their current values. Use CopyFrom
        /// or the online overload when they must be refreshed.
        /// </summary>
        public void SetFriendMsgInfo(FriendMsgInfo info)
        {
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strName;
            m_strNotes = info.m_strNotes;
            m_nLev = info.m_nLevel;
            m_nSex = info.m_nSex;
            m_bRelationType = info.m_nRelationType;
            m_bCallToID = info.m_nCallToID;
            m_bIsVIP = info.m_bIsVIP;
            m_nVIPLevel = info.m_nVIPLevel;
            m_IsStar = info.m_IsStar;
            m_StarLockedDegree = info.m_StarLockedDegree;
            m_FitDegree = info.m_FitDegree;
            m_LanternInviteNum = info.m_LanternInviteNum;
            m_LwStarInviteNum = info.m_LwStarInviteNum;
        }

        public void SetFriendMsgInfo(FriendMsgOnlineInfo info)
        {
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strName;
            m_strNotes = info.m_strNotes;
            m_nLev = info.m_nLevel;
            m_nSex = info.m_nSex;
            m_nLine = info.m_nLine;
            m_strLineName = info.m_strLineName;
            // Convert.ToInt32 on a uint throws OverflowException for values above int.MaxValue, so
            // room ids of 2147483648 and up fail here rather than wrapping.
            m_nRoomID = System.Convert.ToInt32(info.m_nRoomID);
            m_State = info.m_bState;
            m_bRelationType = info.m_nRelationType;
            m_bCallToID = info.m_nCallToID;
            m_bIsVIP = info.m_bIsVIP;
            m_nVIPLevel = info.m_nVIPLevel;
            m_nOfflineTime = info.m_nOfflineTime;
            // A plain cast from the byte, with no range check: values that match no named
            // CreateRoomType member are kept as they are.
            m_nRoomType = (CreateRoomType)info.m_nRoomType;
            m_IsStar = info.m_IsStar;
            m_StarLockedDegree = info.m_StarLockedDegree;
            m_FitDegree = info.m_FitDegree;
            m_LanternInviteNum = info.m_LanternInviteNum;
            m_LwStarInviteNum = info.m_LwStarInviteNum;
        }

        /// <summary>
        /// Sets only the identity, level, sex, constellation and VIP fields; all others keep their
        /// current values.
        /// </summary>
        public void SetPlayerInfo(PlayerInfo info)
        {
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strName;
            m_nLev = info.m_nLevel;
            m_nSex = info.m_nSex;
            m_nConstellation = info.m_nConstellation;
            // The VIP flag is derived from the level: level 3 gives true, level 0 gives false.
            m_bIsVIP = info.m_nVIPLevel > 0;
            m_nVIPLevel = info.m_nVIPLevel;
        }
    }
}
