/*
 * Decodes dance-group data from a NetReadBuffer into plain holders: group summaries, activity
 * progress, join applicants, shop exchange entries and idol state. Each decoder reads its fields
 * in a fixed order straight off the buffer. That field order must match what the sender writes,
 * and a caller nesting these inside a larger message must call them at the right point in the
 * stream. The shop entry extends a mall base class. It lets the base decode its part first, then
 * copies the requested price into one of the base's currency fields, and its limit type decides
 * how AlreadyHave and IsValid answer.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    //舞团信息类
    public class DanceGroupInfo
    {
        public int m_index;
        public uint m_nGroupID;
        public String m_strGroupName = String.Empty;
        public string GroupIDString { get; set; }
        public uint m_nLeaderRoleID;
        public String m_strLeaderRoleName = String.Empty;
        public ushort m_nGroupLevel;
        public ushort m_nGroupLogoID;
        public uint m_nHonor;
        public String m_strGroupIntro = String.Empty;
        public uint m_strCreateDate;
        public bool m_bCanRequestEnter;
        public bool m_bHaveRequest;
        public ushort m_nMemberCount;
        public ushort m_nMaxMemberCount;
        public bool m_bLeaderIsVIP;
        public ushort m_nLeaderVIPLevel;
        public ushort m_nEffectID;
        /// <summary>
        /// Reads sixteen fields in sequence; m_index and GroupIDString are not read here and keep
        /// whatever the caller assigns. The strings are length-prefixed, so reading any field out
        /// of order shifts every read after it.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetUInt();
            m_strGroupName = DataIn.GetPerfixString();
            m_nLeaderRoleID = DataIn.GetUInt();
            m_strLeaderRoleName = DataIn.GetPerfixString();
            m_nGroupLevel = DataIn.GetUShort();
            m_nGroupLogoID = DataIn.GetUShort();
            m_nHonor = DataIn.GetUInt();
            m_strGroupIntro = DataIn.GetPerfixString();
            m_strCreateDate = DataIn.GetUInt();
            m_bCanRequestEnter = DataIn.GetBool();
            m_bHaveRequest = DataIn.GetBool();
            m_nMemberCount = DataIn.GetUShort();
            m_nMaxMemberCount = DataIn.GetUShort();
            m_bLeaderIsVIP = DataIn.GetBool();
            m_nLeaderVIPLevel = DataIn.GetUShort();
            m_nEffectID = DataIn.GetUShort();
        }
    }

    //舞团活动信息
    public class DanceGroupActivityInfo
    {
        public ushort m_nPacketDay;
        public ushort m_nStarLevel;
        public uint m_nCurrentPowerValue;
        public ushort m_nNormalCount;
        public ushort m_nTotalNormalCount;
        public ushort m_nMoneyCount;
        public ushort m_nTotalMoneyCount;
        public ushort m_nMoneyNum;
        public ushort m_nMCoinCount;
        public ushort m_nMCoinNum;
        public ushort m_nTotalMCoinCount;
        public String m_strRuleContent;

        /// <summary>
        /// Keyed by star level; Dictionary.Add throws on a duplicate key, while assigning through
        /// the indexer overwrites the earlier entry.
        /// </summary>
        public Dictionary<ushort, DanceGroupActivityStarBaseInfo> m_starBaseInfoList = new Dictionary<ushort,DanceGroupActivityStarBaseInfo>();

        public Dictionary<ushort, List<RewardItemElem>> m_packetRewardList = new Dictionary<ushort, List<RewardItemElem>>();

        public List<ushort> m_openPacketList = new List<ushort>();
        public List<RewardItemElem> m_rewardList = new List<RewardItemElem>();

        public DanceGroupActivityInfo()
        {

        }

        /// <summary>
        /// Fills only the packet day, star level and current power value. The counts, rule text and
        /// the star, reward and opened-packet collections are not touched by this call.
        /// </summary>
        public void doDecodeBaseInfo(NetReadBuffer DataIn)
        {
            m_nPacketDay = DataIn.GetUShort();
            m_nStarLevel = DataIn.GetUShort();
            m_nCurrentPowerValue = DataIn.GetUInt();
        }
    }

    public class DanceGroupActivityStarBaseInfo
    {
        public ushort m_nStarLevel;
        public ushort m_nProgressValue;
        public ushort m_conLow;
        public ushort m_conMid;
        public ushort m_conHigh;
        public String m_strName;
    }

    //舞团入团申请信息
    public class ApplyMemberInfo
    {
        public UInt32 m_nRoleID;
        public String m_strRoleName = String.Empty;
        public byte m_nSex;
        public ushort m_nLevel;
        public uint m_nExpiredTime;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        /// <summary>
        /// Wire order is role ID, prefixed name, one sex byte, level, expiry time, VIP flag, then
        /// VIP level.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_nExpiredTime = DataIn.GetUInt();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
        }
    }
    //舞团兑换物品信息
    public class DanceGroupShopExchangeInfo : Mall.MallExchangeInfoBase
    {
        public byte m_nRequestMoneyType = 0;
        public uint m_nRequestMoneyCount = 0;
        public uint m_nRequestContribution = 0;
        public byte m_nType; //0 不限制  1 有个数限制 2 有时间限制
        private int m_nTotalCount;
        private int m_nAlreadyCount;
        private uint m_nBeginTime;
        private uint m_nEndTime;

        public int MaxExchange { get { return m_nTotalCount; } }
        /// <summary>
        /// True for any nonzero type, so both count limits (1) and time windows (2) report as
        /// limited.
        /// </summary>
        public bool IsLimit { get { return (m_nType == 0 ? false : true); } }
        public byte LimitType { get { return m_nType; } }
        public uint LimitFrom { get { return m_nBeginTime; } }
        public uint LimitTo { get { return m_nEndTime; } }
        public int AlreadyCount { get { return m_nAlreadyCount; } set { m_nAlreadyCount = value; } }
        /// <summary>
        /// Unlimited entries (type 0) defer to the base class's m_nAlreadyHave. Every other type,
        /// including the time-limited type 2, counts as owned once m_nAlreadyCount reaches
        /// m_nTotalCount. For example, a total of 3 with 3 already taken gives true, and a total of
        /// 0 gives true at once.
        /// </summary>
        public override bool AlreadyHave
        {
            get
            {
                switch (m_nType)
                {
                    case 0:
                        {
                            return m_nAlreadyHave;
                        }
                    default:
                        {
                            if (m_nAlreadyCount >= m_nTotalCount)
                            {
                                return true;
                            }

                            return false;
                        }
                }
            }
        }

        /// <summary>
        /// The base decode must run first because the base fields come first on the wire. The
        /// requested amount is then copied into the one base price field matching the currency
        /// type, so a type outside the three checked leaves all three untouched. The limit block of
        /// type, total, already-taken count and time window follows.
        /// </summary>
        public override void DoDecode(NetReadBuffer DataIn)
        {
            base.DoDecode(DataIn);

            m_nRequestMoneyType = DataIn.GetByte();
            m_nRequestMoneyCount = DataIn.GetUInt();
            m_nRequestContribution = DataIn.GetUInt();
            if (m_nRequestMoneyType == (byte)MOENY_TYPE.MOENY_MB)
            {
                m_nMBCount = m_nRequestMoneyCount;
            }
            else if (m_nRequestMoneyType == (byte)MOENY_TYPE.MOENY_BINDMB)
            {
                m_nBindMBCount = m_nRequestMoneyCount;
            }
            else if (m_nRequestMoneyType == (byte)MOENY_TYPE.MOENY_GOLD)
            {
                m_nGoldCoin = m_nRequestMoneyCount;
            }
            m_nType = DataIn.GetByte();
            m_nTotalCount = DataIn.GetInt();
            m_nAlreadyCount = DataIn.GetInt();
            m_nBeginTime = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
        }
        /// <summary>
        /// Only time-limited entries (type 2) are checked, and the window is open at both ends.
        /// With a window from 100 to 200, a time of 150 passes, but 100 or 200 fails. All other
        /// types pass whatever the time.
        /// </summary>
        public bool IsValid(uint time)
        {
            if (LimitType != 2)
            {
                return true;
            }
            else if (time > LimitFrom && time < LimitTo)
            {
                return true;
            }
            return false;
        }

    }

    public class DanceGroupIdolInfo : IComparable<DanceGroupIdolInfo>
    {
        public byte IdolID { get; set; }     //偶像ID
        public int FavorValue { get; set; }   //偶像好感度
        public int ConsumeHeartNum { get; set; }		//已赠送心数目	
        public int AddupHeartNum { get; set; }			//累计可获得心数目
        /// <summary>
        /// Hearts still available: 10 accumulated minus 3 given is 7. The result goes negative if
        /// the given count exceeds the accumulated one.
        /// </summary>
        public int CurrentHeratNum { get { return AddupHeartNum - ConsumeHeartNum; } }

        /// <summary>
        /// Implemented explicitly, so sorting through the default comparer orders idols by IdolID
        /// ascending. A null other compares as smaller, which places nulls first.
        /// </summary>
        int IComparable<DanceGroupIdolInfo>.CompareTo(DanceGroupIdolInfo other)
        {
            if (other == null)
            {
                return 1;
            }
            return this.IdolID.CompareTo(other.IdolID);
        }

        /// <summary>
        /// Does nothing on a null buffer. On the wire, accumulated hearts come before given hearts,
        /// each read as a 16-bit value and widened to int.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                this.IdolID = DataIn.GetByte();
                this.FavorValue = DataIn.GetInt();
                this.AddupHeartNum = DataIn.GetShort();
                this.ConsumeHeartNum = DataIn.GetShort();
            }
        }
    }
}
