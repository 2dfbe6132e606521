using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 我的舞团: the player's own dance group as the server last sent it (group info, members,
    /// applicants, the star activity, the records), and the player's own position in it.
    /// </summary>
    public class MyDanceGroupData
    {
        public static uint m_MyGroupId = 0;
        public static byte m_MyPosition = 0;
        public static uint m_MyContribution = 0;
        public static MyDanceGroupInfo m_MyGroupInfo = new MyDanceGroupInfo();
        public static Dictionary<uint, DanceGroupMember> m_GroupMemberMap = new Dictionary<uint, DanceGroupMember>();
        public static Dictionary<uint, ApplyMemberInfo> m_ApplyMemberMap = new Dictionary<uint, ApplyMemberInfo>();
        public static DanceGroupActivityInfo m_activityInfo = new DanceGroupActivityInfo();
        public static List<DanceGroupRecordInfo> m_RecordList = new List<DanceGroupRecordInfo>();
        public static Dictionary<ushort, List<ushort>> m_TuanhuiUnlockMap = new Dictionary<ushort, List<ushort>>();

        /// <summary>
        /// How many times the whole group info (MSG_S2C_DanceGroupInfo) has been stored since the
        /// group was entered; 0 until it first arrives.
        /// </summary>
        public static int LoadOverMyDanceInfo { get; private set; }

        public static bool HasDanceGroup
        {
            get { return m_MyGroupId != 0; }
        }

        /// <summary>
        /// Positions run 0 to 4 (4 the leader); from 2 up a member manages the group (the manage
        /// tab shows), and only the leader hands over or dismisses it.
        /// </summary>
        public static bool HasPower(AuthorityType authority)
        {
            if (!HasDanceGroup || authority == AuthorityType.None)
            {
                return false;
            }
            if (authority == AuthorityType.Auth_ChangeLeader || authority == AuthorityType.Auth_Dismiss)
            {
                return m_MyPosition >= 4;
            }
            return m_MyPosition >= 2;
        }

        /// <summary>
        /// The group's own name for a position: positions 0 to 4 take title names 1 to 5.
        /// </summary>
        public static string GetPositionTitle(byte position)
        {
            switch (position)
            {
                case 0: return m_MyGroupInfo.m_nTitleName1;
                case 1: return m_MyGroupInfo.m_nTitleName2;
                case 2: return m_MyGroupInfo.m_nTitleName3;
                case 3: return m_MyGroupInfo.m_nTitleName4;
                case 4: return m_MyGroupInfo.m_nTitleName5;
                default: return string.Empty;
            }
        }

        public static int GetMemberCount()
        {
            return m_GroupMemberMap.Count;
        }

        public static string GetMemberNameById(uint roleId)
        {
            DanceGroupMember member = null;
            if (m_GroupMemberMap.TryGetValue(roleId, out member) && member != null)
            {
                return member.m_strRoleName;
            }
            return string.Empty;
        }

        /// <summary>
        /// The whole group info: members and applicants follow it one by one, so both lists start
        /// over here.
        /// </summary>
        public static void UpdateGroupAllInfo(MyDanceGroupInfo groupInfo)
        {
            if (groupInfo == null)
            {
                return;
            }
            m_MyGroupInfo = groupInfo;
            m_MyGroupId = groupInfo.m_nGroupID;
            m_GroupMemberMap.Clear();
            m_ApplyMemberMap.Clear();
        }

        /// <summary>
        /// The base info comes without profile and announcement: those stay as they were.
        /// </summary>
        public static void UpdateGroupDataInfo(MyDanceGroupInfo groupInfo)
        {
            if (groupInfo == null)
            {
                return;
            }
            groupInfo.m_strProfile = m_MyGroupInfo.m_strProfile;
            groupInfo.m_strAnnouncement = m_MyGroupInfo.m_strAnnouncement;
            m_MyGroupInfo = groupInfo;
            m_MyGroupId = groupInfo.m_nGroupID;
        }

        public static void UpdateGroupAnnouncement(string announcement)
        {
            m_MyGroupInfo.m_strAnnouncement = announcement;
        }

        public static void UpdateGroupProfile(string profile)
        {
            m_MyGroupInfo.m_strProfile = profile;
        }

        public static void ChangeGroupName(string newName)
        {
            m_MyGroupInfo.m_strGroupName = newName;
        }

        public static void UpgradeGroupLevel(ushort level, uint maxResA, uint maxResB, uint maxResC)
        {
            m_MyGroupInfo.m_nLevel = level;
            m_MyGroupInfo.m_nResAMax = maxResA;
            m_MyGroupInfo.m_nResBMax = maxResB;
            m_MyGroupInfo.m_nResCMax = maxResC;
        }

        /// <summary>
        /// Adds or replaces a member; the player's own entry also gives the player's position and
        /// contribution.
        /// </summary>
        public static void UpdateMemberInfo(DanceGroupMember member)
        {
            if (member == null)
            {
                return;
            }
            m_GroupMemberMap[member.m_nRoleId] = member;
            if (CommonLogicData.IsMainPlayer(member.m_nRoleId))
            {
                m_MyPosition = member.m_nPosition;
                // A change of the player's own contribution tells the open dance group shop,
                // whose rows it lets be exchanged.
                if (m_MyContribution != member.m_nContribution)
                {
                    m_MyContribution = member.m_nContribution;
                    Messenger.Broadcast("DANCEGROUP_SHOP_REFRESH");
                }
            }
        }

        public static void RemoveMemberInfo(uint roleId)
        {
            m_GroupMemberMap.Remove(roleId);
        }

        public static void UpdateApplyInfo(ApplyMemberInfo applyInfo)
        {
            if (applyInfo != null)
            {
                m_ApplyMemberMap[applyInfo.m_nRoleID] = applyInfo;
            }
        }

        public static void RemoveApplyInfo(uint roleId)
        {
            m_ApplyMemberMap.Remove(roleId);
        }

        /// <summary>
        /// The reply to the player's own request for the group: the whole group, its members, its
        /// applicants and the activity's base info.
        /// </summary>
        public static void SerializeMyDanceGroup(GameMsg_S2C_DanceGroupInfo msg)
        {
            if (msg == null)
            {
                return;
            }
            UpdateGroupAllInfo(msg.m_GroupInfo);
            for (int i = 0; i < msg.m_DanceGroupMemberList.Count; i++)
            {
                UpdateMemberInfo(msg.m_DanceGroupMemberList[i]);
            }
            for (int i = 0; i < msg.m_ApplyMemberList.Count; i++)
            {
                UpdateApplyInfo(msg.m_ApplyMemberList[i]);
            }
            m_activityInfo.m_nPacketDay = msg.m_DGAcitivtyInfo.m_nPacketDay;
            m_activityInfo.m_nStarLevel = msg.m_DGAcitivtyInfo.m_nStarLevel;
            m_activityInfo.m_nCurrentPowerValue = msg.m_DGAcitivtyInfo.m_nCurrentPowerValue;
            LoadOverMyDanceInfo++;
        }

        /// <summary>
        /// The badges or effects (by type) the group has unlocked.
        /// </summary>
        public static void SerializeDanceGroupTuanhuiLockState(GameMsgBase msg)
        {
            GameMsg_S2C_SelectDanceGroupTuanhuiResult res = msg as GameMsg_S2C_SelectDanceGroupTuanhuiResult;
            if (res != null && res.m_nErrorCode == 0)
            {
                m_TuanhuiUnlockMap[res.m_nType] = new List<ushort>(res.m_ListUnlockIds);
            }
        }

        public static void SerializeDanceGroupTuanhuiUnlock(GameMsgBase msg)
        {
            GameMsg_S2C_UnlockDanceGroupTuanhuiResult res = msg as GameMsg_S2C_UnlockDanceGroupTuanhuiResult;
            if (res != null && res.m_nErrorCode == 0)
            {
                List<ushort> unlockList = null;
                if (!m_TuanhuiUnlockMap.TryGetValue(res.m_nType, out unlockList))
                {
                    unlockList = new List<ushort>();
                    m_TuanhuiUnlockMap[res.m_nType] = unlockList;
                }
                if (!unlockList.Contains(res.m_nUnlockId))
                {
                    unlockList.Add(res.m_nUnlockId);
                }
            }
        }

        public static void SerializeDanceGroupActivityInfo(GameMsgBase msg)
        {
            GameMsg_S2C_DanceGroupActivityStarGetInfoResult res = msg as GameMsg_S2C_DanceGroupActivityStarGetInfoResult;
            if (res != null && res.m_nErrorCode == 0)
            {
                m_activityInfo = res.m_ActivityInfo;
            }
        }

        /// <summary>
        /// The player's own power added: one more use of that kind (0 normal, 1 money, 2 M coin).
        /// Star level and power come with the notify that every member gets.
        /// </summary>
        public static void SerializeDanceGroupActivityAddPower(GameMsgBase msg)
        {
            GameMg_S2C_DanceGroupActivityAddPowerResult res = msg as GameMg_S2C_DanceGroupActivityAddPowerResult;
            if (res != null && res.m_nErrorCode == 0)
            {
                switch (res.m_nType)
                {
                    case 0:
                        m_activityInfo.m_nNormalCount++;
                        break;
                    case 1:
                        m_activityInfo.m_nMoneyCount++;
                        break;
                    case 2:
                        m_activityInfo.m_nMCoinCount++;
                        break;
                }
            }
        }

        public static void SerializeDanceGroupRecords(List<DanceGroupRecordInfo> recordList)
        {
            m_RecordList.Clear();
            if (recordList != null)
            {
                m_RecordList.AddRange(recordList);
            }
        }

        public static void AddRecord(GameMsgBase msg)
        {
            GameMsg_S2C_DanceGroupAddRecrodsNotify res = msg as GameMsg_S2C_DanceGroupAddRecrodsNotify;
            if (res != null && res.m_RecordInfo != null)
            {
                m_RecordList.Add(res.m_RecordInfo);
            }
        }

        /// <summary>
        /// Out of the group (quit, kicked out, dismissed): nothing of it is kept.
        /// </summary>
        public static void RemoveGroupInfo()
        {
            m_MyGroupId = 0;
            m_MyPosition = 0;
            m_MyContribution = 0;
            m_MyGroupInfo = new MyDanceGroupInfo();
            m_GroupMemberMap.Clear();
            m_ApplyMemberMap.Clear();
            m_activityInfo = new DanceGroupActivityInfo();
            m_RecordList.Clear();
            m_TuanhuiUnlockMap.Clear();
            LoadOverMyDanceInfo = 0;
        }

        /// <summary>
        /// On leaving the character: the next one starts with no group.
        /// </summary>
        public static void ClearDanceGroupCache()
        {
            RemoveGroupInfo();
        }
    }
}
