using System.Collections.Generic;

namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// The fashion levels of the amusement rooms: for each level the players shown and the
    /// fashion value needed; a level past the table gives 0 of both.
    /// </summary>
    public class AmusementLimitInfo
    {
        public bool IsOpen;
        public int Interval;
        public List<int> PlayerCounts = new List<int>();
        public List<int> FashionValues = new List<int>();

        public int LevelCount
        {
            get { return PlayerCounts.Count; }
        }

        public int GetPlayerCount(int level)
        {
            return level >= 0 && level < PlayerCounts.Count ? PlayerCounts[level] : 0;
        }

        public int GetFashionValue(int level)
        {
            return level >= 0 && level < FashionValues.Count ? FashionValues[level] : 0;
        }
    }
}
