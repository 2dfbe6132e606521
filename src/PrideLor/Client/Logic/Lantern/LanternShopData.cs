/*
 * Holds the lantern shop goods and the lists built from them in static fields, and answers paging,
 * affordability and filter queries. Server data enters through SerializeLanternShopExchange, which
 * keeps the full list in lock zone and index order. RefreshShopData then builds the default order,
 * with owned items last, copies it into the list that pages read, and files items by goods type.
 * Sorting and the type, name and attribute filters each rewrite these lists, so
 * GetExchangListBytePage reflects whichever of them ran last.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using UnityEngine;

namespace PrideLor.Client.Logic.Lantern
{
    public class LanternShopData
    {
        #region Property

        /// <summary>
        /// Setting this does not re-sort; SortByType has to be called afterwards.
        /// </summary>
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
        /// Returns the field itself, not a copy, so a caller's changes show up in later pages.
        /// </summary>
        public static List<LanternShopItemInfo> SortShopInfoList
        {
            get
            {
                return m_SortShopInfoList;
            }
        }
        #endregion

        #region Logic
        /// <summary>
        /// 序列化灯笼商城兑换列表
        /// </summary>
        /// <param name="exchangeList"></param>
        public static void SerializeLanternShopExchange(List<uint> guideShowIndex, List<LanternShopItemInfo> exchangeList)
        {
            // The incoming list replaces the old one and is sorted by m_LockZone, then by
            // m_nIndex.
            m_ShopInfoList.Clear();
            m_ShopInfoList.AddRange(exchangeList);
            m_ShopInfoList.Sort(CompareGoodsZoneUP);
            InitIndexDict(m_ShopInfoList);
            // Has to follow InitIndexDict, because guide indexes are resolved through the
            // dictionary it has just rebuilt. Neither call touches the shown lists or the type
            // dictionary; RefreshShopData builds those.
            InitGuideList(guideShowIndex);
        }

        /// <summary>
        /// The type dictionary is filled from the arranged order, so each type list also holds
        /// unowned items first.
        /// </summary>
        public static void RefreshShopData()
        {
            ArrangeExchangeList(m_ShopInfoList);
            AddToTypeDic(m_DefultSortList);
        }

        /// <summary>
        /// Leaves the type dictionary as it is, so type filters keep using the lists from the last
        /// RefreshShopData.
        /// </summary>
        public static void RefreshAllType()
        {
            ArrangeExchangeList(m_ShopInfoList);
        }

        /// <summary>
        /// Sets m_nAlreadyHave on each non-null entry and splits the list stably: unowned items
        /// first, owned items after, each group in input order, with null entries dropped. For
        /// example, [A owned, B, C owned, D] becomes [B, D, A, C].
        /// </summary>
        public static void ArrangeExchangeList(List<LanternShopItemInfo> exchangeList)
        {
            m_DefultSortList.Clear();
            List<LanternShopItemInfo> tempList = new List<LanternShopItemInfo>();
            for (int n = 0; n < exchangeList.Count; n++)
            {
                LanternShopItemInfo tempInfo = exchangeList[n];
                if (tempInfo != null)
                {
                    bool isExisit = CheckAlreadyHave(tempInfo.m_ExchangeItem.m_nItemID);
                    tempInfo.m_nAlreadyHave = isExisit;
                    if (isExisit)
                    {
                        tempList.Add(tempInfo);
                    }
                    else
                    {
                        m_DefultSortList.Add(tempInfo);
                    }
                }
            }
            m_DefultSortList.AddRange(tempList);
            // exchangeList may be m_SortShopInfoList itself; the loop has finished reading it
            // before SetSortList clears it.
            SetSortList(m_DefultSortList);
        }

        #region 排序
        /// <summary>
        /// SortType_Begin copies m_DefultSortList back. The two fashion types sort in place by
        /// fashion value, with m_nIndex as the tie key, and differ only in the flag that
        /// SortComparer receives for the fashion key. Any other value leaves the list unchanged.
        /// </summary>
        public static void SortByType()
        {
            if (m_CurSortType == SortType.SortType_Begin)
            {
                SetSortList(m_DefultSortList);
            }
            else if (m_CurSortType == SortType.SortType_Fashion_Down)
            {
                m_SortShopInfoList.Sort(new SortComparer<LanternShopItemInfo>(new GetComparable<LanternShopItemInfo>[] 
                    { GetFashion, GetIndex },
                    new bool[]{ true, false }));
            }
            else if (m_CurSortType == SortType.SortType_Fashion_UP)
            {
                m_SortShopInfoList.Sort(new SortComparer<LanternShopItemInfo>(new GetComparable<LanternShopItemInfo>[] 
                    { GetFashion, GetIndex }, 
                    new bool[] { false, false }));
            }
        }

        #endregion

        /// <summary>
        /// The page count rounds up and is at least 1, and a page past the end is clamped to the
        /// last page. With 23 items and a count of 10 there are 3 pages, so page 5 becomes page 2
        /// and yields items 20 to 22. An empty list, or a negative page, gives an empty page,
        /// because the first index fails the range check and the loop stops.
        /// </summary>
        public static List<LanternShopItemInfo> GetExchangListBytePage(int page, int count)
        {
            List<LanternShopItemInfo> tmpList = new List<LanternShopItemInfo>();
            int maxCount = m_SortShopInfoList.Count;
            int pageCount = maxCount / count;
            if (maxCount % count > 0)
            {
                pageCount++;
            }
            if (pageCount == 0) pageCount = 1;
            if (page >= pageCount)
                page = pageCount - 1;
            for (int i = page * count; i < page * count + count; i++)
            {
                if (i >= 0 && i < maxCount)
                {
                    tmpList.Add(m_SortShopInfoList[i]);
                }
                else
                {
                    break;
                }
            }
            // 如果和引导有关，前面需要显示成引导里面的内容 
            if (!LanternData.HasFinishedTargetGuide(ELanternGuideBigStep.Mall) && s_GuideShowList != null)
            {
                for (int i = 0; i < s_GuideShowList.Count; i++)
                {
                    tmpList.Remove(s_GuideShowList[i]);
                }
                // 往数组中插入数据
                tmpList.InsertRange(0, s_GuideShowList);
                
                if (tmpList.Count > count)
                {
                    // 如果插入数据后，数据总量 > count, 截取相同长度的数据
                    tmpList.RemoveRange(count, tmpList.Count - count);
                }
            }
            return tmpList;
        }

        /// <summary>
        /// Each required item's total count is checked, then m_nMBCount against Pt, m_nBindMBCount
        /// against PtBind and m_nGoldCoin against Money, where a cost of zero skips its check. Any
        /// shortfall gives false; for example, holding 2 of an item when 3 are needed. With no main
        /// player or no RoleItem the method returns true without checking anything.
        /// </summary>
        public static bool CheckCanExchange(LanternShopItemInfo exchangeInfo)
        {
            bool canExchange = true;
            PlayerBase tmpBase = CommonLogicData.MainPlayer;
            if (tmpBase != null && tmpBase.RoleItem != null)
            {
                for (int n = 0; n < exchangeInfo.m_ListRequestItem.Count; n++)
                {
                    uint haveCount = tmpBase.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[n].m_nItemID);
                    if (haveCount < exchangeInfo.m_ListRequestItem[n].m_nCount)
                    {
                        canExchange = false;
                    }
                }

                uint haveNumb = 0;
                if (exchangeInfo.m_nMBCount > 0)
                {
                    haveNumb = tmpBase.RoleAttr.Pt;
                    if (haveNumb < exchangeInfo.m_nMBCount)
                    {
                        canExchange = false;
                    }
                }

                if (exchangeInfo.m_nBindMBCount > 0)
                {
                    haveNumb = tmpBase.RoleAttr.PtBind;
                    if (haveNumb < exchangeInfo.m_nBindMBCount)
                    {
                        canExchange = false;
                    }
                }

                if (exchangeInfo.m_nGoldCoin > 0)
                {
                    haveNumb = tmpBase.RoleAttr.Money;
                    if (haveNumb < exchangeInfo.m_nGoldCoin)
                    {
                        canExchange = false;
                    }
                }
            }
            return canExchange;
        }

        #region 筛选分类

        /// <summary>
        /// Items are concatenated in the order of the types array, so an item filed under several
        /// of the given types appears once per type.
        /// </summary>
        public static void RefreshSortList(GoodsType[] types)
        {
            List<LanternShopItemInfo> tmpList = GetGoodsListByTypeArr(types);
            if (tmpList != null)
            {
                SetResultList(tmpList);
            }
        }

        public static void RefreshByName(string searchName)
        {
            List<LanternShopItemInfo> byName = GetGoodsListByGoodsName(searchName);
            if (byName != null)
            {
                SetResultList(byName);
            }
        }

        public static List<LanternShopItemInfo> GetGoodsListByTypeArr(GoodsType[] types)
        {
            List<LanternShopItemInfo> tmpList = new List<LanternShopItemInfo>();
            for (int i = 0; i < types.Length; i++)
            {
                List<LanternShopItemInfo> getList = GetGoodsListByType(types[i]);
                if (getList != null)
                {
                    tmpList.AddRange(getList);
                }
            }
            return tmpList;
        }

        #endregion

        #endregion

        #region Inner
        /// <summary>
        /// The full server list in lock zone and index order; the source for arrangement and name
        /// search.
        /// </summary>
        public static List<LanternShopItemInfo> m_ShopInfoList = new List<LanternShopItemInfo>();       //灯笼商城所有可见商品列表
        private static List<LanternShopItemInfo> m_SortShopInfoList = new List<LanternShopItemInfo>();   //已经排序后的列表
        /// <summary>
        /// The base order after the last arrangement or filter; SortType_Begin restores it.
        /// </summary>
        private static List<LanternShopItemInfo> m_DefultSortList = new List<LanternShopItemInfo>();

        /// <summary>
        /// Maps a goods type, as uint, to its items in the order of the list last passed to
        /// AddToTypeDic.
        /// </summary>
        private static Dictionary<uint, List<LanternShopItemInfo>> s_dicDataByGoodsType = new Dictionary<uint, List<LanternShopItemInfo>>();

        private static Dictionary<uint, LanternShopItemInfo> s_DicItemByIndex = null;
        /// <summary>
        /// Null until guide indexes are first received.
        /// </summary>
        private static List<LanternShopItemInfo> s_GuideShowList = null;

        /// <summary>
        /// Each item is added under every type that GoodsCategory returns for its item data, so it
        /// can appear in several lists. A type with no items gets no key.
        /// </summary>
        private static void AddToTypeDic(List<LanternShopItemInfo> exchangeList)
        {
            s_dicDataByGoodsType.Clear();
            if (exchangeList != null)
            {
                CItemInfo itemInfo = null;
                uint itemId = 0;
                for (int i = 0; i < exchangeList.Count; i++)
                {
                    itemId = exchangeList[i].m_ExchangeItem.m_nItemID;
                    itemInfo = ItemDataMgr.GetByID(itemId);
                    List<GoodsType> goodsTypes = GoodsCategory.GetTypesByItemInfo(itemInfo);
                    int count = goodsTypes.Count;
                    for (int j = 0; j < count; j++)
                    {
                        GoodsType goodType = goodsTypes[j];
                        if (s_dicDataByGoodsType.ContainsKey((uint)goodType))
                        {
                            s_dicDataByGoodsType[(uint)goodType].Add(exchangeList[i]);
                        }
                        else
                        {
                            List<LanternShopItemInfo> newList = new List<LanternShopItemInfo>();
                            newList.Add(exchangeList[i]);
                            s_dicDataByGoodsType.Add((uint)goodType, newList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the entries, so a type list owned by the dictionary is never itself re-sorted.
        /// </summary>
        private static void SetResultList(List<LanternShopItemInfo> exchangeList)
        {
            m_DefultSortList.Clear();
            m_DefultSortList.AddRange(exchangeList);
            SetSortList(m_DefultSortList);
        }

        /// <summary>
        /// True only when the main player holds an item of this type for which IsEquip is true and
        /// Matune is -1.
        /// </summary>
        private static bool CheckAlreadyHave(uint itemID)
        {
            PlayerBase tmpBase = CommonLogicData.MainPlayer;
            if (tmpBase != null && tmpBase.RoleItem != null)
            {
                CItemBase itembase = tmpBase.RoleItem.GetItemByType(itemID);
                if (itembase != null && itembase.IsEquip() && itembase.Matune == -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When the type is present this returns the dictionary's own list, not a copy; otherwise
        /// it returns a new empty list, never null.
        /// </summary>
        private static List<LanternShopItemInfo> GetGoodsListByType(GoodsType goodsType)
        {
            List<LanternShopItemInfo> getList = new List<LanternShopItemInfo>();
            if (s_dicDataByGoodsType.ContainsKey((uint)goodsType))
            {
                getList = s_dicDataByGoodsType[(uint)goodsType];
            }
            return getList;
        }

        /// <summary>
        /// Matches items that pass the current gender filter and whose name contains strName; an
        /// empty string matches all of them. New clothing and all non-clothing come first, then
        /// clothing not marked new, each group in m_ShopInfoList order.
        /// </summary>
        private static List<LanternShopItemInfo> GetGoodsListByGoodsName(string strName)
        {
            List<LanternShopItemInfo> tmpList = new List<LanternShopItemInfo>();
            List<LanternShopItemInfo> normalList = new List<LanternShopItemInfo>();
            List<LanternShopItemInfo> newList = new List<LanternShopItemInfo>();

            LanternShopItemInfo tmpInfo = null;
            CItemInfo itemInfo = null;
            uint itemId = 0;
            
            for (int i = 0; i < m_ShopInfoList.Count; i++)
            {
                tmpInfo = m_ShopInfoList[i];
                itemId = tmpInfo.m_ExchangeItem.m_nItemID;
                itemInfo = ItemDataMgr.GetByID(itemId);
                //根据名字获取列表
                if (MallGenderFilter.IsCurrentSexGood(itemInfo.m_SexNeed) && itemInfo.m_strName.Contains(strName))
                {
                    if (itemInfo.IsCloth())
                    {
                        if (itemInfo.m_bIsNew)
                        {
                            newList.Add(tmpInfo);
                        }
                        else
                        {
                            normalList.Add(tmpInfo);
                        }
                    }
                    else
                    {
                        newList.Add(tmpInfo);
                    }
                }
            }
            tmpList.AddRange(newList);
            tmpList.AddRange(normalList);

            return tmpList;
        }

        private static void SetSortList(List<LanternShopItemInfo> sortList)
        {
            m_SortShopInfoList.Clear();
            m_SortShopInfoList.AddRange(sortList);
        }

        private static SortType m_CurSortType = SortType.SortType_Begin;

        /// <summary>
        /// Guide items keep the given order, and unresolved indexes are logged and skipped. A null
        /// argument leaves the previous guide list as it was.
        /// </summary>
        private static void InitGuideList(List<uint> guideShowIndex)
        {
            if (guideShowIndex != null)
            {
                LanternShopItemInfo info = null;
                if (s_GuideShowList == null)
                {
                    s_GuideShowList = new List<LanternShopItemInfo>();
                }
                s_GuideShowList.Clear();
                for (int i = 0; i < guideShowIndex.Count; i++)
                {
                    info = GetInfoByIndex(guideShowIndex[i]);
                    if (info != null)
                    {
                        s_GuideShowList.Add(info);
                    }
                    else
                    {
                        Debug.LogError("LanternShopData.InitGuideList info can not be null");
                    }
                }

            }
        }

        /// <summary>
        /// On a duplicate m_nIndex the first item is kept and later ones are only logged.
        /// </summary>
        private static void InitIndexDict(List<LanternShopItemInfo> exchangeList)
        {
            if (exchangeList != null)
            {
                LanternShopItemInfo info = null;
                uint tempIndex = 0;

                if (s_DicItemByIndex == null)
                {
                    s_DicItemByIndex = new Dictionary<uint, LanternShopItemInfo>();
                }
                s_DicItemByIndex.Clear();

                for (int i = 0; i < exchangeList.Count; i++)
                {
                    info = exchangeList[i];
                    if (info != null)
                    {
                        tempIndex = info.m_nIndex;
                        if (!s_DicItemByIndex.ContainsKey(tempIndex))
                        {
                            s_DicItemByIndex.Add(tempIndex, info);
                        }
                        else
                        {
                            Debug.LogWarning("LanternShopData.InitIndexDict index already contains, index:" + tempIndex);
                        }
                    }
                }
            }
        }

        private static LanternShopItemInfo GetInfoByIndex(uint index)
        {
            LanternShopItemInfo info = null;
            if (s_DicItemByIndex != null && s_DicItemByIndex.ContainsKey(index))
            {
                info = s_DicItemByIndex[index];
            }
            return info;
        }

        /// <summary>
        /// For example, (zone 1, index 5), (zone 0, index 9) and (zone 1, index 2) sort as 0/9,
        /// then 1/2, then 1/5.
        /// </summary>
        private static int CompareGoodsZoneUP(LanternShopItemInfo x, LanternShopItemInfo y)
        {
            if (x.m_LockZone == y.m_LockZone)
            {
                return x.m_nIndex.CompareTo(y.m_nIndex);
            }
            return x.m_LockZone.CompareTo(y.m_LockZone);
        }

        /// <summary>
        /// Key getter for SortComparer; a null entry yields 0.
        /// </summary>
        private static IComparable GetFashion(LanternShopItemInfo info)
        {
            return info == null ? 0 : ItemDataMgr.GetFashionValueById(info.ExchangeItemId);
        }

        private static IComparable GetIndex(LanternShopItemInfo info)
        {
            return info == null ? 0 : info.m_nIndex;
        }

        #endregion

        #region 筛选分类

        /// <summary>
        /// The result replaces the shown lists even when it is empty, and an empty result also
        /// opens a tips box.
        /// </summary>
        public static void RefreshBySearchAttribute(GoodsType goodsType, byte nAttr)
        {
            	var searchList = GetGoodsListByAttribute(goodsType, nAttr);
                SetResultList(searchList);
                if (searchList.Count == 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_SearchGoods_Null"), null);
                }
        }

        private static List<LanternShopItemInfo> GetGoodsListByAttribute(GoodsType goodsType,byte nAttr)
        {
            return ClothAttributeData.GetLanternMallListByAttr(GetGoodsListByType(goodsType), nAttr);
        }
        private static Dictionary<GoodsType, Dictionary<byte, bool>> s_ClothAttribute = new Dictionary<GoodsType, Dictionary<byte, bool>>();
        /// <summary>
        /// Caches, per type and attribute, whether the attribute filter finds any item. A stored
        /// answer is returned without being recomputed, and no method here removes entries.
        /// </summary>
        public static bool IsHasAttribute(GoodsType goodType,byte nAttr)
        {
            bool bIsHas = false;
            if (s_ClothAttribute == null)
            {
                s_ClothAttribute = new Dictionary<GoodsType, Dictionary<byte, bool>>();
            }
            if (s_ClothAttribute.ContainsKey(goodType))
            {
                if (s_ClothAttribute[goodType].ContainsKey(nAttr))
                {
                    bIsHas = s_ClothAttribute[goodType][nAttr];
                }
                else
                {
                    bIsHas = GetGoodsListByAttribute(goodType, nAttr).Count > 0;
                    s_ClothAttribute[goodType].Add(nAttr, bIsHas);
                }
            }
            else
            {
                bIsHas = GetGoodsListByAttribute(goodType, nAttr).Count > 0;
                Dictionary<byte, bool> dicAttr = new Dictionary<byte, bool>();
                dicAttr.Add(nAttr, bIsHas);
                s_ClothAttribute.Add(goodType, dicAttr);
            }
            return bIsHas;
        }
        #endregion
    }
}
