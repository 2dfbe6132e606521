/*
 * Decodes the fuller friend payload that the other FriendInfo.SetFriendMsgInfo overload accepts.
 * It has the same leading identity fields as FriendMsgInfo, then line, line name, room id and
 * state, the relation and VIP fields, offline time and room type, and finally the star-friend
 * fields. The middle of its layout differs from FriendMsgInfo, so one decoder cannot read bytes
 * written for the other.
 */
namespace PrideLor.Client.Network.Friend
{
    public class FriendMsgOnlineInfo
    {
        public uint m_nRoleID;
        public string m_strName;
        public string m_strNotes;
        public byte m_nSex;
        public ushort m_nLevel;

        public int m_nLine;
        public string m_strLineName;
        public uint m_nRoomID;
        public byte m_bState;

        public ushort m_nRelationType;
        public ushort m_nCallToID;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;

        public uint m_nOfflineTime;
        public byte m_nRoomType;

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

        public FriendMsgOnlineInfo()
        {

        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_strNotes = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            // The line is a signed int so it can hold negative values, which FriendInfo.IsOnLine
            // treats as offline.
            m_nLine = DataIn.GetInt();
            m_strLineName = DataIn.GetPerfixString();
            m_nRoomID = DataIn.GetUInt();
            m_bState = DataIn.GetByte();
            m_nRelationType = DataIn.GetUShort();
            m_nCallToID = DataIn.GetUShort();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_nOfflineTime = DataIn.GetUInt();
            // The room type is read as a raw byte; FriendInfo casts it to CreateRoomType.
            m_nRoomType = DataIn.GetByte();
            m_IsStar = DataIn.GetBool();
            m_StarLockedDegree = DataIn.GetUShort();
            m_FitDegree = DataIn.GetUShort();
            m_LanternInviteNum = DataIn.GetUShort();
            m_LwStarInviteNum = DataIn.GetUShort();
        }
    }
}
