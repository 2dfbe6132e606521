/*
 * Filters the static handbook entries for the player's sex in one of two modes fixed by the
 * constructor: a name search, or a cloth type plus attribute match. Unlike HandbookSeed, it does
 * not sort the result.
 */
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// The handbook's clothes for the player's sex whose name holds the text searched for, or of a
    /// cloth type with a cloth attribute.
    /// </summary>
    public class SearchHandbookSeed : IHandbookSeed
    {
        /// <summary>
        /// Null only when the second constructor was used. A non-null value selects name mode, and
        /// the type and attribute are then ignored.
        /// </summary>
        private string m_Name;
        private HandbookClothTypeFilter m_ClothType = HandbookClothTypeFilter.All;
        private byte m_Attr;
        private bool m_IsBoy;

        public SearchHandbookSeed(string name, bool isBoy)
        {
            // Surrounding spaces are dropped before matching.
            m_Name = name.Trim();
            m_IsBoy = isBoy;
        }

        public SearchHandbookSeed(HandbookClothTypeFilter clothType, byte attr, bool isBoy)
        {
            m_ClothType = clothType;
            m_Attr = attr;
            m_IsBoy = isBoy;
        }

        public List<CHandbookInfo> GetHandbookInfoList()
        {
            return StaticData.HandbookInfoMgr.GetAllHandbookInfo().FindAll(info =>
            {
                CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(info.mItemType);
                if (!HandbookSeed.IsForSex(itemInfo, m_IsBoy))
                {
                    return false;
                }
                if (m_Name != null)
                {
                    // string.Contains compares ordinally and is case-sensitive.
                    return itemInfo.m_strName.Contains(m_Name);
                }
                return HandbookSeed.IsOfClothType(itemInfo, m_ClothType)
                    && itemInfo.m_ClothAttr != null && itemInfo.m_ClothAttr.m_nAttrID == m_Attr;
            });
        }
    }
}
