/*
 * Decodes and encodes the client's star-show network messages. Server-to-client classes override
 * doDecode and read their fields from a NetReadBuffer in a fixed order. Nested records (dress
 * info, idol and fan entries, actions, popularity entries, shop items) are handed to those helper
 * classes' own decode methods, which keep reading from the same buffer, so every read must match
 * the sender's layout exactly. Client-to-server classes override doEncode and write their request
 * fields; several write nothing at all. Most nested lists are created only when null and then
 * appended to, and most server-to-client classes expose a static CreateMsg that returns a fresh
 * instance.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Network.StarShow
{
    /*
    * Dress 报名信息结构
    */
    public class StarShowDressInfo
    {
        public uint m_nRoleID;
        private string m_strTitle = string.Empty; // 报名展示的头衔
        /// <summary>
        /// The raw state byte as received; State casts it to StarShowState without a range check,
        /// so a byte that matches no named member still comes back as an enum value.
        /// </summary>
        private byte m_nState;
        public StarShowState State
        {
            get { return (StarShowState)m_nState; }
        }

        /// <summary>
        /// 当前作品名称
        /// </summary>
        public string Title
        {
            get { return m_strTitle; }
        }
        private bool m_IsOnline;
        public bool IsOnline
        {
            get { return m_IsOnline; }
        }

        /// <summary>
        /// Stays null until doDecode runs for the first time; ClothList hands out this same list,
        /// not a copy.
        /// </summary>
        private List<ClothGroupItemInfo> m_ClothList;
        /// <summary>
        /// 当前穿着服装
        /// </summary>
        public List<ClothGroupItemInfo> ClothList
        {
            get { return m_ClothList; }
        }

        public List<StarShowActionInfo> m_UsingActionsList;// 当前动作

        /// <summary>
        /// Wire order is role ID (uint), title (prefixed string), state byte, online flag, then a
        /// ushort-counted cloth-group list and a ushort-counted action list. Every later read
        /// depends on the earlier ones, so reordering any of them misaligns all the fields that
        /// follow.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strTitle = DataIn.GetPerfixString();
            m_nState = DataIn.GetByte();
            m_IsOnline = DataIn.GetBool();
            // The list is created only when absent, so decoding twice into the same instance
            // appends the second set of clothes after the first rather than replacing it.
            if (null == m_ClothList)
                m_ClothList = new List<ClothGroupItemInfo>();
            // The count is an unsigned 16-bit value, so 0 to 65535 entries; a count of 0 leaves an
            // empty, non-null list.
            ushort usCloth = DataIn.GetUShort();
            for (int i = 0; i < usCloth; i++)
            {
                ClothGroupItemInfo info = new ClothGroupItemInfo();
                info.DoDecode(DataIn);
                m_ClothList.Add(info);
            }
            
            if (null == m_UsingActionsList)
                m_UsingActionsList = new List<StarShowActionInfo>();
            // The same local is reused for the action count; the cloth count has already been used
            // up by the loop above.
            usCloth = DataIn.GetUShort();
            for (int i = 0; i < usCloth; i++)
            {
                StarShowActionInfo info = new StarShowActionInfo();
                // Each action reads its ID byte, duration byte and voice string from the shared
                // buffer, advancing it for the next entry.
                info.doDecode(DataIn);
                m_UsingActionsList.Add(info);
            }
            
        }
    }

    /*
    * Idol 在线 结构
    */
    public class StarShowIdolOnlineInfo
    {
        public uint m_nRoleId;
        public string m_strRoleName = string.Empty;
        /// <summary>
        /// Starts as female, so an instance that was never decoded, or was built without a sex,
        /// reports IsBoy as false.
        /// </summary>
        private byte m_nSex = (byte)Sex_Type.Female;
        public uint m_nRank;
        public uint m_nScore;
        /// <summary>
        /// Zero means the idol is online; IsOnline is derived from this value alone.
        /// </summary>
        public uint m_nOfflineTime;
        /// <summary>
        /// A signed 16-bit value read with GetShort, so the largest count it can hold is 32767.
        /// </summary>
        public short m_nFunsCount;
        public int m_nPraise;
        public int m_nFlower;
        public bool IsBoy
        {
            get { return (byte)Sex_Type.Male == m_nSex; }
        }
        public List<ClothGroupItemInfo> m_ClothList;

        /// <summary>
        /// Reads role ID, name, sex, rank, score, offline time, fan count, praise and flower, then
        /// a ushort-counted cloth list. It returns true whatever was read, so callers cannot learn
        /// anything from the result.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nRank = DataIn.GetUInt();
            m_nScore = DataIn.GetUInt();
            m_nOfflineTime = DataIn.GetUInt();
            m_nFunsCount = DataIn.GetShort();
            m_nPraise = DataIn.GetInt();
            m_nFlower = DataIn.GetInt();

            // Created only when null, so a repeated decode into the same instance appends cloth
            // entries after the existing ones.
            if (null == m_ClothList)
                m_ClothList = new List<ClothGroupItemInfo>();
            ClothGroupItemInfo cloth = null;
            ushort usCount = DataIn.GetUShort();
            for (int i = 0; i < usCount; i++)
            {
                cloth = new ClothGroupItemInfo();
                cloth.DoDecode(DataIn);
                m_ClothList.Add(cloth);
            }

            return true;
        }
        public bool IsOnline
        {
            get
            {
                // Example: an offline time of 0 gives true; any nonzero value, such as 3600, gives
                // false.
                return 0 == m_nOfflineTime;
            }
        }

        /// <summary>
        /// Builds an idol from fixed sample values rather than from the network: role ID 100, rank
        /// 10, score 18000, offline time 0 (so IsOnline is true), and 100 each for fan count,
        /// praise and flower. Only the sex and the cloth list come from the caller.
        /// </summary>
        public static StarShowIdolOnlineInfo Create(bool isBoy, List<ClothGroupItemInfo> cloth)
        {
            StarShowIdolOnlineInfo info = new StarShowIdolOnlineInfo();
            info.m_nRoleId = 100;
            info.m_strRoleName = "Rose";
            if (isBoy)
                info.m_nSex = (byte)Sex_Type.Male;
            else
                info.m_nSex = (byte)Sex_Type.Female;

            info.m_nRank = 10;
            info.m_nScore = 18000;
            info.m_nOfflineTime = 0;
            info.m_nFunsCount = 100;
            info.m_nPraise = 100;
            info.m_nFlower = 100;
            // The caller's list is stored by reference, so later changes the caller makes to it
            // show up in this info.
            info.m_ClothList = cloth;
           
            return info;
        }
    }

    /// <summary>
    /// 删除idol需要消耗的币种和对应的数量
    /// </summary>
    public class DeleteIdolCurrency
    {
        private byte m_nType;
        /// <summary>
        /// 对应货币类型
        /// </summary>
        public byte Type
        {
            get { return m_nType; }
        }
        private uint m_nAmount;
        /// <summary>
        /// 对应货币值
        /// </summary>
        public uint Amount
        {
            get { return m_nAmount; }
        }
        /// <summary>
        /// Reads the currency type byte before the uint amount. SyncStaticData calls this in the
        /// middle of its own read sequence, so these two reads must stay in this order.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nAmount = DataIn.GetUInt();
        }
    }
    /*
    * Star 列表 结构
    */
    public class StarShowIdolInfo
    {
        /// <summary>
        /// 在线Idol列表
        /// </summary>
        public List<StarShowIdolOnlineInfo> m_StarShowIdolOnlineInfoList;

        /// <summary>
        /// Reads a ushort count and then that many idol records, each one decoded in full by
        /// StarShowIdolOnlineInfo.doDecode before the next begins.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            // Kept across decodes, so reusing one instance accumulates idols from every response
            // it has decoded.
            if (null == m_StarShowIdolOnlineInfoList)
                m_StarShowIdolOnlineInfoList = new List<StarShowIdolOnlineInfo>();
            StarShowIdolOnlineInfo tempInfoOnline = null;
            ushort nCountOnline = DataIn.GetUShort();
            for (int i = 0; i < nCountOnline; i++)
            {
                tempInfoOnline = new StarShowIdolOnlineInfo();
                tempInfoOnline.doDecode(DataIn);
                m_StarShowIdolOnlineInfoList.Add(tempInfoOnline);
            }
            return true;
        }
        /// <summary>
        /// The returned instance has a null idol list until doDecode runs.
        /// </summary>
        public static StarShowIdolInfo Create()
        {
            StarShowIdolInfo info = new StarShowIdolInfo();


            return info;
        }
    }

    /*
    * Fun在线结构
    */
    public class StarShowFunOnlineInfo
    {
        public uint m_nRoleId;
        public string m_strRoleName = string.Empty;
        /// <summary>
        /// Has no initializer, unlike the idol record; IsBoy is true only when this byte equals
        /// Sex_Type.Male.
        /// </summary>
        private byte m_nSex;
        public bool IsBoy
        {
            get { return (byte)Sex_Type.Male == m_nSex; }
        }
        public byte m_nType;
        public bool IsSuper
        {
            // True only for a type byte of 2; StarShowFunInfo.GetGoldMasterCount counts the
            // entries for which this holds.
            get { return m_nType == 2; }
        }
        public uint m_nOfflineTime;
        public int m_nPraise;
        public int m_nFlower;
        public List<ClothGroupItemInfo> m_ClothList;

        public bool IsOnline
        {
            get
            {
                return 0 == m_nOfflineTime;
            }
        }

        /// <summary>
        /// Field order is role ID, name, sex byte, type byte, offline time, praise, flower, then
        /// the ushort-counted cloth list. Unlike the idol record, it carries no rank, score or fan
        /// count.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nType = DataIn.GetByte();
            m_nOfflineTime = DataIn.GetUInt();
            m_nPraise = DataIn.GetInt();
            m_nFlower = DataIn.GetInt();
            ClothGroupItemInfo cloth = null;
            if (null == m_ClothList)
                m_ClothList = new List<ClothGroupItemInfo>();
            ushort usCount = DataIn.GetUShort();
            for (int i = 0; i < usCount; i++)
            {
                cloth = new ClothGroupItemInfo();
                cloth.DoDecode(DataIn);
                m_ClothList.Add(cloth);
            }
        }
        /// <summary>
        /// Fills only the role ID, a sample name, and praise and flower of 10 each. The type stays
        /// 0, so IsSuper is false, and the cloth list stays null.
        /// </summary>
        public static StarShowFunOnlineInfo CreateInfo(bool glodMaster, uint roleId)
        {
            StarShowFunOnlineInfo fun = new StarShowFunOnlineInfo();
            fun.m_nRoleId = roleId;
            fun.m_strRoleName = "demo_fan";
            fun.m_nPraise = 10;
            fun.m_nFlower = 10;

            return fun;
        }
    }
    /*
    * Fun信息结构
    */
    public class StarShowFunInfo
    {
        /*
        * MaxFansCount	可容纳的Fans数量
        */
        public ushort m_nFansMaxCount;
        /// <summary>
        /// Filled by deDecode, which creates it when null and appends to it otherwise.
        /// </summary>
        public List<StarShowFunOnlineInfo> m_FunInfoList;
        /// <summary>
        /// Counts the entries whose IsSuper is true. It reads m_FunInfoList without a null check,
        /// so it must only be called after deDecode has created the list.
        /// </summary>
        public int GetGoldMasterCount()
        {
            int count = 0;
            for (int i = 0; i < m_FunInfoList.Count; ++i)
            {
                if (m_FunInfoList[i].IsSuper)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Returns the total number of fans minus the super fans, or 0 while the list is still
        /// null. Example: 5 entries, two of them with type 2, give 5 - 2 = 3.
        /// </summary>
        public int GetOrdinaryFanCount()
        {
            int count = 0;
            if (null != m_FunInfoList)
                count = m_FunInfoList.Count - GetGoldMasterCount();
            return count;
        }

        /// <summary>
        /// Reads the capacity ushort first, then a ushort count of fan records, each decoded by
        /// StarShowFunOnlineInfo.doDecode. GameMsg_S2C_StarShow_GetFunsRes calls this method.
        /// </summary>
        public void deDecode(NetReadBuffer DataIn)
        {
            m_nFansMaxCount = DataIn.GetUShort();
            if (null == m_FunInfoList)
                m_FunInfoList = new List<StarShowFunOnlineInfo>();
            StarShowFunOnlineInfo tempFun = null;
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                tempFun = new StarShowFunOnlineInfo();
                tempFun.doDecode(DataIn);
                m_FunInfoList.Add(tempFun);
            }
        }

    }

    

    /// <summary>
    /// MSG_S2C_StarShow_GetRoleSignUpInfoRes  使用
    /// </summary>
    public class StarShowClothGroupWithBriefAttr
    {
        /// <summary>
        /// Groups a cloth list, its BriefAttr and a callback that returns an IEnumerator. All three
        /// are set only here and exposed through properties with private setters, so they cannot be
        /// swapped after construction.
        /// </summary>
        public StarShowClothGroupWithBriefAttr(List<ClothGroupItemInfo> clothGroupList, BriefAttr briefAttr, CallbackReturn<System.Collections.IEnumerator> onFinishShowCloth)
        {
            this.ClothGroupList = clothGroupList;
            this.BriefAttr = briefAttr;
            OnFinishShowCloth = onFinishShowCloth;
        }

        public List<ClothGroupItemInfo> ClothGroupList { get; private set; }

        public BriefAttr BriefAttr { get; private set; }

        public CallbackReturn<System.Collections.IEnumerator> OnFinishShowCloth { get; private set; }
    }
    /*
    * 角色动作信息结构
    */
    public class StarShowRoleActionInfo
    {
        public uint m_nRoleID;
        public List<StarShowActionInfo> m_ActionList;
        public void doDecode(NetReadBuffer DataIn)
        {
            if (null == m_ActionList)
                m_ActionList = new List<StarShowActionInfo>();
        }
    }

    /*
    * 动作结构
    */
    public class StarShowActionInfo
    {
        /// <summary>
        /// These three fields are read by doDecode and written by doEncode in the same order:
        /// action ID, duration, voice ID.
        /// </summary>
        public byte m_nActionID;
        public byte m_nDuration;
        public string m_strVoiceID = string.Empty;
        public bool IsHasVoice
        {
            get
            {
                return !string.IsNullOrEmpty(m_strVoiceID) || m_strVoiceID != string.Empty;
            }
        }
        /// <summary>
        /// Each call consumes two single bytes and then a prefixed string from the buffer.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nActionID = DataIn.GetByte();
            m_nDuration = DataIn.GetByte();
            m_strVoiceID = DataIn.GetPerfixString();
        }
        /// <summary>
        /// GameMsg_C2S_StarShow_SelectActions calls this once for each chosen action, after it has
        /// written the count.
        /// </summary>
        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nActionID);
            DataOut.PutByte(m_nDuration);
            DataOut.PutString(m_strVoiceID);
        }
    }

    /*
    * 舞台人气信息
    */
    public class StarShowPopularityInfo
    {
        private bool m_IsCanReward;
        public byte m_nID;
        public RewardItem m_nReward;
        public bool IsCanReward
        {
            get { return m_IsCanReward; }
            set { m_IsCanReward = false; }
        }

        /// <summary>
        /// Reads the can-reward flag, the popularity ID, then a RewardItem. A new RewardItem is
        /// created on every decode, replacing any earlier one.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_IsCanReward = DataIn.GetBool();
            m_nID = DataIn.GetByte();
            m_nReward = new RewardItem();
            m_nReward.doDecode(DataIn);
        }
    }

    /*
        * 刷新通知
        */
    public class GameMsg_S2C_StarShow_SyncRefresh : GameMsgBase
    {
        public GameMsg_S2C_StarShow_SyncRefresh()
            : base(GameMsgType.MSG_S2C_StarShow_SyncRefresh)
        {
        }
        /// <summary>
        /// The refresh notice carries no body, so nothing is read from the buffer.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncRefresh();
        }
    }

    /*
    * 同步全局静态数据
    */
    public class GameMsg_S2C_StarShow_SyncStaticData : GameMsgBase
    {
        public uint m_nPassportId;//同意系统心动榜出场通行证
        public uint m_nFriendCardId;// 助力明星卡道具ID
        public byte m_nTermiPunishmentRate;// 单个任期内惩罚的数据（用于删除和监狱等的惩罚）
        public byte m_nMaxMomentCount;// 最多可保存的动作数量
        public int m_nMinInvitePrivity;// 频道红名
        public ushort m_nBaseLikeCount;// 成为idol基础点赞数
        public ushort m_nCurLikeCount;// 当前点赞数量
        public short m_nLikeUseItemNum;// 点赞对应的道具数量
        public short m_nFlowerUseMoney;// 送花对应的花钞数量
        public int m_nMinFashionForFlower;// 送花时最低元宝数量
        public DeleteIdolCurrency m_DeleteIdolCurrency;// 删除idol需要消耗的币种和对应的数量
        public ItemCloth_Type[] m_ClothPos;
        public uint m_refreshTimeActivity; // 活动刷新时间

        public GameMsg_S2C_StarShow_SyncStaticData()
            : base(GameMsgType.MSG_S2C_StarShow_SyncStaticData)
        {
        }
        /// <summary>
        /// Reads the ten scalar fields in declaration order, then the delete-idol currency, then a
        /// ushort-counted array of cloth positions, and last the activity refresh time. The refresh
        /// time's position in the buffer therefore depends on how long the array is.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPassportId = DataIn.GetUInt();
            m_nFriendCardId = DataIn.GetUInt();
            m_nTermiPunishmentRate = DataIn.GetByte();
            m_nMaxMomentCount = DataIn.GetByte();
            m_nMinInvitePrivity = DataIn.GetInt();
            m_nBaseLikeCount = DataIn.GetUShort();
            m_nCurLikeCount = DataIn.GetUShort();
            m_nLikeUseItemNum = DataIn.GetShort();
            m_nFlowerUseMoney = DataIn.GetShort();
            m_nMinFashionForFlower = DataIn.GetInt();
            // The currency object is reused across decodes; only its type and amount are
            // overwritten.
            if (null == m_DeleteIdolCurrency)
                m_DeleteIdolCurrency = new DeleteIdolCurrency();
            m_DeleteIdolCurrency.doDecode(DataIn);
            ushort nCount = DataIn.GetUShort();
            // The array is reallocated to exactly the received count, so positions from an earlier
            // decode never remain. Example: a count of 3 reads three bytes, and each one is cast
            // to ItemCloth_Type without a range check.
            m_ClothPos = new ItemCloth_Type[nCount];
            for (ushort i = 0; i < nCount;++i )
            {
                m_ClothPos[i] = (ItemCloth_Type)DataIn.GetByte();
            }

            m_refreshTimeActivity = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncStaticData();
        }
    }

    /// <summary>
    /// 刷新活动限制红名
    /// </summary>
    public class GameMsg_S2C_StarShow_RefreshActivityRes : GameMsgBase
    {
        public uint m_serverTime; // 服务器时间
        public uint m_refreshTime; // 刷新时间
        public int m_nMinInvitePrivity; // 频道红名
        public GameMsg_S2C_StarShow_RefreshActivityRes()
            : base(GameMsgType.MSG_S2C_StarShow_RefreshActivityRes)
        {
        }

        /// <summary>
        /// Reads server time, then refresh time, then the channel threshold, as one uint, one uint
        /// and one int.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_serverTime = DataIn.GetUInt();
            m_refreshTime = DataIn.GetUInt();
            m_nMinInvitePrivity = DataIn.GetInt();

            return true;
        }
    }

    /// <summary>
    /// 查询系统活动
    /// </summary>
    public class GameMsg_C2S_StarShow_RefreshActivity : GameMsgBase
    {
        public GameMsg_C2S_StarShow_RefreshActivity()
            : base(GameMsgType.MSG_C2S_StarShow_RefreshActivity)
        {
        }

        /// <summary>
        /// The query has no body; nothing is written.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {

            return true;
        }
    }

    /*
    * 同步商城数
    */
    public class GameMsg_S2C_StarShow_SyncShopData : GameMsgBase
    {
        public uint m_nMedalId;
        public List<StarShowMallInfo> m_InfoList;
        public GameMsg_S2C_StarShow_SyncShopData()
            : base(GameMsgType.MSG_S2C_StarShow_SyncShopData)
        {
        }
        /// <summary>
        /// Reads the medal ID and then a ushort-counted list of shop entries, each decoded by
        /// StarShowMallInfo.DoDecode.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMedalId = DataIn.GetUInt();
            ushort m_Count = DataIn.GetUShort();
            StarShowMallInfo tempInfo = null;
            // Unlike most decoders here, this creates a new list on every decode, so entries from
            // an earlier response are dropped.
            m_InfoList = new List<StarShowMallInfo>();
            for (ushort i = 0; i < m_Count; ++i)
            {
                tempInfo = new StarShowMallInfo();
                tempInfo.DoDecode(DataIn);
                m_InfoList.Add(tempInfo);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncShopData();
        }
    }

    /*
                 * 获取角色头条信息 
                 */
    public class GameMsg_C2S_StarShow_GetHeadlineInfo : GameMsgBase
    {
        public GameMsg_C2S_StarShow_GetHeadlineInfo()
            : base(GameMsgType.MSG_C2S_StarShow_GetHeadlineInfo)
        {
        }
        /// <summary>
        /// The request has no body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /*
    * 获取角色头条信息返回 
    */
    public class GameMsg_S2C_StarShow_GetHeadlineInfoRes : GameMsgBase
    {
        public StarShowHeadlineInfo m_HeadlineInfo;
        public GameMsg_S2C_StarShow_GetHeadlineInfoRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A fresh headline object is created on every decode and fills itself from the rest of
            // the buffer.
            m_HeadlineInfo = new StarShowHeadlineInfo();
            m_HeadlineInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetHeadlineInfoRes();
        }
    }
    /*
    * 获取报名列表
    */
    public class GameMsg_C2S_StarShow_GetSignUpInfo : GameMsgBase
    {
        public GameMsg_C2S_StarShow_GetSignUpInfo()
            : base(GameMsgType.MSG_C2S_StarShow_GetSignUpInfo)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    /*
    * 获取报名列表返回
    */
    public class GameMsg_S2C_StarShow_GetSignUpInfoRes : GameMsgBase
    {
        public StarShowSignInfo m_StarShowSignInfo;
        public GameMsg_S2C_StarShow_GetSignUpInfoRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes)
        {
        }
        /// <summary>
        /// Decodes into the existing sign-up info when there is one, otherwise creates it first;
        /// the whole body is delegated.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null == m_StarShowSignInfo)
                m_StarShowSignInfo = new StarShowSignInfo();
            m_StarShowSignInfo.doDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetSignUpInfoRes();
        }
    }
    /*
    * 获取一个报名信息
    */
    public class GameMsg_C2S_StarShow_GetRoleSignUpInfo : GameMsgBase
    {
        public uint m_nRoleID;
        public GameMsg_C2S_StarShow_GetRoleSignUpInfo()
            : base(GameMsgType.MSG_C2S_StarShow_GetRoleSignUpInfo)
        {
        }
        /// <summary>
        /// The body is the role ID alone, as one uint.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    }
    /*
    * 获取一个报名信息返回
    */
    public class GameMsg_S2C_StarShow_GetRoleSignUpInfoRes : GameMsgBase
    {
        public StarShowDressInfo  m_StarShowDressInfo;
        public GameMsg_S2C_StarShow_GetRoleSignUpInfoRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetRoleSignUpInfoRes)
        {
        }
        /// <summary>
        /// Delegates the whole body to StarShowDressInfo.doDecode. Because the dress info is kept,
        /// reusing this message instance appends to its cloth and action lists.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null == m_StarShowDressInfo)
                m_StarShowDressInfo = new StarShowDressInfo();
            m_StarShowDressInfo.doDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetRoleSignUpInfoRes();
        }
    }
    /*
    * 获取idol列表
    */
    public class GameMsg_C2S_StarShow_GetIdols : GameMsgBase
    {
        public GameMsg_C2S_StarShow_GetIdols()
            : base(GameMsgType.MSG_C2S_StarShow_GetIdols)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    /*
    * 获取idol列表返回
    */
    public class GameMsg_S2C_StarShow_GetIdolsRes : GameMsgBase
    {
        public StarShowIdolInfo m_StarShowIdolDetail;
        public GameMsg_S2C_StarShow_GetIdolsRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetIdolsRes)
        {
        }
        /// <summary>
        /// Delegates to StarShowIdolInfo.doDecode, whose idol list keeps growing if this instance
        /// is decoded more than once.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null == m_StarShowIdolDetail)
                m_StarShowIdolDetail = new StarShowIdolInfo();
            m_StarShowIdolDetail.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetIdolsRes();
        }
    }
    /*
    * 取消idol角色
    */
    public class GameMsg_C2S_StarShow_DeleteIdol : GameMsgBase
    {
        public uint m_nIdolRoleID;
        public GameMsg_C2S_StarShow_DeleteIdol()
            : base(GameMsgType.MSG_C2S_StarShow_DeleteIdol)
        {
        }
        /// <summary>
        /// Sends the target idol's role ID as a single uint.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIdolRoleID);
            return true;
        }
    }
    /*
    * 取消idol返回
    */
    public class GameMsg_S2C_StarShow_DeleteIdolRes : GameMsgBase
    {
        public byte m_nResult;
        public uint m_nIdolRoleID;
        public GameMsg_S2C_StarShow_DeleteIdolRes()
            : base(GameMsgType.MSG_S2C_StarShow_DeleteIdolRes)
        {
        }
        /// <summary>
        /// The result byte comes before the role ID and is kept as a raw byte.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_nIdolRoleID = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_DeleteIdolRes();
        }
    }
    /*
    * 获取推荐idol列表
    */
    public class GameMsg_C2S_StarShow_GetSuggestIdol : GameMsgBase
    {
        public byte m_nSuggestType;
        /// <summary>
        /// Write-only: it stores the enum as a byte, so an enum value above 255 would be truncated
        /// to its low byte.
        /// </summary>
        public EStarShowSuggestType SuggestType
        {
            set { m_nSuggestType = (byte)value; }
        }
        public byte m_nMaxCount;
        public GameMsg_C2S_StarShow_GetSuggestIdol()
            : base(GameMsgType.MSG_C2S_StarShow_GetSuggestIdol)
        {
        }
        /// <summary>
        /// Writes the suggest type and then the maximum count, one byte each, so a request can ask
        /// for at most 255 idols.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nSuggestType);
            DataOut.PutByte(m_nMaxCount);
            return true;
        }
    }
    /*
    * 获取推荐idol列表返回
    */
    public class GameMsg_S2C_StarShow_GetSuggestIdolRes : GameMsgBase
    {
        public byte m_nSuggestType;
        public List<StarShowIdolOnlineInfo> m_listIdols;
        public GameMsg_S2C_StarShow_GetSuggestIdolRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetSuggestIdolRes)
        {
        }
        /// <summary>
        /// Reads the suggest type byte, then a ushort-counted list of idol records in the same
        /// layout used by GetIdolsRes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSuggestType = DataIn.GetByte();
            // The list is kept across decodes, so a reused instance accumulates idols.
            if (null == m_listIdols)
                m_listIdols = new List<StarShowIdolOnlineInfo>();
            StarShowIdolOnlineInfo tempIdol = null;
            ushort usCount = DataIn.GetUShort();
            for (int i = 0; i < usCount; ++i)
            {
                tempIdol = new StarShowIdolOnlineInfo();
                tempIdol.doDecode(DataIn);
                m_listIdols.Add(tempIdol);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetSuggestIdolRes();
        }
    }
    /*
    * 获取Fun列表
    */
    public class GameMsg_C2S_StarShow_GetFuns : GameMsgBase
    {
        public GameMsg_C2S_StarShow_GetFuns()
            : base(GameMsgType.MSG_C2S_StarShow_GetFans)
        {
        }
        /// <summary>
        /// The request has no body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    /*
    * 获取Fun列表返回
    */
    public class GameMsg_S2C_StarShow_GetFunsRes : GameMsgBase
    {
        public StarShowFunInfo m_StarShowFunInfo;
        public GameMsg_S2C_StarShow_GetFunsRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetFansRes)
        {
        }
        /// <summary>
        /// Creates the fan info when absent and hands the whole body to its deDecode method.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null == m_StarShowFunInfo)
                m_StarShowFunInfo = new StarShowFunInfo();
            m_StarShowFunInfo.deDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetFunsRes();
        }
    }
    /*
    * 支持
    */
    public class GameMsg_C2S_StarShow_Support : GameMsgBase
    {
        public byte m_nSupportType;
        public uint m_nSupportRoleId;
        public short m_nCount;
        public GameMsg_C2S_StarShow_Support()
            : base(GameMsgType.MSG_C2S_StarShow_Support)
        {
        }
        /// <summary>
        /// Writes the support type byte, the target role ID, and a signed 16-bit count, so the
        /// largest count that can be sent is 32767.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nSupportType);
            DataOut.PutUInt(m_nSupportRoleId);
            DataOut.PutShort(m_nCount);
            return true;
        }
    }
    /*
    * 支持返回
    */
    public class GameMsg_S2C_StarShow_SupportRes : GameMsgBase
    {
        public byte m_nResult;
        /// <summary>
        /// The enum properties below cast raw bytes without validation; unknown values pass through
        /// unchanged.
        /// </summary>
        public EStarShowSupportRes SupportRes
        {
            get { return (EStarShowSupportRes)m_nResult; }
        }
        public bool m_bFun;
        public byte m_nFunType;
        public EStarShowSupportType SupportType
        {
            get { return (EStarShowSupportType)m_nSupportType; }
        }
        public EStarShowFunType FunType
        {
            get { return (EStarShowFunType)m_nFunType; }
        }
        public byte m_nSupportType;
        public uint m_nSupportRoleID;
        public int m_nChangeScore;
        public int m_nExtraValue;
        public GameMsg_S2C_StarShow_SupportRes()
            : base(GameMsgType.MSG_S2C_StarShow_SupportRes)
        {
        }
        /// <summary>
        /// Wire order is result, fan flag, fan type, support type, role ID, score change, extra
        /// value. The fields are declared in a different order, so follow this method, not the
        /// declarations, when changing the layout.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_bFun = DataIn.GetBool();
            m_nFunType = DataIn.GetByte();
            m_nSupportType = DataIn.GetByte();
            m_nSupportRoleID = DataIn.GetUInt();
            m_nChangeScore = DataIn.GetInt();
            m_nExtraValue = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SupportRes();
        }
    }
    /*
    * 同步动作
    */
    public class GameMsg_S2C_StarShow_SyncActions : GameMsgBase
    {
        public Dictionary<uint, List<StarShowActionInfo>> m_StarShowActionInfoDic;
        public GameMsg_S2C_StarShow_SyncActions()
            : base(GameMsgType.MSG_S2C_StarShow_SyncActions)
        {
        }
        /// <summary>
        /// Reads a ushort count of roles; for each role, a uint role ID and then a ushort-counted
        /// action list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The dictionary is kept across decodes, so a role ID already present from an earlier
            // decode makes Add throw.
            if (null == m_StarShowActionInfoDic)
                m_StarShowActionInfoDic = new Dictionary<uint, List<StarShowActionInfo>>();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                uint nRoleID = DataIn.GetUInt();
                ushort usAction = DataIn.GetUShort();
                // Each role gets its own new list, so no two roles ever share action entries.
                List<StarShowActionInfo> tempInfo = new List<StarShowActionInfo>();
                StarShowActionInfo tempAction = null;
                for (int j = 0; j < usAction; j++)
                {
                    tempAction = new StarShowActionInfo();
                    tempAction.doDecode(DataIn);
                    tempInfo.Add(tempAction);
                }
                // Dictionary.Add throws ArgumentException when a role ID repeats within one
                // message.
                m_StarShowActionInfoDic.Add(nRoleID, tempInfo);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncActions();
        }
    }
    /*
    * 解锁动作
    */
    public class GameMsg_C2S_StarShow_UnlockAction : GameMsgBase
    {
        public byte m_nActionID;
        public GameMsg_C2S_StarShow_UnlockAction()
            : base(GameMsgType.MSG_C2S_StarShow_UnlockAction)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is the single action ID byte.
            DataOut.PutByte(m_nActionID);
            return true;
        }
    }
    /*
    * 解锁动作返回
    */
    public class GameMsg_S2C_StarShow_UnlockActionRes : GameMsgBase
    {
        public byte m_nResult;
        public EStarShowUnlockActionRes Result
        {
            get { return (EStarShowUnlockActionRes)m_nResult; }
        }
        public byte m_nActionID;
        public GameMsg_S2C_StarShow_UnlockActionRes()
            : base(GameMsgType.MSG_S2C_StarShow_UnlockActionRes)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The result byte is read before the action ID; Result casts it to
            // EStarShowUnlockActionRes without a range check.
            m_nResult = DataIn.GetByte();
            m_nActionID = DataIn.GetByte();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_UnlockActionRes();
        }
    }
    /*
    * 选择动作
    */
    public class GameMsg_C2S_StarShow_SelectActions : GameMsgBase
    {
        public List<StarShowActionInfo> m_listActions;
        public GameMsg_C2S_StarShow_SelectActions()
            : base(GameMsgType.MSG_C2S_StarShow_SelectActions)
        {
        }
        /// <summary>
        /// Writes a ushort count followed by each action. When m_listActions is null nothing at all
        /// is written, not even a zero count.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != m_listActions)
            {
                // The loop uses this cast value, so the count and the body always agree. Example:
                // 65537 actions cast to 1, and only the first action is written.
                ushort nCount = (ushort)m_listActions.Count;
                DataOut.PutUShort(nCount);
                for (int i = 0; i < nCount; i++)
                {
                    m_listActions[i].doEncode(DataOut);
                }
            }
            return true;
        }
    }
    /*
    * 获取舞台人气信息
    */
    public class GameMsg_C2S_StarShow_GetPopularityInfos : GameMsgBase
    {
        public GameMsg_C2S_StarShow_GetPopularityInfos()
            : base(GameMsgType.MSG_C2S_StarShow_GetPopularityInfos)
        {
        }
        /// <summary>
        /// The request has no body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    /*
    * 获取舞台人气信息返回
    */
    public class GameMsg_S2C_StarShow_GetPopularityInfosRes : GameMsgBase
    {
        private List<StarShowPopularityInfo> m_PopularlityInfoList;

        public List<StarShowPopularityInfo> PopularityInfoList
        {
            get { return m_PopularlityInfoList; }
        }
        public GameMsg_S2C_StarShow_GetPopularityInfosRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetPopularityInfosRes)
        {
        }
        /// <summary>
        /// Reads a ushort count, then that many popularity entries. The list is created only once,
        /// so a reused instance appends entries from each response.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null == m_PopularlityInfoList)
                m_PopularlityInfoList = new List<StarShowPopularityInfo>();
            ushort nCount = DataIn.GetUShort();
            StarShowPopularityInfo tempInfo = null;
            for (int i = 0; i < nCount; i++)
            {
                tempInfo = new StarShowPopularityInfo();
                tempInfo.doDecode(DataIn);
                m_PopularlityInfoList.Add(tempInfo);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetPopularityInfosRes();
        }
    }
    /*
    * 领取舞台人气奖励
    */
    public class GameMsg_C2S_StarShow_GetPopularityRewards : GameMsgBase
    {
        public byte m_nPopularityID;
        public GameMsg_C2S_StarShow_GetPopularityRewards()
            : base(GameMsgType.MSG_C2S_StarShow_GetPopularityRewards)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is the single popularity ID byte, matching the one-byte m_nID read in
            // StarShowPopularityInfo.
            DataOut.PutByte(m_nPopularityID);
            return true;
        }
    }
    /*
    * 领取舞台人气奖励返回
    */
    public class GameMsg_S2C_StarShow_GetPopularityRewardsRes : GameMsgBase
    {
        public byte m_nResult;
        public byte m_nPopularityID;
        public GameMsg_S2C_StarShow_GetPopularityRewardsRes()
            : base(GameMsgType.MSG_S2C_StarShow_GetPopularityRewardsRes)
        {
        }
        /// <summary>
        /// Reads the result byte first, then the popularity ID the result refers to.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_nPopularityID = DataIn.GetByte();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetPopularityRewardsRes();
        }
    }
}
