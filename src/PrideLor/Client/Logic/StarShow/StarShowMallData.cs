/*
 * Holds the star-show mall's goods in static lists and lookups, and rebuilds the list the grid
 * shows. SerializeMallInfo loads the server list, sorts it with SortDefault and indexes it by
 * m_nIndex. RefreshShopData then marks owned goods, moves them to the end and buckets the result
 * by goods type. Type, name and attribute searches each replace the working list s_DefultSortList
 * and copy it into s_SortShopInfoList, which SortShopInfoList exposes and SortByType reorders in
 * place. All state is static and shared, so RefreshShopData must run after SerializeMallInfo
 * before type or attribute searches can find anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Cloth;

namespace PrideLor.Client.Logic.StarShow
{
    //换装商城跳舞格子用的数据结构
    public class StarShowMallData
    {
        /// <summary>
        /// Master list from the server, kept in SortDefault order; RefreshShopData, RefreshAllType
        /// and the name search all read it.
        /// </summary>
        private static List<StarShowMallInfo> s_ShopInfoList = new List<StarShowMallInfo>();
        /// <summary>
        /// The list the grid shows; SetSortList replaces its contents wholesale and SortByType
        /// reorders it in place.
        /// </summary>
        private static List<StarShowMallInfo> s_SortShopInfoList = new List<StarShowMallInfo>();
        /// <summary>
        /// Working list behind the current view, either the owned-last arrangement or the latest
        /// search result; SortType_Begin restores the view from it.
        /// </summary>
        private static List<StarShowMallInfo> s_DefultSortList = new List<StarShowMallInfo>();
        /// <summary>
        /// Goods bucketed by (uint)GoodsType, built from s_DefultSortList in RefreshShopData; an
        /// item whose info maps to several types sits in each of those buckets.
        /// </summary>
        private static Dictionary<uint, List<StarShowMallInfo>> s_dicDataByGoodsType = new Dictionary<uint, List<StarShowMallInfo>>();
        /// <summary>
        /// Lookup by m_nIndex, created on the first InitIndexDict call; when indexes repeat, the
        /// first entry wins.
        /// </summary>
        private static Dictionary<uint, StarShowMallInfo> s_DicItemByIndex = null;

        private static SortType m_CurSortType = SortType.SortType_Begin;

        /// <summary>
        /// Memo of IsHasAttribute answers per goods type and attribute; only SerializeMallInfo
        /// empties it.
        /// </summary>
        private static Dictionary<GoodsType, Dictionary<byte, bool>> s_ClothAttribute = new Dictionary<GoodsType, Dictionary<byte, bool>>();

        public static List<StarShowMallInfo> SortShopInfoList
        {
            get {
				return s_SortShopInfoList; }
        }

        public static SortType CurSortType
        {
            get
            {
                return m_CurSortType;
            }
            set
            {
                m_CurSortType = value;
            }
        }

		/// <summary>
		/// Replaces the master list and rebuilds the index lookup; a null list leaves the master
		/// list empty. The attribute cache is cleared because its answers were computed from the
		/// previous goods. SortDefault runs here with whatever m_nAlreadyHave each entry already
		/// carries, since only ArrangeExchangeList recomputes ownership.
		/// </summary>
		public static void SerializeMallInfo(List<StarShowMallInfo> exchangeList)
        {
            s_ClothAttribute.Clear();
			s_ShopInfoList.Clear();

	        if (exchangeList != null)
            {
                s_ShopInfoList.AddRange(exchangeList);
            }

            s_ShopInfoList.Sort(SortDefault);
            
            InitIndexDict(s_ShopInfoList);
        }

        /// <summary>
        /// A null entry counts as locked. Otherwise the entry is locked when the player's fashion
        /// value is below its requirement: 500 against an m_nFashion of 800 is locked, 800 against
        /// 800 is not.
        /// </summary>
        public static bool IsLock(StarShowMallInfo info)
        {
            if (info == null)
            {
                return true;
            }

            uint nAdd = CommonLogic.GetFashionValue();
            return (nAdd < info.m_nFashion);
        }

		/// <summary>
		/// Comparison for List.Sort, with earlier keys deciding first: nulls last, owned last,
		/// locked last, exchangeable first, then ascending m_nIndex. Example: if neither entry is
		/// owned or locked, and x can be exchanged while y cannot, x sorts first whatever their
		/// indexes.
		/// </summary>
		private static int SortDefault(StarShowMallInfo x, StarShowMallInfo y)
		{
			if (x == null && y == null)
			{
				return 0;
			}
			else if (x == null)
			{
				return 1;
			}
			else if (y == null)
			{
				return -1;
			}

            //已拥有的限时道具排在最后
            if (x.m_nAlreadyHave != y.m_nAlreadyHave)
            {
                if (x.m_nAlreadyHave)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            //时装值
            bool bxLock = IsLock(x);
            bool byLock = IsLock(y);
            if (bxLock != byLock)
            {
                if (bxLock)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            //货币兑换
            bool bExchangeX = CheckCanExchange(x);
            bool bExchangeY = CheckCanExchange(y);

            if (bExchangeX != bExchangeY)
            {
                if (bExchangeX)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            // When every flag matches, m_nIndex decides the order.
            return x.m_nIndex.CompareTo(y.m_nIndex);
		}

        /// <summary>
        /// Rearranges the master list into s_DefultSortList and only then rebuilds the type buckets
        /// from it, so the buckets hold the fresh owned-last order; swapping the two calls would
        /// bucket the previous working list.
        /// </summary>
        public static void RefreshShopData()
        {
            ArrangeExchangeList(s_ShopInfoList);
             
            AddToTypeDic(s_DefultSortList);
        }

        /// <summary>
        /// Same rearrangement as RefreshShopData, but the type buckets are left as they were.
        /// </summary>
        public static void RefreshAllType()
        {
            ArrangeExchangeList(s_ShopInfoList);
        }

        /// <summary>
        /// Rearranges the list currently shown, so a filtered view stays filtered while its owned
        /// entries move to the end. The source is fully read into s_DefultSortList before
        /// SetSortList overwrites it.
        /// </summary>
        public static void RefreshSortList()
        {
            ArrangeExchangeList(s_SortShopInfoList);
        }

        /// <summary>
        /// Recomputes m_nAlreadyHave on each non-null entry and splits the entries into not-owned
        /// and owned, keeping input order within each group; nulls are dropped. Example: A, B
        /// (owned), C gives A, C, B. The result becomes both the working list and the shown list.
        /// </summary>
        public static void ArrangeExchangeList(List<StarShowMallInfo> exchangeList)
        {
            s_DefultSortList.Clear();

            List<StarShowMallInfo> tempShopInfoList = new List<StarShowMallInfo>();

            for (int i = 0; i < exchangeList.Count; i++)
            {
                StarShowMallInfo info = exchangeList[i];
                if (info != null)
                {
                    bool bAlreadyHave = CheckAlreadyHave(info.m_ExchangeItem.m_nItemID);
                    info.m_nAlreadyHave = bAlreadyHave;
                    if (bAlreadyHave)
                    {
                        tempShopInfoList.Add(info);
                    }
                    else
                    {
                        s_DefultSortList.Add(info);
                    }
                }
            }

            // Owned entries are appended after all the not-owned ones.
            s_DefultSortList.AddRange(tempShopInfoList);

            SetSortList(s_DefultSortList);
        }

        /// <summary>
        /// SortType_Begin copies the working list back, undoing any earlier fashion sort. The two
        /// fashion modes sort the shown list by the item's fashion value and then by m_nIndex, and
        /// differ only in the flag passed for the fashion key. Any other sort type leaves the list
        /// unchanged.
        /// </summary>
        public static void SortByType()
        {
            if (m_CurSortType == SortType.SortType_Begin)
            {
                SetSortList(s_DefultSortList);
            }
            else if (m_CurSortType == SortType.SortType_Fashion_Down)
            {
                s_SortShopInfoList.Sort(new SortComparer<StarShowMallInfo>(new GetComparable<StarShowMallInfo>[]{GetFashionValueById, GetIndex}, new bool[]{true,false}));
            }
            else if (m_CurSortType == SortType.SortType_Fashion_UP)
            {
                s_SortShopInfoList.Sort(new SortComparer<StarShowMallInfo>(new GetComparable<StarShowMallInfo>[] { GetFashionValueById, GetIndex }, new bool[] { false, false }));
            }
        }

		/// <summary>
		/// Starts from true and clears it on every unmet requirement without stopping early: each
		/// requested item count, Pt, PtBind, Money and the fashion value. Currency amounts of zero
		/// are not checked. With no main player or no RoleItem the result stays true. Example: 100
		/// Pt needed and 80 held gives false.
		/// </summary>
		public static bool CheckCanExchange(StarShowMallInfo exchangeInfo)
		{
			bool bCanExchange = true;

            PlayerBase base_Player = CommonLogicData.MainPlayer;
            if (base_Player != null && base_Player.RoleItem != null)
            {
                for (int i = 0; i < exchangeInfo.m_ListRequestItem.Count; i++)
                {
                    uint nHaveItemCount = base_Player.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[i].m_nItemID);
                    if (nHaveItemCount < exchangeInfo.m_ListRequestItem[i].m_nCount)
                    {
                        bCanExchange = false;
                    }
                }

                uint nHaveMBNum = 0;
                if (exchangeInfo.m_nMBCount > 0)
                {
                    nHaveMBNum = base_Player.RoleAttr.Pt;
                    if (nHaveMBNum < exchangeInfo.m_nMBCount)
                    {
                        bCanExchange = false;
                    }
                }

                if (exchangeInfo.m_nBindMBCount > 0)
                {
                    nHaveMBNum = base_Player.RoleAttr.PtBind;
                    if (nHaveMBNum < exchangeInfo.m_nBindMBCount)
                    {
                        bCanExchange = false;
                    }
                }

                if (exchangeInfo.m_nGoldCoin > 0)
                {
                    nHaveMBNum = base_Player.RoleAttr.Money;
                    if (nHaveMBNum < exchangeInfo.m_nGoldCoin)
                    {
                        bCanExchange = false;
                    }
                }
                //时装值
                if (exchangeInfo.m_nFashion > base_Player.RoleAttr.FashionValue)
                {
                    bCanExchange = false;
                }
            }

			return bCanExchange;
		}

        /// <summary>
        /// Shows the concatenated buckets of the given types; an item that sits in several of those
        /// buckets appears once per bucket.
        /// </summary>
        public static void RefreshSortList(GoodsType[] types)
        {
            List<StarShowMallInfo> sortList = GetGoodsListByTypeArr(types);
            
            if (sortList != null)
            {
                SetResultList(sortList);
            }
        }

        /// <summary>
        /// Shows master-list entries whose item name contains the search text.
        /// </summary>
        public static void RefreshByName(string searchName)
        {
            List<StarShowMallInfo> sortList = GetGoodsListByGoodsName(searchName);

            if (sortList != null)
            {
                SetResultList(sortList);
            }
        }

        /// <summary>
        /// Shows the entries of one type that ClothAttributeData keeps for the attribute, and
        /// raises a tip when none remain.
        /// </summary>
        public static void RefreshByAttr(GoodsType goodsType, byte nAttr)
        {
            List<StarShowMallInfo> sortList = GetSearchListByAttribute(goodsType, nAttr);
            SetResultList(sortList);

            if (sortList.Count == 0)
            {
                // 搜索结果为空
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_SearchGoods_Null"),null);               
            }
        }

        /// <summary>
        /// Types with no bucket add nothing; the result is a new list, so the buckets themselves
        /// are not modified.
        /// </summary>
        public static List<StarShowMallInfo> GetGoodsListByTypeArr(GoodsType[] types)
        {
            List<StarShowMallInfo> typeList = new List<StarShowMallInfo>();

            for (int i = 0; i < types.Length; i++)
            {
                List<StarShowMallInfo> addList = GetGoodsListByType(types[i]);
                if (addList != null)
                {
                    typeList.AddRange(addList);
                }
            }
            return typeList;
        }

        /// <summary>
        /// Rebuilds every bucket from scratch, adding each entry to every type GoodsCategory
        /// reports for its exchange item's info, in input order.
        /// </summary>
        private static void AddToTypeDic(List<StarShowMallInfo> exchangeList)
        {
            s_dicDataByGoodsType.Clear();

            if (exchangeList != null)
            {
                CItemInfo itemInfo = null;
                uint nExchangeItemId = 0;
                for (int i = 0; i < exchangeList.Count; i++)
                {
                    nExchangeItemId = exchangeList[i].m_ExchangeItem.m_nItemID;
                    itemInfo = ItemDataMgr.GetByID(nExchangeItemId);
                    List<GoodsType> types = GoodsCategory.GetTypesByItemInfo(itemInfo);
                    for (int j = 0, count = types.Count; j < count; j++)
                    {
                        GoodsType type = types[j];
                        if (s_dicDataByGoodsType.ContainsKey((uint)type))
                        {
                            s_dicDataByGoodsType[(uint)type].Add(exchangeList[i]);
                        }
                        else
                        {
                            List<StarShowMallInfo> addList = new List<StarShowMallInfo>();
                            addList.Add(exchangeList[i]);
                            s_dicDataByGoodsType.Add((uint)type, addList);
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Makes a search result both the working list and the shown list, so SortType_Begin later
        /// returns to this result rather than to the full mall.
        /// </summary>
        private static void SetResultList(List<StarShowMallInfo> exchangeList)
        {
            s_DefultSortList.Clear();
            s_DefultSortList.AddRange(exchangeList);

            SetSortList(s_DefultSortList);
        }

        /// <summary>
        /// Owned means the player holds an item of this ID for which IsEquip is true and Matune is
        /// -1; with no main player or RoleItem the answer is not owned.
        /// </summary>
        private static bool CheckAlreadyHave(uint itemID)
        {
            PlayerBase base_Player = CommonLogicData.MainPlayer;
            if (base_Player != null && base_Player.RoleItem != null)
            {
                CItemBase clothItem = base_Player.RoleItem.GetItemByType(itemID);
                if (clothItem != null && clothItem.IsEquip() && clothItem.Matune == -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On a miss, TryGetValue writes null to its out argument and replaces the new list, so a
        /// type with no bucket returns null.
        /// </summary>
        private static List<StarShowMallInfo> GetGoodsListByType(GoodsType type)
        {
            List<StarShowMallInfo> list = new List<StarShowMallInfo>();
            s_dicDataByGoodsType.TryGetValue((byte)type, out list);
            return list;
        }

        /// <summary>
        /// Filters the master list by the current gender and by a substring of the item name;
        /// string.Contains is case-sensitive, and empty text matches every name. New clothes and
        /// all non-cloth goods come first and old clothes after, each group in master-list order.
        /// </summary>
        private static List<StarShowMallInfo> GetGoodsListByGoodsName(string strName)
        {
            List<StarShowMallInfo> retList = new List<StarShowMallInfo>();
             //新的衣服的list
            List<StarShowMallInfo> listNewCloth = new List<StarShowMallInfo>();
            //如果是旧衣服 就放在这个list
            List<StarShowMallInfo> listOldCloth = new List<StarShowMallInfo>();

            StarShowMallInfo storeInfo = null;
            CItemInfo itemInfo = null;
            uint nExchangeItemId = 0;
            for(int i = 0; i < s_ShopInfoList.Count; i++)
            {
                storeInfo = s_ShopInfoList[i];
                nExchangeItemId = storeInfo.m_ExchangeItem.m_nItemID;
                itemInfo = ItemDataMgr.GetByID(nExchangeItemId);
                if (MallGenderFilter.IsCurrentSexGood(itemInfo.m_SexNeed)
                    && itemInfo.m_strName.Contains(strName))
                {
                    if (itemInfo.IsCloth())
                    {
                        if (itemInfo.m_bIsNew)
                        {
                            listNewCloth.Add(storeInfo);
                        }
                        else
                        {
                            listOldCloth.Add(storeInfo);
                        }
                    }
                    else
                    {
                        listNewCloth.Add(storeInfo);
                    }
                }
            }

            //这样就会优先是新衣服的排序在前面
            retList.AddRange(listNewCloth);

            retList.AddRange(listOldCloth);

            return retList;
        }

        /// <summary>
        /// Copies the entries, not the list object, so later changes to the source do not alter the
        /// shown list.
        /// </summary>
        private static void SetSortList(List<StarShowMallInfo> sortList)
        {
            s_SortShopInfoList.Clear();
            s_SortShopInfoList.AddRange(sortList);
        }

        /// <summary>
        /// A null list leaves the lookup as it was; null entries are skipped, and a repeated
        /// m_nIndex is logged and ignored.
        /// </summary>
        private static void InitIndexDict(List<StarShowMallInfo> exchangeList)
        {
            if (exchangeList != null)
            {
                StarShowMallInfo exchangeInfo = null;
                uint index = 0;

                if (s_DicItemByIndex == null)
                {
                    s_DicItemByIndex = new Dictionary<uint, StarShowMallInfo>();
                }
                s_DicItemByIndex.Clear();
                for (int i = 0; i < exchangeList.Count; i++)
                {
                    exchangeInfo = exchangeList[i];
                    if (exchangeInfo != null)
                    {
                        index = exchangeInfo.m_nIndex;
                        if (!s_DicItemByIndex.ContainsKey(index))
                        {
                            s_DicItemByIndex.Add(index, exchangeInfo);
                        }
                        else
                        {
                            Debug.LogWarning("StarShowMallData.InitIndexDict index already contains, index:" + index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the index is absent or the lookup was never built.
        /// </summary>
        private static StarShowMallInfo GetInfoByIndex(uint index)
        {
            StarShowMallInfo exchangeInfo = null;
            if (s_DicItemByIndex != null && s_DicItemByIndex.ContainsKey(index))
            {
                exchangeInfo = s_DicItemByIndex[index];
            }
            return exchangeInfo;
        }

        /// <summary>
        /// Key getter for SortComparer; null entries map to 0.
        /// </summary>
        private static IComparable GetFashionValueById(StarShowMallInfo info)
        {
            return info == null ? 0 : ItemDataMgr.GetFashionValueById(info.ExchangeItemId);
        }

        private static IComparable GetIndex(StarShowMallInfo info)
        {
            return info == null ? 0 : info.m_nIndex;
        }

        /// <summary>
        /// Narrows one type bucket to the entries matching the attribute through
        /// ClothAttributeData.
        /// </summary>
        private static List<StarShowMallInfo> GetSearchListByAttribute(GoodsType goodType, byte nAttr)
        {
            List<StarShowMallInfo> typeList = GetGoodsListByType(goodType);

            return ClothAttributeData.GetStarShowMallListByAttr(typeList, nAttr);
        }

        /// <summary>
        /// Answers from the cache when it can; otherwise it runs the attribute search once and
        /// stores the answer. Only SerializeMallInfo clears the cache, so an answer computed before
        /// a later RefreshShopData is kept.
        /// </summary>
        public static bool IsHasAttribute(GoodsType goodType, byte nAttr)
        {
            bool bHas = false;
            if (s_ClothAttribute == null)
            {
                s_ClothAttribute = new Dictionary<GoodsType, Dictionary<byte, bool>>();
            }

            if (s_ClothAttribute.ContainsKey(goodType))
            {
                if (s_ClothAttribute[goodType].ContainsKey(nAttr))
                {
                    bHas = s_ClothAttribute[goodType][nAttr];
                }
                else
                {
                    bHas = GetSearchListByAttribute(goodType, nAttr).Count > 0;
                    s_ClothAttribute[goodType].Add(nAttr, bHas);
                }
            }
            else
            {
                bHas = GetSearchListByAttribute(goodType, nAttr).Count > 0;

                Dictionary<byte, bool> val = new Dictionary<byte, bool>();
                val.Add(nAttr, bHas);
                s_ClothAttribute.Add(goodType, val);
            }

            return bHas;
        }
    }
}
