using System.Collections.Generic;

namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// A dance group idol: the hearts it can reach, the favour each heart needs, how long its buff
    /// lasts, and the favour each item or currency given to it adds.
    /// </summary>
    public class CDanceGroupIdolInfo
    {
        public byte IdolID;
        public ushort MaxHeart;
        public int BuffDuration;
        public List<int> HeartFavors = new List<int>();
        public Dictionary<uint, int> ItemFavor = new Dictionary<uint, int>();
        public Dictionary<uint, int> CurrencyFavor = new Dictionary<uint, int>();

        /// <summary>
        /// The favour the heartNum-th heart needs (hearts count from 1); 0 past the last.
        /// </summary>
        public int GetFavorByHeartNum(ushort heartNum)
        {
            return heartNum >= 1 && heartNum <= HeartFavors.Count ? HeartFavors[heartNum - 1] : 0;
        }

        /// <summary>
        /// The favour one of that item or currency adds; 0 for one the idol does not take.
        /// </summary>
        public int GetAddFavorByID(uint id)
        {
            int favor = 0;
            if (!ItemFavor.TryGetValue(id, out favor))
            {
                CurrencyFavor.TryGetValue(id, out favor);
            }
            return favor;
        }
    }
}
