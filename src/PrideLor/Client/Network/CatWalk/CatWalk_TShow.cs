/*
 * Defines the wire messages for the TShow battle, its ranking and its rewards. Server-to-client
 * classes override doDecode to read their fields from a NetReadBuffer in one fixed order.
 * Client-to-server classes override doEncode to write their fields to a NetWriteBuffer. Most
 * server classes also expose a static CreateMsg factory that returns an empty instance for the
 * decoder to fill. Nested records such as CatWalkBattlePlayerInfo, TShowRoundScore,
 * CatWalkRankGroupInfo and CatWalkRewardInfo read from the same buffer, so every read moves one
 * shared cursor and any change to read order or field width shifts all later fields. Collections
 * arrive as a ushort count followed by that many entries, and several decoders leave the
 * collection null when the count is zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.CatWalk
{
    //================================================
    public class GameMsg_S2C_TShow_StartFighting : GameMsgBase
    {
        public byte m_nCurrentRound;
        public byte m_nMyRound;			//自己所在阵营的DanceGroupID
        public uint m_nDanceGroupA;			//客户端取自己那个队为DanceGroupA,另一个为DanceGroupB
        public uint m_nDanceGroupB;
        public ushort m_nGroupABadge;		//小队A徽章ID
        public ushort m_nGroupBBadge;		//小队B徽章ID
        public byte m_nGroupAWinCount;	//小队A连胜次数
        public byte m_nGroupBWinCount;	//小队B连胜次数
        public string m_strDanceGroupNameA;
        public string m_strDanceGroupNameB;

        public uint m_nBaseScore;
        public uint m_nClickScore;
        public uint m_nComboScore;

        public GameMsg_S2C_TShow_StartFighting()
            : base(GameMsgType.MSG_S2C_TShow_StartFighting)
        {

        }
        /// <summary>
        /// Reads the round bytes, then the group IDs, badges and streaks, then both names with
        /// GetPerfixString, and last the three score values. Because the names sit between
        /// fixed-width fields, where the score fields start depends on the names' encoded size.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurrentRound = DataIn.GetByte();
            m_nMyRound = DataIn.GetByte();
            m_nDanceGroupA = DataIn.GetUInt();
            m_nDanceGroupB = DataIn.GetUInt();
            m_nGroupABadge = DataIn.GetUShort();
            m_nGroupBBadge = DataIn.GetUShort();
            m_nGroupAWinCount = DataIn.GetByte();
            m_nGroupBWinCount = DataIn.GetByte();
            m_strDanceGroupNameA = DataIn.GetPerfixString();
            m_strDanceGroupNameB = DataIn.GetPerfixString();
            m_nBaseScore = DataIn.GetUInt();
            m_nClickScore = DataIn.GetUInt();
            m_nComboScore = DataIn.GetUInt();

            return true;
        }
        /// <summary>
        /// Factory that returns an empty message whose fields keep their defaults until doDecode
        /// runs.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_StartFighting();
        }
    }

    //角色同步时 玩家被踢, 需要客户端关闭
    //================================================
    public class GameMsg_S2C_TShow_LoadingTimeout : GameMsgBase
    {
        public uint m_nRoleID;              // 被T的玩家ID
        public GameMsg_S2C_TShow_LoadingTimeout() : base(GameMsgType.MSG_S2C_TShow_LoadingTimeout) { }

        /// <summary>
        /// The whole payload is the kicked role's ID, read as one uint.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_TShow_LoadingTimeout(); }

    }

    //================================================
    public class GameMsg_S2C_TShow_EndFighting : GameMsgBase
    {
        public uint m_nGroupAID;
        public uint m_nGroupBID;
        public byte m_nGroupAWinCount;
        public byte m_nGroupBWinCount;

        public GameMsg_S2C_TShow_EndFighting()
            : base(GameMsgType.MSG_S2C_TShow_EndFighting)
        {
        }
        /// <summary>
        /// Both group IDs are read before both streak bytes, and each pair is in A-then-B order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupAID = DataIn.GetUInt();
            m_nGroupBID = DataIn.GetUInt();
            m_nGroupAWinCount = DataIn.GetByte();
            m_nGroupBWinCount = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_EndFighting();
        }
    }

    //================================================
    //MSG_C2S_TShow_RequestFightData
    //================================================
    public class GameMsg_C2S_TShow_RequestFightData : GameMsgBase
    {
        /// <summary>
        /// Goes out as the only byte of the payload, so only rounds 0 to 255 can be requested.
        /// </summary>
        public byte m_nRequestRound;

        public GameMsg_C2S_TShow_RequestFightData()
            : base(GameMsgType.MSG_C2S_TShow_RequestFightData)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRequestRound);

            return true;
        }
    }

    //================================================
    public class GameMsg_S2C_TShow_RequestFightDataRes : GameMsgBase
    {
        public bool m_bPlayOff;
        public byte m_nCurrentRound;
        public uint m_nGroupAID;
        public uint m_nGroupBID;
        public byte m_nGroupAWinCount;
        public byte m_nGroupBWinCount;

        public CatWalkBattlePlayerInfo m_PlayerInfoA;
        public CatWalkBattlePlayerInfo m_PlayerInfoB;

        public GameMsg_S2C_TShow_RequestFightDataRes()
            : base(GameMsgType.MSG_S2C_TShow_RequestFightDataRes)
        {
        }

        /// <summary>
        /// Reads the header fields, then both player records, and only after both records the gene
        /// blocks for A and then B. The gene blocks are not interleaved with the player records, so
        /// they must be read after m_PlayerInfoB.doDecode or every later value misaligns.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bPlayOff = DataIn.GetBool();
            m_nCurrentRound = DataIn.GetByte();
            m_nGroupAID = DataIn.GetUInt();
            m_nGroupBID = DataIn.GetUInt();
            m_nGroupAWinCount = DataIn.GetByte();
            m_nGroupBWinCount = DataIn.GetByte();

            m_PlayerInfoA = new CatWalkBattlePlayerInfo();
            m_PlayerInfoA.doDecode(DataIn);

            m_PlayerInfoB = new CatWalkBattlePlayerInfo();
            m_PlayerInfoB.doDecode(DataIn);

            ushort nCountGeneA = DataIn.GetUShort();
            // With a zero count m_dicGeneData is not assigned here and keeps whatever
            // CatWalkBattlePlayerInfo.doDecode left in it, so readers must handle a missing
            // dictionary.
            if (nCountGeneA > 0)
            {
                m_PlayerInfoA.m_dicGeneData = new Dictionary<ushort, PrideLor.Client.Network.Gene.GeneData>();
                for (int i = 0; i < nCountGeneA; ++i)
                {
                    ushort geneType = DataIn.GetUShort();
                    PrideLor.Client.Network.Gene.GeneData data = new PrideLor.Client.Network.Gene.GeneData();
                    data.doDecode(DataIn);
                    // Dictionary.Add throws ArgumentException if the same gene type key arrives
                    // twice, which stops the decode partway.
                    m_PlayerInfoA.m_dicGeneData.Add(geneType, data);
                }
            }

            // Same layout as A's block: a ushort count, then for each entry a ushort gene type key
            // followed by the GeneData body.
            ushort nCountGeneB = DataIn.GetUShort();
            if (nCountGeneB > 0)
            {
                m_PlayerInfoB.m_dicGeneData = new Dictionary<ushort, PrideLor.Client.Network.Gene.GeneData>();
                for (int i = 0; i < nCountGeneB; ++i)
                {
                    ushort geneType = DataIn.GetUShort();
                    PrideLor.Client.Network.Gene.GeneData data = new PrideLor.Client.Network.Gene.GeneData();
                    data.doDecode(DataIn);
                    m_PlayerInfoB.m_dicGeneData.Add(geneType, data);
                }
            }

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_RequestFightDataRes();
        }
    }

    //================================================
    public class GameMsg_C2S_TShow_SyncRoleScore : GameMsgBase
    {
        public byte m_nTimes;
        public List<byte> m_listRound;

        public GameMsg_C2S_TShow_SyncRoleScore()
            : base(GameMsgType.MSG_C2S_TShow_SyncRoleScore)
        {
        }

        /// <summary>
        /// Writes the times byte, then the list length cast to ushort, then one byte per round.
        /// m_listRound must be non-null before encoding, or Count throws.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nTimes);
            DataOut.PutUShort((ushort)m_listRound.Count);
            for (int i = 0; i < m_listRound.Count; ++i)
            {
                DataOut.PutByte(m_listRound[i]);
            }

            return true;
        }
    }

    //================================================
    public class GameMsg_S2C_TShow_NotifyRoleScore : GameMsgBase
    {
        public byte m_nCurrentRound;
        public TShowRoleScore m_RoleScore;

        public GameMsg_S2C_TShow_NotifyRoleScore()
            : base(GameMsgType.MSG_S2C_TShow_NotifyRoleScore)
        {
        }

        /// <summary>
        /// Reads the role ID before the round byte, which is not the order the fields are declared
        /// in, and then the times byte and the round list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleScore = new TShowRoleScore();
            m_RoleScore.m_nRoleID = DataIn.GetUInt();
            m_nCurrentRound = DataIn.GetByte();
            m_RoleScore.m_nTimes = DataIn.GetByte();
            // The received value is raised by one before it is stored, so a wire 0 becomes 1. A
            // wire 255 wraps to 0 because the field is a byte.
            m_RoleScore.m_nTimes++;
            ushort nCountRound = DataIn.GetUShort();
            // With a zero count m_listRound stays null rather than becoming an empty list.
            if (nCountRound > 0)
            {
                m_RoleScore.m_listRound = new List<byte>();
                for (int i = 0; i < nCountRound; ++i)
                {
                    m_RoleScore.m_listRound.Add(DataIn.GetByte());
                }
            }

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyRoleScore();
        }
    }

    /// <summary>
    /// Holder filled only by GameMsg_S2C_TShow_NotifyRoleScore. It has no decoder of its own, and
    /// its m_nTimes already holds the value plus one.
    /// </summary>
    public class TShowRoleScore
    {
        public uint m_nRoleID;
        public byte m_nTimes;
        public List<byte> m_listRound;
    }

    /// <summary>
    /// One role's score breakdown for a round, read as four consecutive uints. The total is taken
    /// from the wire, not computed here from the beat and praise scores.
    /// </summary>
    public class TShowRoundScore
    {
        public uint m_nRoleID;
        public uint m_nBeatScore;
        public uint m_nPraiseScore;
        public uint m_nTotalScore;

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nBeatScore = DataIn.GetUInt();
            m_nPraiseScore = DataIn.GetUInt();
            m_nTotalScore = DataIn.GetUInt();

            return true;
        }
    }

    //================================================
    public class GameMsg_S2C_TShow_NotifyRoundScore : GameMsgBase
    {
        public byte m_nCurrentRound;
        public uint m_nWinGroupID;
        public TShowRoundScore m_scoreA;
        public TShowRoundScore m_scoreB;

        public GameMsg_S2C_TShow_NotifyRoundScore()
            : base(GameMsgType.MSG_S2C_TShow_NotifyRoundScore)
        {
        }

        /// <summary>
        /// Reads the round, the winning group ID and then the two score blocks, A before B, each
        /// consuming sixteen bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurrentRound = DataIn.GetByte();
            // Stored one higher than sent, so a wire round of 0 is kept as 1. This is the same +1
            // that GameMsg_S2C_TShow_NotifyRoleScore applies to m_nTimes.
            m_nCurrentRound++;
            m_nWinGroupID = DataIn.GetUInt();

            m_scoreA = new TShowRoundScore();
            m_scoreA.doDecode(DataIn);

            m_scoreB = new TShowRoundScore();
            m_scoreB.doDecode(DataIn);

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyRoundScore();
        }
    }

    public class GameMsg_S2C_TShow_ExitFighting : GameMsgBase
    {

        public GameMsg_S2C_TShow_ExitFighting()
            : base(GameMsgType.MSG_C2S_TShow_ExitFighting)
        {
        }
        /// <summary>
        /// Empty payload, so only the message type carries the request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    //================================================
    public class GameMsg_C2S_TShow_SyncLoading : GameMsgBase
    {
        public byte m_nLoadingPercent;

        public GameMsg_C2S_TShow_SyncLoading()
            : base(GameMsgType.MSG_C2S_TShow_SyncLoading)
        {

        }

        /// <summary>
        /// The byte is written as set, with no clamping to any range.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLoadingPercent);

            return true;
        }
    }

    //示秀间角色回合开始 临时 少一条多一回合开始的消息 该条消息为和倒计时点击向同步
    //================================================
    public class GameMsg_S2C_TShow_StartRoleRound : GameMsgBase
    {
        public byte m_nCurrentRound;

        public GameMsg_S2C_TShow_StartRoleRound()
            : base(GameMsgType.MSG_S2C_TShow_StartRoleRound)
        {
        }

        /// <summary>
        /// Carries only the round byte, stored as received without the +1 that
        /// GameMsg_S2C_TShow_NotifyRoundScore adds.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurrentRound = DataIn.GetByte();

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_StartRoleRound();
        }
    }

    //================================================
    public class GameMsg_C2S_TShow_Praise : GameMsgBase
    {
        public GameMsg_C2S_TShow_Praise()
            : base(GameMsgType.MSG_C2S_TShow_Dianzan)
        {

        }

        /// <summary>
        /// Writes nothing and returns true. It returns false only when DataOut is null.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                return true;
            }

            return false;
        }
    }


    public class GameMsg_S2C_TShow_PraiseResult : GameMsgBase
    {
        public GameMsg_S2C_TShow_PraiseResult()
            : base(GameMsgType.MSG_S2C_TShow_DianzanResult)
        {

        }
        public PrideLor.Client.Common.CatWalkPraiseRes Error { get; private set; }
        //点赞的玩家
        public uint PraiseRoleId { get; private set; }
        //被点赞的玩家
        public uint BePraiseRoleId { get; private set; }

        /// <summary>
        /// Reads the praising role ID, then the praised role ID, then a four-byte int cast to
        /// CatWalkPraiseRes. An enum cast does not check range, so a value with no matching member
        /// is still stored. With a null DataIn the properties keep their defaults and false is
        /// returned.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                PraiseRoleId = DataIn.GetUInt();
                BePraiseRoleId = DataIn.GetUInt();
                Error = (PrideLor.Client.Common.CatWalkPraiseRes)DataIn.GetInt();

                return true;
            }

            return false;
        }
    }


    public class GameMsg_C2S_TShow_CallPraise : GameMsgBase
    {
        public GameMsg_C2S_TShow_CallPraise()
            : base(GameMsgType.MSG_C2S_TShow_CallDianzan)
        {

        }

        /// <summary>
        /// Same empty-payload pattern as GameMsg_C2S_TShow_Praise: true for a non-null buffer,
        /// false for null.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                return true;
            }

            return false;
        }
    }


    public class GameMsg_S2C_TShow_CallPraiseResult : GameMsgBase
    {
        public GameMsg_S2C_TShow_CallPraiseResult()
            : base(GameMsgType.MSG_S2C_TShow_CallDianzanResult)
        {
        }

        //添加叫好逻辑
        public PrideLor.Client.Common.CatWalkPraiseRes Error { get; private set; }
        //叫好的玩家ID
        public uint CallPraiseRoleId { get; private set; }
    

        /// <summary>
        /// Reads the calling role ID before the result code, the reverse of the property
        /// declaration order. A null buffer leaves both at their defaults.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                CallPraiseRoleId = DataIn.GetUInt();
                Error = (PrideLor.Client.Common.CatWalkPraiseRes)DataIn.GetInt();

                return true;
            }

            return false;
        }
    }

    //================================================
    public class CatWalkRankGroupInfo
    {
        public uint m_nRank;			        //当前名次，从1开始
        public uint m_nDanceGroupID;	        //小队ID
        public string m_strGroupName;	        //小队名称
        public uint m_nLeaderID;			    //领队ID
        public string m_strLeaderName;	        //领队名称
        public bool m_isLeaderBoy;			    //领队性别
        public uint m_nMemberCount;		        //成员数 
        public ushort m_nBadgeID;			    //徽章图标
        public short m_nComboWinCount;          //连胜次数
        public short m_nAllWinCount;            //全胜次数
        public List<uint> m_listMemberIDs;
        public List<bool> m_listIsBoy;

        /// <summary>
        /// Reads the fixed fields in declaration order, then a ushort member count. Each member is
        /// a uint ID followed by a sex byte, and m_listMemberIDs and m_listIsBoy are filled in
        /// step, so index i of one list matches index i of the other.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRank = DataIn.GetUInt();
            m_nDanceGroupID = DataIn.GetUInt();
            m_strGroupName = DataIn.GetPerfixString();
            m_nLeaderID = DataIn.GetUInt();
            m_strLeaderName = DataIn.GetPerfixString();
            // Only a byte equal to Sex_Type.Male gives true; any other code is stored as false.
            m_isLeaderBoy = DataIn.GetByte() == (byte)Sex_Type.Male;
            m_nMemberCount = DataIn.GetUInt();
            m_nBadgeID = DataIn.GetUShort();
            m_nComboWinCount = DataIn.GetShort();
            m_nAllWinCount = DataIn.GetShort();

            ushort nCount = DataIn.GetUShort();
            // Both member lists stay null when the count is zero. m_nMemberCount is read
            // separately from the wire and is not compared with this count.
            if (nCount > 0)
            {
                m_listMemberIDs = new List<uint>();
                m_listIsBoy = new List<bool>();
                for (int i = 0; i < nCount; ++i)
                {
                    m_listMemberIDs.Add(DataIn.GetUInt());
                    m_listIsBoy.Add(DataIn.GetByte() == (byte)Sex_Type.Male);
                }
            }
        }
    }

    //================================================
    public class GameMsg_C2S_TShow_GetRankList : GameMsgBase
    {
        public uint m_nPage;      // 页数，从0开始
        public uint m_nCount;     // 每页数量

        public GameMsg_C2S_TShow_GetRankList()
            : base(GameMsgType.MSG_C2S_TShow_GetRankList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPage);
            DataOut.PutUInt(m_nCount);

            return true;
        }
    }

    //================================================
    public class GameMsg_S2C_TShow_GetRankListRes : GameMsgBase
    {
        public uint m_nCurPage;           // 客户端期待页数
        public uint m_nTotalCount;        // 群客总数
        public uint m_nMyRank;                    // 我的小队名次
        public List<CatWalkRankGroupInfo> m_listGroupInfo;

        public GameMsg_S2C_TShow_GetRankListRes()
            : base(GameMsgType.MSG_S2C_TShow_GetRankListRes)
        {
        }

        /// <summary>
        /// Reads the page echo, the total and the own rank, then a ushort count of
        /// CatWalkRankGroupInfo records. m_listGroupInfo stays null for an empty page.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUInt();
            m_nTotalCount = DataIn.GetUInt();
            m_nMyRank = DataIn.GetUInt();
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                m_listGroupInfo = new List<CatWalkRankGroupInfo>();
                for (int i = 0; i < nCount; ++i)
                {
                    CatWalkRankGroupInfo info = new CatWalkRankGroupInfo();
                    info.doDecode(DataIn);
                    m_listGroupInfo.Add(info);
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetRankListRes();
        }
    }

    //================================================
    public class CatWalkRewardInfo
    {
        public string m_strRewardKey;		// 领取奖励时用这个ID去取, 多个对象合用的奖励REDIS_KEY一样
        public ETShowRewardType m_eType;
        public bool m_isReceived;			// 该奖励是否已领取
        public int m_nCondition;			// 赛季奖励条件前面累计总和，当前条件, 1v1时是段位等级

        public RewardItem m_RewardItem;

        /// <summary>
        /// True only when m_strRewardKey is null or empty. It does not look at m_isReceived.
        /// </summary>
        public bool HasGet { get { return string.IsNullOrEmpty(m_strRewardKey); } }

        /// <summary>
        /// Reads the key, the type byte, the received flag and the condition int before the nested
        /// RewardItem, which reads the rest of the record. m_nSeasonRewardBeginIndex is not on the
        /// wire.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_strRewardKey = DataIn.GetPerfixString();
            m_eType = (ETShowRewardType)DataIn.GetByte();
            m_isReceived = DataIn.GetBool();
            m_nCondition = DataIn.GetInt();

            m_RewardItem = new RewardItem();
            m_RewardItem.doDecode(DataIn);
        }

        /// <summary>
        /// Set only by GameMsg_S2C_TShow_RequestSeasonRewardRes, so it stays 0 for rewards decoded
        /// by any other message.
        /// </summary>
        public int m_nSeasonRewardBeginIndex;
    }

    public class GameMsg_C2S_TShow_RequestPeriodReward : GameMsgBase
    {
        public GameMsg_C2S_TShow_RequestPeriodReward()
            : base(GameMsgType.MSG_C2S_TShow_RequestPeriodReward)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_RequestPeriodRewardRes : GameMsgBase
    {
        public List<CatWalkRewardInfo> m_listRewards;

        public GameMsg_S2C_TShow_RequestPeriodRewardRes()
            : base(GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes)
        { }

        /// <summary>
        /// A ushort count, then that many CatWalkRewardInfo records. m_listRewards stays null when
        /// the count is zero.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                m_listRewards = new List<CatWalkRewardInfo>();
                for (int i = 0; i < nCount; ++i)
                {
                    CatWalkRewardInfo info = new CatWalkRewardInfo();
                    info.doDecode(DataIn);
                    m_listRewards.Add(info);
                }
            }

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_RequestPeriodRewardRes();
        }
    }

    //================================================
    public class GameMsg_C2S_TShow_RequestSeasonReward : GameMsgBase
    {
        public GameMsg_C2S_TShow_RequestSeasonReward()
            : base(GameMsgType.MSG_C2S_TShow_RequestSeasonReward)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_RequestSeasonRewardRes : GameMsgBase
    {
        public List<CatWalkRewardInfo> m_listRewards;

        public GameMsg_S2C_TShow_RequestSeasonRewardRes()
            : base(GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                // Each reward's begin index is one past the previous reward's m_nCondition,
                // starting from 1. For example, conditions 5, 12 and 20 give begin indices 1, 6
                // and 13.
                int nIndex = 1;
                m_listRewards = new List<CatWalkRewardInfo>();
                for (int i = 0; i < nCount; ++i)
                {
                    CatWalkRewardInfo info = new CatWalkRewardInfo();
                    info.doDecode(DataIn);
                    info.m_nSeasonRewardBeginIndex = nIndex;
                    // Updated after the current reward's begin index is assigned, so the new value
                    // applies to the next reward in the list.
                    nIndex = info.m_nCondition + 1;
                    m_listRewards.Add(info);
                }
            }

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_RequestSeasonRewardRes();
        }
    }

    ////================================================
    public class GameMsg_C2S_TShow_GetReward : GameMsgBase
    {
        public string m_strLogID;

        public GameMsg_C2S_TShow_GetReward()
            : base(GameMsgType.MSG_C2S_TShow_GetReward)
        { }

        /// <summary>
        /// Sends the log ID with PutString, and the response reads its echo back with
        /// GetPerfixString.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strLogID);
            return true;
        }
    }

    public class GameMsg_S2C_TShow_GetRewardRes : GameMsgBase
    {
        public ETShowGetRewardRes m_eResult;
        public string m_strLogID;

        public GameMsg_S2C_TShow_GetRewardRes()
            : base(GameMsgType.MSG_S2C_TShow_GetRewardRes)
        { }

        /// <summary>
        /// The result is a single byte cast to ETShowGetRewardRes without a range check, followed
        /// by the log ID string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_eResult = (ETShowGetRewardRes)DataIn.GetByte();
            m_strLogID = DataIn.GetPerfixString();

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetRewardRes();
        }
    }
}
