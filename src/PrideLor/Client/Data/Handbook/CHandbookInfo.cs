using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Handbook
{
    /// <summary>
    /// One cloth of the handbook: the item, where it is got, and the clothes recommended with it
    /// for a boy and for a girl, and the cloth's base attribute (null for none), which its item
    /// takes. The handbook's grids show it as a goods row, one of the item.
    /// </summary>
    public class CHandbookInfo : IItemBriefInfo
    {
        public uint mItemType;
        public string mStrGetWay = string.Empty;
        public List<uint> mMaleRecommendedGroups = new List<uint>();
        public List<uint> mFemaleRecommendedGroups = new List<uint>();
        public ClothAttributeInfo mClothAttr;

        public uint ItemId { get { return mItemType; } }
        public ushort Count { get { return 1; } }
        public int Matune { get { return 0; } }
    }
}
