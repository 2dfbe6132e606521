/*
 * Decodes the basic friend payload that FriendInfo.SetFriendMsgInfo accepts: id, name, notes, sex,
 * level, relation, call id and the two VIP fields, then the five star-friend fields. It has none
 * of the line, room, state or offline data that FriendMsgOnlineInfo carries.
 */
namespace PrideLor.Client.Network.Friend
{
    public class FriendMsgInfo
    {
        public uint m_nRoleID;
        public string m_strName;
        public string m_strNotes;
        public byte m_nSex;
        public ushort m_nLevel;
        public ushort m_nRelationType;
        public ushort m_nCallToID;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;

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

        public FriendMsgInfo()
        {

        }

        /// <summary>
        /// The strings are length-prefixed, so where each later field starts depends on the lengths
        /// of the name and notes; the fields must be read in exactly this order.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_strNotes = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_nRelationType = DataIn.GetUShort();
            m_nCallToID = DataIn.GetUShort();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_IsStar = DataIn.GetBool();
            m_StarLockedDegree = DataIn.GetUShort();
            m_FitDegree = DataIn.GetUShort();
            m_LanternInviteNum = DataIn.GetUShort();
            m_LwStarInviteNum = DataIn.GetUShort();
        }
    }
}
