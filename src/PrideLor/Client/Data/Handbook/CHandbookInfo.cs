using System.Collections.Generic;

namespace PrideLor.Client.Data.Handbook
{
    /// <summary>
    /// One cloth of the handbook: the item, where it is got, and the clothes recommended with it
    /// for a boy and for a girl.
    /// </summary>
    public class CHandbookInfo
    {
        public uint mItemType;
        public string mStrGetWay = string.Empty;
        public List<uint> mMaleRecommendedGroups = new List<uint>();
        public List<uint> mFemaleRecommendedGroups = new List<uint>();
    }
}
