/*
 * Defines the client's ranking messages. Request classes write paging and type selectors into a
 * NetWriteBuffer. Reply classes read counted lists from a NetReadBuffer into plain data holders.
 * Decoding is strictly sequential, so each DoDecode must read its fields in the order the sender
 * wrote them. Nested holders (CRankingDataInfo rows and the CRankingPlayerInfo entries inside
 * them) read their bytes from the same buffer the reply passes in, before the reply reads its next
 * field. Most list counts are single bytes (at most 255 entries), while reward, reward-item and
 * action lists use UInt16 counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.Ranking
{
	#region Ranking info
	/// <summary>
	/// Appearance data for one player shown in a ranking row, filled only by DoDecode, which
	/// CRankingDataInfo calls once per person entry.
	/// </summary>
	public class CRankingPlayerInfo
	{
		public UInt32 RoleId {get;set;}
		/// <summary> 性别 /// </summary>
		public byte Sex {get;set;}
		public byte Skin {get;set;}
		public bool IsVIP {get;set;}
		public UInt16 VIPLevel{get;set;}
		public UInt16 TransformId{get;set;}
		/// <summary>
		/// Raw bytes kept undecoded and read later through ItemPacket; null until DoDecode runs.
		/// </summary>
		public byte[] m_ItemPack;
		public byte[] m_GenePack;
		/// <summary>
		/// Builds a new NetReadBuffer over m_ItemPack on every access rather than caching one, and
		/// returns null when no item bytes have been decoded.
		/// </summary>
		public NetReadBuffer ItemPacket
		{
			get
			{	if (m_ItemPack != null)
				{
					return new NetReadBuffer(m_ItemPack);
				}
				return null;
			}
		}
		/// <summary>
		/// Same pattern as ItemPacket but over m_GenePack; null before decoding.
		/// </summary>
		public NetReadBuffer GenePacket
		{
			get
			{	if (m_GenePack != null)
				{
					return new NetReadBuffer(m_GenePack);
				}
				return null;
			}
		}
		/// <summary>
		/// Reads in this order: UInt32 role id, two bytes, a bool, two UInt16 values, then two byte
		/// blocks via GetFixLenBytes. There is no null check on dataIn; its only caller shown,
		/// CRankingDataInfo.DoDecode, passes a buffer it has already checked.
		/// </summary>
		public void DoDecode(NetReadBuffer dataIn)
		{
			RoleId = dataIn.GetUInt();
			Sex = dataIn.GetByte();
			Skin = dataIn.GetByte();
			IsVIP = dataIn.GetBool();
			VIPLevel = dataIn.GetUShort();
			TransformId = dataIn.GetUShort();
			m_ItemPack = dataIn.GetFixLenBytes();
			m_GenePack = dataIn.GetFixLenBytes();
		}
	}

	/// <summary>
	/// One ranking category as listed by GameMsg_S2C_GetRankingTypesSuc, decoded entry by entry
	/// from the shared reply buffer.
	/// </summary>
	public class CRankingTypeInfo
	{
		public byte TypeId {get;set;}
		public string TitleSprite{get;set;}
	    public bool ActiveOpen{get;set;}

        /// <summary>
        /// Starts as an empty list so DoDecode can append without a null check; if the setter
        /// assigns null, the next DoDecode would throw.
        /// </summary>
        private List<string> m_DetailColNames = new List<string>();
	    public List<string> DetailColNames
	    {
	        get
	        {
	            return m_DetailColNames;
	        }
	        set
	        {
                m_DetailColNames = value;
	        }
	    }
        public string DisplayedData1{get;set;}
        public string DisplayedData2 { get; set; }
        public bool IsRankingReady { get; set; }
		/// <summary>
		/// Returns false only when dataIn is null. Column names are appended, so decoding twice
		/// into one instance keeps the earlier names; the reply creates a new instance for each
		/// entry.
		/// </summary>
		public bool DoDecode(NetReadBuffer dataIn)
		{
			if (dataIn != null)
			{
				TypeId = dataIn.GetByte();
				TitleSprite = dataIn.GetPerfixString();
				ActiveOpen = dataIn.GetBool();
                // A byte loop index is enough because the count is itself a byte, at most 255. For
                // example, a count of 3 reads three prefixed strings before DisplayedData1.
                byte detailColNameCount = dataIn.GetByte();
                for (byte i = 0; i < detailColNameCount; i ++)
                {
                    DetailColNames.Add(dataIn.GetPerfixString());
                }
                DisplayedData1 = dataIn.GetPerfixString();
                DisplayedData2 = dataIn.GetPerfixString();
                IsRankingReady = dataIn.GetBool();
				return true; 
			}
			return false;
		}
	}

	/// <summary>
	/// One ranked row: its rank, its display strings and the players shown for it, all read in a
	/// single pass from the shared buffer.
	/// </summary>
	public class CRankingDataInfo
	{
		public UInt16 Rank {get;set;}
        public UInt32 SmallRoleId { get; set; } 
        /// <summary>
        /// Can be set only by DoDecode, which reads it last, after every person entry.
        /// </summary>
        public UInt32 CoupleID { get; private set; }

        private List<string> m_DisplayedDatas = new List<string>();
        public List<string> DisplayedDatas
        {
        	get
        	{
				return m_DisplayedDatas;
        	}
        }

        private List<CRankingPlayerInfo> m_PersonInfos = new List<CRankingPlayerInfo>();
        public List<CRankingPlayerInfo> PersonInfos
        {
        	get
        	{
				return m_PersonInfos;
        	}
        }

		/// <summary>
		/// Reads a UInt16 rank, a byte count and that many strings, a UInt32 SmallRoleId, a byte
		/// count and that many CRankingPlayerInfo blocks, then a UInt32 CoupleID. For example, with
		/// 2 display strings and 1 person it reads rank, 2, two strings, the id, 1, one player
		/// block, then CoupleID. A misread block shifts every later field. The lists are appended
		/// to, so use a fresh instance for each decode.
		/// </summary>
		public bool DoDecode(NetReadBuffer dataIn)
		{
			if( dataIn != null )
			{
                Rank = dataIn.GetUShort();
                byte displayedDataCount = dataIn.GetByte();
                for (byte i = 0; i < displayedDataCount; i++)
                {
                    m_DisplayedDatas.Add(dataIn.GetPerfixString());
                }
                SmallRoleId = dataIn.GetUInt();

                byte personInfoCount = dataIn.GetByte();
                CRankingPlayerInfo rankingPlayerInfo = null;
                for (byte i = 0; i < personInfoCount; i++)
                {
                    // A new holder for each entry keeps every list element a distinct object.
                    rankingPlayerInfo = new CRankingPlayerInfo();
                    rankingPlayerInfo.DoDecode(dataIn);
                    m_PersonInfos.Add(rankingPlayerInfo);
                }
                CoupleID = dataIn.GetUInt();
				return true;
			}
			return false;
		}
	}

    /// <summary>
    /// A reward tier bounded by LevelStart and LevelEnd, with two currency amounts and an item
    /// list; its fields can be set only through DoDecode.
    /// </summary>
    public class CRankingRewardsInfo
    {
        private int m_nBindMBill;
        public int BindMBill { get { return m_nBindMBill; } }

        private int m_Money;
        public int Money { get { return m_Money; } }

        private UInt16 m_LevelStart;
        public UInt16 LevelStart { get { return m_LevelStart; } }
        
        private UInt16 m_LevelEnd;
        public UInt16 LevelEnd { get { return m_LevelEnd; } }
        
        private List<RewardItemElem> m_RewardInfoList = new List<RewardItemElem>();
        public List<RewardItemElem> RewardInfoList { get { return m_RewardInfoList; } }

        /// <summary>
        /// Reads two ints, two UInt16 bounds, then a UInt16-counted list of RewardItemElem entries,
        /// each decoded by its own doDecode from the same buffer. Returns false only for a null
        /// buffer; the item list is appended to.
        /// </summary>
        public bool DoDecode(NetReadBuffer dataIn)
        {
            if(dataIn != null)
            {
                m_nBindMBill = dataIn.GetInt();
                m_Money = dataIn.GetInt();
                m_LevelStart = dataIn.GetUShort();
                m_LevelEnd = dataIn.GetUShort();
                
				// The count is sent as a UInt16, so the loop index is an int to cover the full
				// UInt16 count range.
				UInt16 itemCount = dataIn.GetUShort();
                RewardItemElem rewardInfo = null;
                for (int i = 0; i < itemCount; i++)
                {
                    rewardInfo = new RewardItemElem();
                    rewardInfo.doDecode(dataIn);
                    m_RewardInfoList.Add(rewardInfo);
                }
                return true;
            }
            return false;
        }
    }
	#endregion



	#region MSG
    /// <summary>
    /// Requests one page of ranking categories. The getters are private, so callers can only set
    /// the values and doEncode is their only reader.
    /// </summary>
    public class GameMsg_C2S_GetRankingTypes : GameMsgBase
    {
        public GameMsg_C2S_GetRankingTypes() : base(GameMsgType.MSG_C2S_GetRankingTypes)  {}

        public UInt16 CurrentPage { private get; set; }
        public byte PageSize { private get; set; }
        /// <summary>
        /// Writes the UInt16 CurrentPage, then the byte PageSize. A null buffer logs a warning and
        /// returns false without writing anything.
        /// </summary>
        public override bool doEncode(NetWriteBuffer dataOut)
        {
            if( dataOut != null)
            {
                dataOut.PutUShort(CurrentPage);
                dataOut.PutByte(PageSize);
                return true;
            }
            Debug.LogWarning("NetWriteBuffer is null in GameMsg_C2S_GetRankingTypes");
            return false;
        }

    }
    /// <summary>
    /// Reply holding one page of ranking categories and a Total value.
    /// </summary>
    public class GameMsg_S2C_GetRankingTypesSuc : GameMsgBase
    {
		public GameMsg_S2C_GetRankingTypesSuc() : base(GameMsgType.MSG_S2C_GetRankingTypesSuc) {}

		public UInt16 Total { get; private set; }
		public UInt16 CurrentPage {get;set;}
        private List<CRankingTypeInfo> m_RankingTypeInfos = new List<CRankingTypeInfo>();
        public List<CRankingTypeInfo> RankingTypeInfos
        {
        	get
        	{
				return m_RankingTypeInfos;
        	}
        }

		/// <summary>
		/// Reads CurrentPage before Total, which is the reverse of the order the properties are
		/// declared in, then a byte-counted list. An entry whose DoDecode returns false is logged
		/// with its index and not added.
		/// </summary>
		public override bool doDecode(NetReadBuffer dataIn)
		{
            if (dataIn != null)
            {
                CurrentPage = dataIn.GetUShort();
                Total = dataIn.GetUShort();
                byte rankingTypeCount = dataIn.GetByte();
                CRankingTypeInfo rankingTypeInfo = null;
                for (byte i = 0; i < rankingTypeCount; i++)
                {
                	rankingTypeInfo = new CRankingTypeInfo();
                	if (rankingTypeInfo.DoDecode(dataIn))
                	{
						m_RankingTypeInfos.Add(rankingTypeInfo);
                	}
                	else
                	{
						Debug.LogWarning("The " + i + "th CRankingTypeInfo decode false");
                	}
                }
				return true;
            }
			Debug.LogWarning("NetReadBuffer is null in GameMsg_S2C_GetRankingTypesSuc");
			return false;
		}

        /// <summary>
        /// Factory that returns a new, empty reply typed as GameMsgBase, with its list ready for
        /// doDecode to fill.
        /// </summary>
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetRankingTypesSuc(); }
    }

    /// <summary>
    /// Requests a page of rows for one ranking. The selector values have private getters, so
    /// outside code can only set them.
    /// </summary>
    public class GameMsg_C2S_GetRankingDatas : GameMsgBase
    {
        public GameMsg_C2S_GetRankingDatas() : base(GameMsgType.MSG_C2S_GetRankingDatas) { }

        public byte TypeId { private get; set; }
        public byte RankingDetailType { private get; set; }
        public UInt16 CurrentPage { private get; set; }
        public byte PageSize { private get; set; }
        /// <summary>
        /// Writes TypeId, RankingDetailType, CurrentPage as a UInt16, then PageSize: five bytes in
        /// all (1 + 1 + 2 + 1).
        /// </summary>
        public override bool doEncode(NetWriteBuffer dataOut)
        {
            if(dataOut != null)
            {
                dataOut.PutByte(TypeId);
                dataOut.PutByte(RankingDetailType);
                dataOut.PutUShort(CurrentPage);
                dataOut.PutByte(PageSize);
                return true;
            }
            Debug.LogWarning("NetWriteBuffer is null in GameMsg_C2S_GetRankingDatas");
            return false;
        }
    }

    /// <summary>
    /// Reply with a page of CRankingDataInfo rows plus MyRanking and Total values.
    /// </summary>
    public class GameMsg_S2C_GetRankingDatasSuc : GameMsgBase
    {
		public GameMsg_S2C_GetRankingDatasSuc() : base(GameMsgType.MSG_S2C_GetRankingDatasSuc) {}

        public UInt16 MyRanking { get; private set; }
        public UInt16 Total { get; private set; }
		public UInt16 CurrentPage {get;set;}
        private List<CRankingDataInfo> m_RankingDataInfos = new List<CRankingDataInfo>();
        public List<CRankingDataInfo> RankingDatas
        {
        	get
        	{
				return m_RankingDataInfos;
        	}
        }
		/// <summary>
		/// Reads MyRanking, CurrentPage and Total as UInt16 values, then a byte count of rows. The
		/// bool returned by each row's DoDecode is not checked, and every row is added.
		/// </summary>
		public override bool doDecode(NetReadBuffer dataIn)
		{
            if (dataIn != null)
            {
                MyRanking = dataIn.GetUShort();
                CurrentPage = dataIn.GetUShort();
                Total = dataIn.GetUShort();
                byte cRankingDataInfoCount = dataIn.GetByte();
                CRankingDataInfo rankingDataInfo = null;
                for(byte i = 0; i < cRankingDataInfoCount; i ++)
                {
                    rankingDataInfo = new CRankingDataInfo();
                    rankingDataInfo.DoDecode(dataIn);
                    m_RankingDataInfos.Add(rankingDataInfo);
                }
				return true;
            }
			Debug.LogWarning("NetReadBuffer is null in GameMsg_S2C_GetRankingDatasSuc");
			return false;
		}

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetRankingDatasSuc(); }
    }

    /// <summary>
    /// Requests reward info for a single ranking TypeId, sent as one byte.
    /// </summary>
    public class GameMsg_C2S_GetRankingRewardInfo : GameMsgBase
    {
        public GameMsg_C2S_GetRankingRewardInfo() : base(GameMsgType.MSG_C2S_GetRankingRewardInfo) { }

        public byte TypeId { private get; set; }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutByte(TypeId);
                return true;
            }
            Debug.LogWarning("NetWriteBuffer is null in GameMsg_C2S_GetRankingRewardInfo");
            return false;
        }
    }

    /// <summary>
    /// Public fields start as empty strings and an empty list, so a reader sees empty values if
    /// decoding never ran.
    /// </summary>
    public class GameMsg_S2C_GetRankingRewardInfoSuc : GameMsgBase
    {
        public string m_RewardRules = string.Empty;
        public string m_IntegralRules = string.Empty;
        public List<CRankingRewardsInfo> m_RewardsInfoList = new List<CRankingRewardsInfo>();
        public GameMsg_S2C_GetRankingRewardInfoSuc() : base(GameMsgType.MSG_S2C_GetRankingRewardInfoSuc) { }

        /// <summary>
        /// Reads two prefixed rule strings, then a UInt16 count of CRankingRewardsInfo tiers, each
        /// decoding its own item list from the same buffer.
        /// </summary>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                m_RewardRules = dataIn.GetPerfixString();
                m_IntegralRules = dataIn.GetPerfixString();

                UInt16 rewardInfoCount = dataIn.GetUShort();
                CRankingRewardsInfo rewardInfo = null;
                for (int i = 0; i < rewardInfoCount; i++)
                {
                    rewardInfo = new CRankingRewardsInfo();
                    rewardInfo.DoDecode(dataIn);
                    m_RewardsInfoList.Add(rewardInfo);
                }

                return true;
            }

            Debug.LogWarning("NetReadBuffer is null in GameMsg_S2C_GetRankingRewardInfoSuc");
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetRankingRewardInfoSuc(); }
    }

    /// <summary>
    /// 热恋冠军 MSG_C2S_GetTopOneInfo
    /// </summary>
    public class GameMSG_C2S_GetTopOneInfo : GameMsgBase
    {
        /// <summary>
        /// Ranking type sent as the only payload byte; it is set through the constructor.
        /// </summary>
        public byte m_rankType;

        public GameMSG_C2S_GetTopOneInfo(byte rankType) : base(GameMsgType.MSG_C2S_GetTopOneInfo)
        {
            m_rankType = rankType;
        }

        /// <summary>
        /// Writes only m_rankType and does not check dataOut for null, so the caller must supply a
        /// buffer.
        /// </summary>
        public override bool doEncode(NetWriteBuffer dataOut)
        {
            dataOut.PutByte(m_rankType);
            return true;
        }
    }


    public class GameMSG_S2C_GetTopOneInfoResult : GameMsgBase
    {
        /// <summary>
        /// The two lists are filled from separate counts, so they can differ in length.
        /// </summary>
        public List<byte> m_rankTypes = new List<byte>();
        public List<CRankingDataInfo> m_RankingDataInfos = new List<CRankingDataInfo>();

        public GameMSG_S2C_GetTopOneInfoResult() : base(GameMsgType.MSG_S2C_GetTopOneInfoResult) { }

        /// <summary>
        /// Reads a byte count and that many type bytes, then a byte count of CRankingDataInfo rows
        /// from the same buffer; both lists are appended to.
        /// </summary>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                byte m_rankTypeCount = dataIn.GetByte();
                byte m_rankType = 0;
                for (byte i = 0; i < m_rankTypeCount; i++)
                {
                    m_rankType = dataIn.GetByte();
                    m_rankTypes.Add(m_rankType);
                }
                byte cRankingDataInfoCount = dataIn.GetByte();
                CRankingDataInfo rankingDataInfo = null;
                for (byte i = 0; i < cRankingDataInfoCount; i++)
                {
                    rankingDataInfo = new CRankingDataInfo();
                    rankingDataInfo.DoDecode(dataIn);
                    m_RankingDataInfos.Add(rankingDataInfo);
                }
                return true;
            }
            Debug.LogWarning("NetReadBuffer is null in GameMSG_S2C_GetTopOneInfoResult");
            return false;
        }


    };
    /// <summary>
    /// 排行榜动作配置
    /// </summary>
    public class GameMSG_S2C_RankRoleActionConfig : GameMsgBase
    {
        /// <summary>
        /// Created lazily by doDecode, so it stays null until the first decode.
        /// </summary>
        public List<RankActionConfig> m_rankActionList;
        public List<RoleActionConfig> m_roleActionList;
        public GameMSG_S2C_RankRoleActionConfig() : base(GameMsgType.MSG_S2C_RoleActionConfigResult) { }

        /// <summary>
        /// Reads two UInt16-counted sections in a fixed order: rank action configs, then role
        /// action configs. The same local count variable is reused for the second section after the
        /// first loop ends. The lists are created only when null, so a second decode appends to the
        /// earlier entries, and an entry whose DoDecode returns false is left out.
        /// </summary>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                // 排行榜角色动作
                UInt16 m_rankActionCount = dataIn.GetUShort();
                if (m_rankActionList == null)
                {
                    m_rankActionList = new List<RankActionConfig>();
                }
                RankActionConfig m_rankActionConfig = null;
                for (int i = 0; i < m_rankActionCount; i++)
                {
                    m_rankActionConfig = new RankActionConfig();
                    if (m_rankActionConfig.DoDecode(dataIn))
                    {
                        m_rankActionList.Add(m_rankActionConfig);
                    }
                }

                // 角色-动作 配置
                m_rankActionCount = dataIn.GetUShort();
                if (m_roleActionList == null)
                {
                    m_roleActionList = new List<RoleActionConfig>();
                }
                RoleActionConfig m_roleActionConfig = null;
                for (int i = 0; i < m_rankActionCount; i++)
                {
                    m_roleActionConfig = new RoleActionConfig();
                    if (m_roleActionConfig.DoDecode(dataIn))
                    {
                        m_roleActionList.Add(m_roleActionConfig);
                    }
                }
                return true;
            }
            Debug.LogWarning("NetReadBuffer is null in GameMSG_S2C_GetTopOneInfoResult");
            return false;
        }
    };
    #endregion

    /// <summary>
    /// Action ids for one rank type, read as a byte type, then a UInt16 count followed by that many
    /// UInt16 ids.
    /// </summary>
    public class RankActionConfig
    {
        public byte m_rankType;
        public List<UInt16> m_actionIDs;
        public RankActionConfig() { }

        /// <summary>
        /// Returns false only for a null buffer. m_actionIDs is created on the first decode and
        /// appended to afterwards; for example, a count of 2 followed by ids 7 and 9 yields [7, 9].
        /// </summary>
        public bool DoDecode(NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                m_rankType = dataIn.GetByte();
                UInt16 m_actionIDCounts = dataIn.GetUShort();
                if (m_actionIDs == null)
                {
                    m_actionIDs = new List<UInt16>();
                }
                UInt16 m_actionID = 0;
                for (int i = 0; i < m_actionIDCounts; i++)
                {
                    m_actionID = dataIn.GetUShort();
                    m_actionIDs.Add(m_actionID);
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 角色动作配置
    /// </summary>
    public class RoleActionConfig
    {
        public UInt16 m_actionID;
        public string m_boyActionName;
        public string m_girlActionName;

        public RoleActionConfig() { }

        /// <summary>
        /// Reads the UInt16 action id, then the boy and girl action names as prefixed strings, in
        /// that order.
        /// </summary>
        public bool DoDecode(NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                m_actionID = dataIn.GetUShort();
                m_boyActionName = dataIn.GetPerfixString();
                m_girlActionName = dataIn.GetPerfixString();
                return true;
            }
            return false;
        }
    }

}
