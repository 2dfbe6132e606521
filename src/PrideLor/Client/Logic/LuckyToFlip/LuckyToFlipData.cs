using System.Collections.Generic;
using PrideLor.Client.Network.LuckyToFlip;

namespace PrideLor.Client.Logic.LuckyToFlip
{
    /// <summary>
    /// The lucky flip's configuration and the player's flip state, as the server last sent them.
    /// </summary>
    public class LuckyToFlipData
    {
        public static LuckyCardExtraConfig ExtraConfig;
        public static List<PreviewInfo> ViewConfig = new List<PreviewInfo>();
        public static List<FlipCardPriceInfo> FlipCardConfig = new List<FlipCardPriceInfo>();
        public static List<LuckyCardActTimeInfo> ActTimeConfig = new List<LuckyCardActTimeInfo>();
        public static List<SuperRewardInfo> SuperRewardConfig = new List<SuperRewardInfo>();
        public static List<AggregateRewardInfo> AggregateRewardConfig = new List<AggregateRewardInfo>();
        public static List<RefreshCardInfo> RefreshCardConfig = new List<RefreshCardInfo>();

        public static bool HasRedPoint = false;
        public static ushort TotalScore = 0;
        public static ushort TotalNum = 0;
        public static ushort HasRefreshNum = 0;
        public static bool IsFirstFlipCard = false;
        public static uint TimeStamp = 0;
        public static bool IsGetSuperReward = false;
        public static Dictionary<byte, FlipedCardRewardInfo> CardIdDict = new Dictionary<byte, FlipedCardRewardInfo>();
        public static Dictionary<byte, List<FlipCardRewardInfo>> FlipCardRewardInfoDic = new Dictionary<byte, List<FlipCardRewardInfo>>();
        public static List<LuckyToFlipPlayerInfo> LuckyPlayerInfoList = new List<LuckyToFlipPlayerInfo>();

        // The rare, super and aggregate rewards of the last flip, kept until their tips show them.
        public static FlipCardRewardInfo RareCardRewardInfo;
        public static FlipCardRewardInfo SuperCardRewardInfo;
        public static FlipCardRewardInfo AggregateCardRewardInfo;

        /// <summary>
        /// The nine cards of the board, by id (the index of their cell).
        /// </summary>
        public static readonly List<byte> AllCardIdList = new List<byte> { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

        /// <summary>
        /// The days the preview configuration names, each once, in order.
        /// </summary>
        public static List<ushort> DayList
        {
            get
            {
                List<ushort> days = new List<ushort>();
                for (int i = 0; i < ViewConfig.Count; i++)
                {
                    if (!days.Contains(ViewConfig[i].m_DayIndex))
                    {
                        days.Add(ViewConfig[i].m_DayIndex);
                    }
                }
                days.Sort();
                return days;
            }
        }

        /// <summary>
        /// The price of the next flip: the entry at the count of cards already flipped; null when all
        /// priced flips are done.
        /// </summary>
        public static FlipCardPriceInfo GetFlipCardPriceInfoById()
        {
            int index = CardIdDict != null ? CardIdDict.Count : 0;
            return index < FlipCardConfig.Count ? FlipCardConfig[index] : null;
        }

        /// <summary>
        /// The cost of the next refresh: the entry whose range holds the refreshes done so far plus one.
        /// </summary>
        public static RefreshCardInfo GetNextRefreshCardInfo()
        {
            uint next = (uint)HasRefreshNum + 1;
            for (int i = 0; i < RefreshCardConfig.Count; i++)
            {
                if (RefreshCardConfig[i].m_MinNumIndex <= next && next <= RefreshCardConfig[i].m_MaxNumIndex)
                {
                    return RefreshCardConfig[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The activity runs: the server's time lies in one of its periods.
        /// </summary>
        public static bool IsOpen()
        {
            for (int i = 0; i < ActTimeConfig.Count; i++)
            {
                if (ActTimeConfig[i].m_StartTime <= TimeStamp && ActTimeConfig[i].m_EndTime > TimeStamp)
                {
                    return true;
                }
            }
            return false;
        }

        public static void ClearData()
        {
            HasRedPoint = false;
            TotalScore = 0;
            TotalNum = 0;
            HasRefreshNum = 0;
            IsFirstFlipCard = false;
            TimeStamp = 0;
            IsGetSuperReward = false;
            CardIdDict = new Dictionary<byte, FlipedCardRewardInfo>();
        }
    }
}
