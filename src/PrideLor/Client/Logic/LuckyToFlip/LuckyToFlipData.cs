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
