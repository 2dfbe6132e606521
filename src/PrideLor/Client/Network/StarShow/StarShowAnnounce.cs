/*
 * Decodes Star Show announcement data from a NetReadBuffer into plain client objects.
 * StarShowAnnounceBase reads the fields every announcement shares, including one RewardItem per
 * StarShowRewardType from Base up to Max. StarShowOfficeAnnounceInfo and StarShowMyAnnounceInfo
 * call the base decode first and then read their own fields, so the base layout always leads on
 * the wire. StarShowOfficeAnnounce and StarShowMyAnnounce read a header followed by a
 * count-prefixed run of those entries, and the office list keeps a key lookup beside the list for
 * RemoveAnnounce. The other classes decode standalone records in field order, and InitGuide swaps
 * decoded values for fixed guide values.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// Shared part of an announcement. Subclasses override doDecode and InitGuide and call these
    /// base versions first.
    /// </summary>
    public class StarShowAnnounceBase
    {
        //UINT16	nAnnounceId
        public UInt16 m_nAnnounceId;
        //Byte 
        public StarShowAnnType m_nType;
        /// <summary>
        /// Read as one bool right after the type byte.
        /// </summary>
        public bool m_IsLocked;
        /// <summary>
        /// One reward per reward type, filled by doDecode.
        /// </summary>
        public Dictionary<StarShowRewardType, RewardItem> m_RewardDic;

        //是否新手导览
        public bool m_IsGuide;

        public StarShowAnnounceBase()
        {
        }

        /// <summary>
        /// Reads the ushort id, the type byte, the locked flag, then the rewards. DataIn is used
        /// without a null check, so it must not be null.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_nAnnounceId = DataIn.GetUShort();
            m_nType = (StarShowAnnType)DataIn.GetByte();
            m_IsLocked = DataIn.GetBool();


            RewardItem rewardItem = null;
            m_RewardDic = new Dictionary<StarShowRewardType, RewardItem>();
            // The loop reads one RewardItem for each enum value from Base up to but excluding Max.
            // The record count is Max minus Base, so changing that enum range changes the wire
            // layout.
            for (StarShowRewardType i = StarShowRewardType.Base; i < StarShowRewardType.Max; ++i )
            {
                rewardItem = new RewardItem();
                rewardItem.doDecode(DataIn);
                // Each loop value is a distinct key, so every decoded reward is stored. The item
                // is decoded before the check either way, so the cursor keeps advancing.
                if (!m_RewardDic.ContainsKey(i))
                {
                    m_RewardDic.Add(i, rewardItem);
                }
            }
        }

        /// <summary>
        /// Only sets the guide flag. Subclass overrides call this first and then overwrite their
        /// own fields.
        /// </summary>
        public virtual void InitGuide()
        {
            m_IsGuide = true;
        }
    }

    /// <summary>
    /// Office announcement board. It holds a header plus the announcement entries both as an
    /// ordered list and as a private dictionary by key, and RemoveAnnounce keeps the two in step.
    /// </summary>
    public class StarShowOfficeAnnounce
    {
        //是否已发布
        public bool s_IsExcutingSelf;
        //本轮是否有免费刷新机会
        public bool m_HasFreeRefresh;

        //下一次付费刷新价格
        public UInt16 m_nPayCount;

        //当前进行的公告数量
        public byte m_nExecutingCount;
        //最大发布数量
        public byte m_nMaxExcuteCount;

        //更新公告列表的时间
        public UInt32 m_nRefreshEndTime;
        //公告列表
        public List<StarShowOfficeAnnounceInfo> m_AnnounceList;
        //公告字典
        private Dictionary<UInt16, StarShowOfficeAnnounceInfo> m_AnnounceDic;

        public StarShowOfficeAnnounce()
        {
        }

        /// <summary>
        /// The header order is two bools, a ushort price, two bytes and a uint time, then a ushort
        /// count of entries. DataIn must not be null.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            s_IsExcutingSelf = DataIn.GetBool();
            m_HasFreeRefresh = DataIn.GetBool();
            m_nPayCount = DataIn.GetUShort();
            m_nExecutingCount = DataIn.GetByte();
            m_nMaxExcuteCount = DataIn.GetByte();
            m_nRefreshEndTime = DataIn.GetUInt();
            UInt16 nCount = DataIn.GetUShort();
            m_AnnounceList = new List<StarShowOfficeAnnounceInfo>();
            m_AnnounceDic = new Dictionary<ushort, StarShowOfficeAnnounceInfo>();
            StarShowOfficeAnnounceInfo announceInfo = null;
            ushort nKey = 0;
            for (int i = 0; i < nCount; ++i )
            {
                // Each entry's ushort key comes before its body on the wire. The key is stored on
                // the entry after the body is decoded.
                nKey = DataIn.GetUShort();
                announceInfo = new StarShowOfficeAnnounceInfo();
                announceInfo.doDecode(DataIn);
                announceInfo.m_Key = nKey;
                m_AnnounceList.Add(announceInfo);
                // With duplicate keys, the list keeps every entry but the dictionary points at the
                // first. For example, keys 7 and 7 give two list items and one lookup.
                if (!m_AnnounceDic.ContainsKey(nKey))
                {
                    m_AnnounceDic.Add(nKey, announceInfo);
                }
            }
        }

        /// <summary>
        /// No-op when nothing has been decoded or the key is absent. The list entry is removed
        /// first and the key is dropped only if that works; otherwise an error is logged and the
        /// key stays. With duplicate key 7, only the first entry leaves the list and the second
        /// stays there without a lookup.
        /// </summary>
        public void RemoveAnnounce(UInt16 key)
        {
            if (m_AnnounceDic != null && m_AnnounceDic.ContainsKey(key))
            {
                if (m_AnnounceList.Remove(m_AnnounceDic[key]))
                {
                    m_AnnounceDic.Remove(key);
                }
                else
                {
                    UnityEngine.Debug.LogError("StarShowOfficeAnnounce.RemoveAnnounce Remove fail");
                }
            }
        }
    }

    /// <summary>
    /// Office announcement entry: the base fields plus a duration in seconds and costs keyed by
    /// item id.
    /// </summary>
    public class StarShowOfficeAnnounceInfo : StarShowAnnounceBase
    {
        //时长 秒
        public int m_nDuration;
        //消耗
        public List<RewardItemElem> m_Cost;
        //消耗字典
        public Dictionary<uint, RewardItemElem> m_CostDic;
        //key
        public ushort m_Key;

        public StarShowOfficeAnnounceInfo()
        {
        }

        /// <summary>
        /// After the base fields comes an int duration, then two separate count-prefixed runs of
        /// RewardItemElem. Both runs go into the same m_Cost and m_CostDic, so after decoding they
        /// cannot be told apart.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_nDuration = DataIn.GetInt();
            m_Cost = new List<RewardItemElem>();
            m_CostDic = new Dictionary<uint, RewardItemElem>();
            RewardItemElem elem = null;
            UInt16 nCount = DataIn.GetUShort();
            for (UInt16 i = 0; i < nCount; ++i)
            {
                elem = new RewardItemElem();
                elem.doDecode(DataIn);
                m_Cost.Add(elem);
                // The dictionary keeps the first element per ItemId. If item 101 appears in both
                // runs, GetCostCount(101) reports only the first element's Count, while m_Cost
                // holds both.
                if (!m_CostDic.ContainsKey(elem.ItemId))
                {
                    m_CostDic.Add(elem.ItemId, elem);
                }
            }
            // Second count, read only after the first run is fully consumed.
            nCount = DataIn.GetUShort();
            for (UInt16 i = 0; i < nCount; ++i)
            {
                elem = new RewardItemElem();
                elem.doDecode(DataIn);
                m_Cost.Add(elem);
                if (!m_CostDic.ContainsKey(elem.ItemId))
                {
                    m_CostDic.Add(elem.ItemId, elem);
                }
            }
        }

        /// <summary>
        /// A guide entry gets the largest int duration and no costs, so GetCostCount then returns 0
        /// for every id.
        /// </summary>
        public override void InitGuide()
        {
            base.InitGuide();
            m_nDuration = int.MaxValue;
            m_Cost = null;

            m_CostDic = null;
        }

        /// <summary>
        /// Returns 0 when the cost dictionary is null, the id is absent or its entry is null;
        /// otherwise it returns that element's Count.
        /// </summary>
        public int GetCostCount(uint id)
        {
            if (m_CostDic != null && m_CostDic.ContainsKey(id) && m_CostDic[id] != null)
            {
                return m_CostDic[id].Count;
            }
            return 0;
        }

        /// <summary>
        /// Comparison for sorting. Nulls go last and International goes before other types. Equal
        /// types, and any two non-International types, compare as 0. For example, [a
        /// non-International entry, an International entry, null] sorts to International,
        /// non-International, null.
        /// </summary>
        public static int CompareByType(StarShowOfficeAnnounceInfo a, StarShowOfficeAnnounceInfo b)
        {
            if (a == null)
            {
                return 1;
            }

            if (b == null)
            {
                return -1;
            }

            if (a.m_nType == b.m_nType)
            {
                return 0;
            }

            if (a.m_nType == StarShowAnnType.International)
            {
                return -1;
            }

            if (b.m_nType == StarShowAnnType.International)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// The player's own announcements: two count bytes, then a ushort-prefixed array of entries.
    /// </summary>
    public class StarShowMyAnnounce
    {
        public byte m_nExecutingNum;
        public byte m_nMaxExecuteNum;
        public StarShowMyAnnounceInfo[] m_AnnounceInfoArr;

        public StarShowMyAnnounce()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nExecutingNum = DataIn.GetByte();
            m_nMaxExecuteNum = DataIn.GetByte();
            // The array is sized from the ushort count read here, so a count of 0 gives an empty
            // array and the loop reads nothing more.
            m_AnnounceInfoArr = new StarShowMyAnnounceInfo[DataIn.GetUShort()];
            for (int i = 0, iMax = m_AnnounceInfoArr.Length; i < iMax; ++i)
            {
                m_AnnounceInfoArr[i] = new StarShowMyAnnounceInfo();
                m_AnnounceInfoArr[i].doDecode(DataIn);
            }
        }
    }

    /// <summary>
    /// Rank reward tier: an index plus two rewards. The setters are private, so only DoDecode fills
    /// them.
    /// </summary>
    public class StarShowRankRewardInfo : IStarShowRankInfo
    {
        private uint m_Index;
        private IRewardBase m_SelectedReward;
        private IRewardBase m_FansReward;

        public StarShowRankRewardInfo()
        {
        }

        public uint Index
        {
            get { return m_Index; }
            private set { m_Index = value; }
        }

        public IRewardBase SelectedReward
        {
            get { return m_SelectedReward; }
            private set { m_SelectedReward = value; }
        }

        public IRewardBase FansReward
        {
            get { return m_FansReward; }
            private set { m_FansReward = value; }
        }

        /// <summary>
        /// Reads the uint index, then the selected reward, then the fans reward, each as a full
        /// RewardItem. With a null buffer it returns false and leaves the fields unchanged.
        /// </summary>
        public bool DoDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                RewardItem reward = null;

                Index = DataIn.GetUInt();
                reward = new RewardItem();
                reward.doDecode(DataIn);
                SelectedReward = reward;
                reward = new RewardItem();
                reward.doDecode(DataIn);
                FansReward = reward;

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The player's own announcement entry: the base fields plus an id string, a friend count, a
    /// duration and a rarity flag.
    /// </summary>
    public class StarShowMyAnnounceInfo : StarShowAnnounceBase
    {
        public string m_Id;
        public byte m_nFriendCount;
        //秒
        public uint m_nDuration;
        //是否有稀有度
        public bool m_HasRare;

        public StarShowMyAnnounceInfo()
        {
        }

        /// <summary>
        /// The fields after the base are read in this order: prefixed string id, byte friend count,
        /// uint duration, bool rare flag.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_Id = DataIn.GetPerfixString();
            m_nFriendCount = DataIn.GetByte();
            m_nDuration = DataIn.GetUInt();
            m_HasRare = DataIn.GetBool();
        }

        /// <summary>
        /// Guide values are one friend, the largest uint duration and no rarity; the other fields
        /// keep whatever they held.
        /// </summary>
        public override void InitGuide()
        {
            base.InitGuide();
            m_nFriendCount = 1;
            m_nDuration = UInt32.MaxValue;
            m_HasRare = false;
        }
    }

    /// <summary>
    /// Mall entry extending MallExchangeInfoBase with a fashion id and an index; doDecode does not
    /// read the index.
    /// </summary>
    public class StarShowMallInfo : PrideLor.Client.Network.Mall.MallExchangeInfoBase
    {
        //要学习通告的服装ID 不是道具ID
        public UInt32 m_nFashion;
        public UInt32 m_Index;

        public StarShowMallInfo()
        {
        }

        /// <summary>
        /// After the base decode, an int is read and cast into the inherited m_nGoldCoin,
        /// overwriting it. In the default unchecked context, -1 becomes 4294967295. The fashion
        /// uint is read after it.
        /// </summary>
        public override void DoDecode(NetReadBuffer DataIn)
        {
            base.DoDecode(DataIn);
            m_nGoldCoin = (UInt32)DataIn.GetInt();
            m_nFashion = DataIn.GetUInt();
        }
    }

    /// <summary>
    /// Agent settings stored in three fields: a cloth id byte, a greeting flag and a greeting id
    /// byte.
    /// </summary>
    public class StarShowAgentInfo
    {
        //经纪人Id对应ClothFashion 里作为经纪人时服装Id
        public byte m_nAgentClothId;
        //是否需要问候语
        public bool m_NeedGreet;
        public byte m_nGreetId;

        public StarShowAgentInfo()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nAgentClothId = DataIn.GetByte();
            m_NeedGreet = DataIn.GetBool();
            m_nGreetId = DataIn.GetByte();
        }
    }

    /// <summary>
    /// Received moment record: the sender's uint id followed by an int affinity value.
    /// </summary>
    public class StarShowMomentReceiveInfo
    {
        //发送者ID
        public UInt32 m_nFriendID;
        //发送者友好度
        public Int32 m_nPrivity;

        public StarShowMomentReceiveInfo()
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nFriendID = DataIn.GetUInt();
            m_nPrivity = DataIn.GetInt();
        }
    }

    /// <summary>
    /// Sign-up and standing snapshot: a title, flags, flower and like totals, ranking figures and
    /// three count-prefixed lists.
    /// </summary>
    public class StarShowSignInfo
    {
        public String m_StrTitle;
        public bool m_IsSignUp;
        public bool m_HasRewards;

        //Byte
        public byte m_nPopularityID;
        //总鲜花数
        public int m_nTotalFlowers;
        //鲜花上限
        public int m_nMaxFlowers;
        //总点赞数
        public int m_nTotalLikes;
        //点赞上限
        public int m_nMaxLikes;
        //本人已完成的节目数
        public int m_nFinishedVarietyCount;
        //唱跳台等级
        public byte m_nVarietyLevel;
        //最大演出数
        public int m_nMaxVarietyCount;

        //排名
        public uint m_nMyRank;
        public uint m_nMyScore;
        //上一名RoleID
        public uint m_nPreRoleID;
        public uint m_nPreScore;
        //榜头名RoleID
        public uint m_nFirstRoleID;
        public uint m_nFirstScore;

        public ushort m_nMacIdolCount;

        //UINT16 	nClothGroupCount 自己解锁的模特装套装数量
        public List<PrideLor.Client.Network.Item.ClothGroupItemInfo> m_ClothList;

        //UINT16 nUnlockActionCount
        //BYTE[nUnlockActionCount]
        public List<byte> m_SetUnlockActionsList;

        //UINT16 nActionRankCount  
        //StarShowActionRank[nActionRankCount]
        public List<StarShowActionInfo> m_SetActionsList;


        public StarShowSignInfo()
        {
        }

        /// <summary>
        /// Reads every field in declaration order with no null check on DataIn, and returns true
        /// once the whole record has been read.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            m_StrTitle = DataIn.GetPerfixString();
            m_IsSignUp = DataIn.GetBool();
            m_HasRewards = DataIn.GetBool();

            m_nPopularityID = DataIn.GetByte();
            m_nTotalFlowers = DataIn.GetInt();
            m_nMaxFlowers = DataIn.GetInt();
            m_nTotalLikes = DataIn.GetInt();
            m_nMaxLikes = DataIn.GetInt();
            m_nFinishedVarietyCount = DataIn.GetInt();
            m_nVarietyLevel = DataIn.GetByte();
            m_nMaxVarietyCount = DataIn.GetInt();

            m_nMyRank = DataIn.GetUInt();
            m_nMyScore = DataIn.GetUInt();
            m_nPreRoleID = DataIn.GetUInt();
            m_nPreScore = DataIn.GetUInt();
            m_nFirstRoleID = DataIn.GetUInt();
            m_nFirstScore = DataIn.GetUInt();

            // A plain ushort value, separate from the cloth group count read right after it.
            m_nMacIdolCount = DataIn.GetUShort();

            PrideLor.Client.Network.Item.ClothGroupItemInfo macInfo = null;
            // Each of the three lists is prefixed by its own ushort count, so each holds at most
            // 65535 items, and a count of 0 gives an empty list.
            UInt16 count = DataIn.GetUShort();
            m_ClothList = new List<Network.Item.ClothGroupItemInfo>();
            for (int i = 0; i < count; ++i)
            {
                macInfo = new Network.Item.ClothGroupItemInfo();
                macInfo.DoDecode(DataIn);
                m_ClothList.Add(macInfo);
            }

            count = DataIn.GetUShort();
            m_SetUnlockActionsList = new List<byte>();
            for (int i = 0; i < count; ++i)
            {
                // Each unlocked action is a single byte.
                m_SetUnlockActionsList.Add(DataIn.GetByte());
            }

            count = DataIn.GetUShort();
            m_SetActionsList = new List<StarShowActionInfo>();
            for (int i = 0; i < count; ++i)
            {
                StarShowActionInfo actionInfo = new StarShowActionInfo();
                actionInfo.doDecode(DataIn);
                m_SetActionsList.Add(actionInfo);
            }

            return true;
        }
    }
}
