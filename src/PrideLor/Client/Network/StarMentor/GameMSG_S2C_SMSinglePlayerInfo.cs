/*
 * Decodes star-mentor stage data and builds the requests for it. Record classes implement
 * IDoDecode and are read through the NetReadBuffer helpers GetList, GetDictionary, GetArray and
 * GetIDoDecode, so a parent message can nest them without knowing their layout. Records that carry
 * a player hold an IStarMentorPlayer decoded as CInvitedPlayer and expose its RoleID, falling back
 * to 0 when no player is held. The brief and detailed info messages check the buffer for null and
 * return false instead of touching it.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class CStarMentorConfig : IDoDecode
    {
        public uint m_JewelId;
        public uint m_LastBoxOpen;
        public List<int> m_RefreshTime;

        /// <summary>
        /// Decodes straight from the buffer on construction. A null buffer leaves every field at
        /// its default, including a null m_RefreshTime.
        /// </summary>
        public CStarMentorConfig(NetReadBuffer dataIn)
        {
            doDecode(dataIn);
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return;
            }

            m_JewelId = DataIn.GetUInt();
            m_LastBoxOpen = DataIn.GetUInt();
            // The refresh times come through GetList, with GetInt as the reader for each element.
            m_RefreshTime = DataIn.GetList<int>(NetReadBuffer.GetInt);
        }
    }

    public class CStarMentorParcloseConfig : IStarMentorStageInfo, IDoDecode
    {
        public int ParcloseID { get; private set; }
        public uint SceneID { get; private set; }
        public string StageName { get; private set; }
        public ushort MusicId { get; private set; }
        public SongMode Mode { get; private set; }
        public SongLevel Level { get; private set; }
        public string Target { get; private set; }
        public IItemBriefInfo[] Rewards { get; private set; }

        /// <summary>
        /// The read order differs from the property order: id, scene, music, name, mode, level,
        /// rewards, target. The music id arrives as a uint and is cut to its low 16 bits, so 70000
        /// becomes 4464. Mode and level arrive as uints and are cast to their enums.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            ParcloseID = DataIn.GetInt();
            SceneID = DataIn.GetUInt();
            MusicId = (ushort)DataIn.GetUInt();
            StageName = DataIn.GetPerfixString();
            Mode = (SongMode)DataIn.GetUInt();
            Level = (SongLevel)DataIn.GetUInt();
            Rewards = DataIn.GetArray<RewardItemElem>();
            Target = DataIn.GetPerfixString();
        }
    }

    public class CInvitedPlayer : IStarMentorPlayer, IDoDecode
    {
        public uint RoleID { get; private set; }
        public Sex_Type SexType { get; private set; }
        public object RoleName { get; private set; }

        /// <summary>
        /// RoleName is typed object but is given the decoded string. The name is read before the
        /// sex, which arrives as an int and is cast to Sex_Type.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return;
            }

            RoleID = DataIn.GetUInt();
            RoleName = DataIn.GetPerfixString();
            SexType = (Sex_Type)DataIn.GetInt();
        }
    }

    public class CStarMentorRank : IDoDecode
    {
        public int m_Rank;
        public int m_InvitedCount;
        public IStarMentorPlayer m_Player;

        public uint RoleId
        {
            get { return m_Player != null ? m_Player.RoleID : 0; }
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return;
            }

            m_Rank = DataIn.GetInt();
            // The player record sits between the rank and the invited count.
            m_Player = DataIn.GetIDoDecode<CInvitedPlayer>();
            m_InvitedCount = DataIn.GetInt();
        }
    }

    public class CStarMentorMentorReward : IRankRewardInfo, IDoDecode 
    {
        public int Begin { get; set; }
        public int End { get; private set; }
        public IList<object> RewardList { get; private set; }

        /// <summary>
        /// Only End is read here, not Begin. The decoded RewardItem is flattened into one list: its
        /// item entries first, then Money and BindMoney, each added as a numerical entry only when
        /// above zero. For example, items A and B with Money 0 and BindMoney 50 give A, B and an
        /// MBCoin entry of 50. A null reward gives an empty list.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return;
            }

            End = DataIn.GetInt();
            var reward = DataIn.GetIDoDecode<RewardItem>();
            List<object> rewardList = new List<object>();
            if (reward != null)
            {
                rewardList.AddRange(reward.m_ListRewardItems.ToArray());
                if (reward.Money > 0)
                {
                    rewardList.Add(new NumericalInfoImpl(ItemNumerical_Type.Money, reward.Money));
                }

                if (reward.BindMoney > 0)
                {
                    rewardList.Add(new NumericalInfoImpl(ItemNumerical_Type.MBCoin, reward.BindMoney));
                }
            }

            RewardList = rewardList;
        }
    }

    public class CStarMentorDanceResult : IDoDecode
    {
        public IStarMentorPlayer m_Player;
        public StarMentorPlayerPos m_Pos;
        public int m_Score;

        public uint RoleId
        {
            get { return m_Player != null ? m_Player.RoleID : 0; }
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return;
            }

            // The player record comes first, then the position as an int cast to
            // StarMentorPlayerPos, then the score.
            m_Player = DataIn.GetIDoDecode<CInvitedPlayer>();
            m_Pos = (StarMentorPlayerPos)DataIn.GetInt();
            m_Score = DataIn.GetInt();
        }
    }

    public class GameMsg_C2S_SMGetParcloseBriefInfo : GameMsgBase
    {
        public GameMsg_C2S_SMGetParcloseBriefInfo()
            : base(GameMsgType.MSG_C2S_GetParcloseBriefInfo)
        { }

        /// <summary>
        /// The request has no body and returns false only when the buffer is null.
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

    public class GameMsg_S2C_SMParcloseBriefInfoResult : GameMsgBase
    {
        public uint m_TimeFrom;
        public uint m_TimeTo;
        public Dictionary<int, bool> m_ParcloseBriefInfo;
        public int m_MentorRefreshCount;
        public Dictionary<int, int> m_CostDic;
        public GameMsg_S2C_SMParcloseBriefInfoResult()
            : base(GameMsgType.MSG_S2C_GetParcloseBriefInfoResult)
        { }

        /// <summary>
        /// Reads the time range, an int-to-bool dictionary, the refresh count and an int-to-int
        /// cost dictionary. With a null buffer it reads nothing and returns false.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
            m_TimeFrom = DataIn.GetUInt();
            m_TimeTo = DataIn.GetUInt();
                m_ParcloseBriefInfo = DataIn.GetDictionary<int, bool>(NetReadBuffer.GetInt, NetReadBuffer.GetBool);
                m_MentorRefreshCount = DataIn.GetInt();
                m_CostDic = DataIn.GetDictionary<int, int>(NetReadBuffer.GetInt, NetReadBuffer.GetInt);
                return true;

            }
            return false;
        }
    }

    public class GameMsg_C2S_SMGetParcloseDetailedInfo : GameMsgBase
    {
        public int m_nStageIndex;

        public GameMsg_C2S_SMGetParcloseDetailedInfo()
            : base(GameMsgType.MSG_C2S_GetParcloseDetailedInfo)
        { }

        /// <summary>
        /// Sends the stage index as a signed int.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutInt(m_nStageIndex);
                return true;
            }
            return false;
        }
    }

    public class GameMsg_S2C_SMParcloseDetailedInfoResult : GameMsgBase
    {
        public IStarMentorStageInfo m_Info;

        public GameMsg_S2C_SMParcloseDetailedInfoResult()
            : base(GameMsgType.MSG_S2C_GetParcloseDetailedInfoResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // The stage record is decoded as CStarMentorParcloseConfig and held through the
                // IStarMentorStageInfo interface.
                m_Info = DataIn.GetIDoDecode<CStarMentorParcloseConfig>();
                return true;
            }
            return false;
        }
    }
}
