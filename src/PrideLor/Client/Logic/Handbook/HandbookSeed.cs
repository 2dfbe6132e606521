/*
 * Builds the main handbook list in two steps: a filter over all static handbook entries, looking
 * each up in the item table, then a sort whose order is chosen by m_SortType. The popularity
 * orders read the server counts from HandbookData, where a costume missing from that table counts
 * as 0. IsForSex and IsOfClothType are public and static, so SearchHandbookSeed reuses the same
 * tests. The four settings are read at each call, so ResetHandBookSeed lets one instance serve a
 * screen whose filters change.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// The handbook's clothes (not its vehicles, which the vehicle tab lists) for the player's sex,
    /// of a cloth type and an effect level, in the
    /// chosen order: newest (highest item type) or oldest first, or most liked, disliked or
    /// collected first.
    /// </summary>
    public class HandbookSeed : IHandbookSeed
    {
        private EffectLevel m_EffectLevel;
        private HandbookClothTypeFilter m_ClothType;
        private HandbookSortType m_SortType;
        private bool m_IsBoy;

        public HandbookSeed(EffectLevel effectLevel, HandbookClothTypeFilter clothType, HandbookSortType sortType, bool isBoy)
        {
            ResetHandBookSeed(effectLevel, clothType, sortType, isBoy);
        }

        public void ResetHandBookSeed(EffectLevel effectLevel, HandbookClothTypeFilter clothType, HandbookSortType sortType, bool isBoy)
        {
            m_EffectLevel = effectLevel;
            m_ClothType = clothType;
            m_SortType = sortType;
            m_IsBoy = isBoy;
        }

        public List<CHandbookInfo> GetHandbookInfoList()
        {
            List<CHandbookInfo> list = StaticData.HandbookInfoMgr.GetAllHandbookInfo().FindAll(info =>
            {
                CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(info.mItemType);
                // IsForSex returns false for an item missing from the item table, and && stops
                // there, so the later calls only run on a found item.
                return IsForSex(itemInfo, m_IsBoy) && !itemInfo.IsVehicle() && IsOfClothType(itemInfo, m_ClothType)
                    && (m_EffectLevel == EffectLevel.All || itemInfo.m_EffectLevel == (int)m_EffectLevel);
            });
            list.Sort((x, y) =>
            {
                switch (m_SortType)
                {
                    case HandbookSortType.OldFront:
                        return x.mItemType.CompareTo(y.mItemType);
                    case HandbookSortType.Like:
                        // The arguments are swapped for descending order. With like counts of 3
                        // for x and 8 for y, the result is positive, so y comes first.
                        return HandbookData.GetLikeAmount(y.mItemType).CompareTo(HandbookData.GetLikeAmount(x.mItemType));
                    case HandbookSortType.Dislike:
                        return HandbookData.GetDislikeAmount(y.mItemType).CompareTo(HandbookData.GetDislikeAmount(x.mItemType));
                    case HandbookSortType.Collect:
                        return HandbookData.GetCollectmount(y.mItemType).CompareTo(HandbookData.GetCollectmount(x.mItemType));
                    default:
                        // Any sort type not listed above, newest-first included, puts higher item
                        // types first. List.Sort is not stable, so entries with equal counts may
                        // come in any order.
                        return y.mItemType.CompareTo(x.mItemType);
                }
            });
            return list;
        }

        /// <summary>
        /// A cloth for either sex, or for the player's.
        /// </summary>
        public static bool IsForSex(CItemInfo itemInfo, bool isBoy)
        {
            return itemInfo != null && (itemInfo.m_SexNeed == Sex_Type.None
                || itemInfo.m_SexNeed == (isBoy ? Sex_Type.Male : Sex_Type.Female));
        }

        public static bool IsOfClothType(CItemInfo itemInfo, HandbookClothTypeFilter clothType)
        {
            switch (clothType)
            {
                case HandbookClothTypeFilter.All: return true;
                case HandbookClothTypeFilter.Hair: return itemInfo.IsItemCloth_Type_Hair();
                case HandbookClothTypeFilter.Coat: return itemInfo.IsItemCloth_Type_Body();
                case HandbookClothTypeFilter.Pant: return itemInfo.IsItemCloth_Type_Leg();
                case HandbookClothTypeFilter.Shoes: return itemInfo.IsItemCloth_Type_Feet();
                // Left hand, right hand and gloves all fall under the one Hand filter.
                case HandbookClothTypeFilter.Hand: return itemInfo.IsItemCloth_Type_LeftHand() || itemInfo.IsItemCloth_Type_RightHand() || itemInfo.IsItemCloth_Type_Gloves();
                case HandbookClothTypeFilter.Wing: return itemInfo.IsItemCloth_Type_Wing();
                // Rings that also pass IsBadge are left out here, so they are listed only under
                // WeddingRing.
                case HandbookClothTypeFilter.Badge: return itemInfo.IsBadge() && !itemInfo.IsWeddingRing();
                case HandbookClothTypeFilter.WeddingRing: return itemInfo.IsWeddingRing();
                case HandbookClothTypeFilter.Tattoo: return itemInfo.IsItemCloth_Type_Tattoo();
                case HandbookClothTypeFilter.Other:
                    // Other matches an item only when no filter from Hair to Tattoo claims it.
                    // Skipping Other itself keeps the call from recursing into this same case.
                    for (HandbookClothTypeFilter t = HandbookClothTypeFilter.Hair; t <= HandbookClothTypeFilter.Tattoo; ++t)
                    {
                        if (t != HandbookClothTypeFilter.Other && IsOfClothType(itemInfo, t))
                        {
                            return false;
                        }
                    }
                    return true;
            }
            // A filter value not handled above matches nothing.
            return false;
        }
    }
}
