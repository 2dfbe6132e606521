/*
 * Keeps a master list of T items and serves a filtered, sorted view of it by goods types, sort
 * type, name text and attribute. Setting MainList rebuilds all state through the adapter that maps
 * each T to a CItemInfo: the begin-sorted list, one cached list per goods type, and counts per
 * goods type and attribute. The criteria setters only raise a dirty flag. Reading CurrentList then
 * assembles, sorts and caches the list under a goods-types-plus-sort key, and applies the name and
 * attribute filters on a copy. Add and Remove patch the main list, counts and cache lists in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Mall;
using UnityEngine;

namespace PrideLor.Client.Logic.ClothDecompose
{
    /// <summary>
    /// Items the adapter maps to null stay in the main list but get no goods type entry or
    /// attribute count, and the name and attribute filters keep them rather than remove them.
    /// </summary>
    public class ItemFilter<T> : IItemFilter
    {
        #region Private constant
        /// <summary>
        /// The comma separates goods type numbers inside a cache key and the bar separates that
        /// list from the sort type, so a key reads like "3,5|1"; ContainsKey and GetSortType split
        /// keys back apart on these same characters.
        /// </summary>
        private const char GOODS_TYPE_SPILT = ',';
        private const char KEY_SPILT_CHAR = '|';
        #endregion


        #region Construct and Deconstruct
        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="sortComparerFactory">Sort Comparer factory</param>
        /// <param name="cItemBaseAdapter">AutoMap to CItemBase fucntion</param>
        public ItemFilter(
            Dictionary<SortType, CallbackReturn<SortComparer<T>>> sortComparerFactory, 
            CallbackReturn<CItemInfo, T> cItemBaseAdapter)
        {
            // Either argument may be null. Without a factory no comparer is found, so List.Sort
            // falls back to its default comparer. Without an adapter only the main list and the
            // all-goods cache are built, and no name or attribute filtering happens.
            m_SortComparerFactory = sortComparerFactory;
            m_CItemBaseAdapter = cItemBaseAdapter;
        }
        #endregion


        #region Public

        #region Filed
        /// <summary>
        /// Do data changed
        /// </summary>
        public bool DataChanged
        {
            get
            {
                return m_DataChanged;
            }
        }

        /// <summary>
        /// Data main list
        /// </summary>
        public IEnumerable<T> MainList
        {
            set
            {
                // Clear drops every cache before fresh containers are made. The current goods
                // types, sort type and filter text are kept, and the dirty flag makes the next
                // CurrentList read rebuild from the new data.
                Clear();
                m_DataChanged = true;
                m_MainList = new List<T>();
                m_GoodsTypeDic = new Dictionary<T, List<GoodsType>>();
                m_AllCache = new Dictionary<string, List<T>>();
                m_AttributeCountDic = new Dictionary<string, int>();
                // The main list is sorted once with the SortType_Begin comparer, and a copy is
                // cached under the key for GoodsCategory.All's types with that sort. The per-type
                // lists below are filled by walking this sorted list, so each inherits the same
                // order without being sorted again.
                if (value != null)
                {
                    //Add to main list
                    m_MainList.AddRange(value);
                    //Sort it
                    m_MainList.Sort(GetSortComparer(SortType.SortType_Begin));
                    //Add to all cache
                    m_AllCache.Add(
                        GetFilterKey(SortType.SortType_Begin, GoodsCategory.All.GoodsTypes),
                        new List<T>(m_MainList));

                    if (m_CItemBaseAdapter != null)
                    {
                        byte nAttr = 0;
                        List<GoodsType> goodsTypeList = null;
                        T t = default(T);
                        CItemInfo itemInfo = null;
                        GoodsType goodsType = GoodsType.NONE;
                        string key = null;
                        
                        //Add to goodsType dictionary and category cache
                        for (int i = 0, iCnt = m_MainList.Count; i < iCnt; ++i)
                        {
                            t = m_MainList[i];
                            itemInfo = m_CItemBaseAdapter(t);
                            // Items with no item info, or whose info gives no goods types, end up
                            // only in the main list and the all-goods cache.
                            if(itemInfo == null)
                            {
                                continue;
                            }
                            goodsTypeList = GoodsCategory.GetTypesByItemInfo(itemInfo);
                            if (goodsTypeList == null)
                            {
                                continue;
                            }
                            // Input items must be distinct, since Dictionary.Add throws on a
                            // repeated key.
                            m_GoodsTypeDic.Add(t, goodsTypeList);
                            for (int j = 0, jCnt = goodsTypeList.Count; j < jCnt; ++j )
                            {
                                goodsType = goodsTypeList[j];
                                // Each goods type the item belongs to gets its own begin-sorted
                                // cache list, created on first use, so an item listed under two
                                // types lands in both lists.
                                key = GetFilterKey(SortType.SortType_Begin, goodsType);
                                if (m_AllCache.ContainsKey(key))
                                {
                                    m_AllCache[key].Add(t);
                                }
                                else
                                {
                                    List<T> goodsTypeArr = new List<T>();
                                    goodsTypeArr.Add(t);
                                    m_AllCache.Add(key, goodsTypeArr);
                                }
                            }

                            //Add attribute count
                            nAttr = itemInfo.AttrId;
                            for (int j = 0, jCnt = goodsTypeList.Count; j < jCnt; ++j)
                            {
                                // Counts are kept per goods type and attribute pair, so one item
                                // with two types raises two counters. Remove lowers the same pairs
                                // and IsHasAttribute reads them.
                                AddAttribute(goodsTypeList[j], nAttr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Current filter Goods Type
        /// </summary>
        public GoodsType[] CurGoodsType
        {
            get
            {
                return m_CurGoodsType;
            }
            set
            {
                // This compares array references, not contents. Assigning a new array with the
                // same types still marks the data changed, while editing the current array in
                // place does not.
                if (m_CurGoodsType != value)
                {
                    m_CurGoodsType = value;
                    m_DataChanged = true;
                }
            }
        }

        /// <summary>
        /// Current filter sort type
        /// </summary>
        public SortType CurSortType
        {
            set
            {
                // The data is marked changed only when the sort type really differs, so setting
                // the same one again forces no rebuild.
                if (m_CurSortType != value)
                {
                    m_DataChanged = true;
                    m_CurSortType = value;
                }
            }
        }

        /// <summary>
        /// Current filter wording
        /// </summary>
        public string CurFilter
        {
            set
            {
                // The new text is compared with the filter applied at the last rebuild, not with
                // this setter's previous value, so typing and then restoring the old text leaves
                // nothing to redo. When a rebuild is already pending the comparison is skipped.
                if (!m_DataChanged)
                {
                    //In case clicked hot label after typed letters in searchbox
                    if (m_LastFilter != value)
                    {
                        m_DataChanged = true;
                    }
                }
                m_CurrentFilter = value;
            }
        }

        /// <summary>
        /// Current filter attribute
        /// </summary>
        public byte Attr
        {
            set
            {
                //In case clicked hot label after typed letters in searchbox
                if (!m_DataChanged)
                {
                    // An attribute of zero means no attribute filter; the comparison is skipped
                    // when a rebuild is already pending.
                    if (m_CurAttr != value)
                    {
                        m_DataChanged = true;
                    }
                }
                m_CurAttr = value;
            }
        }

        /// <summary>
        /// Current filtered list
        /// </summary>
        public List<T> CurrentList
        {
            get
            {
                // All the work is deferred to this getter. While the flag is clear, repeated reads
                // return the same list object without touching the caches.
                if (m_DataChanged)
                {
                    //Just used for null
                    m_CurrentList = TryGetFilterList(m_CurSortType, m_CurGoodsType);
                    // The first choice is a cached list for exactly these goods types and this
                    // sort. Keys are order-sensitive, so types given as 5,3 and as 3,5 are cached
                    // under different keys.
                    if (m_CurrentList == null)
                    {
                        //Try to get List By sort type begin, and sort CurrentList
                        m_CurrentList = TryGetFilterList(SortType.SortType_Begin, m_CurGoodsType);
                        // The second choice is the same types in begin order, which is re-sorted
                        // below. Failing that, the list is merged from each selected type's own
                        // begin-sorted list.
                        if (m_CurrentList == null)
                        {
                            //Get select goodstypes list and sortted put into m_CurrentList
                            m_CurrentList = new List<T>();
                            List<T> goodsTypeList = null;
                            T t = default(T);
                            for (int i = 0, iCnt = m_CurGoodsType.Length; i < iCnt; ++i)
                            {
                                goodsTypeList = TryGetFilterList(SortType.SortType_Begin, m_CurGoodsType[i]);
                                if (goodsTypeList == null)
                                {
                                    continue;
                                }
                                for (int j = 0, jCnt = goodsTypeList.Count; j < jCnt; ++j)
                                {
                                    t = goodsTypeList[j];
                                    // List.Contains stops an item that belongs to several selected
                                    // types from being added twice.
                                    if (m_CurrentList.Contains(t))
                                    {
                                        continue;
                                    }
                                    m_CurrentList.Add(t);
                                }
                            }
                        }
                        //Cache List
                        if (m_CurrentList != null)
                        {
                            // The list is copied before sorting so that the begin-order cache
                            // entry it may have come from is not reordered. The sorted copy is
                            // then stored under the current key, so the next read with the same
                            // types and sort is served by the first lookup.
                            m_CurrentList = new List<T>(m_CurrentList);
                            m_CurrentList.Sort(
                                GetSortComparer(m_CurSortType));
                        }

                        m_AllCache[GetFilterKey(m_CurSortType, m_CurGoodsType)] = m_CurrentList;
                    }

                    //Do custom filter
                    if (m_CurrentList != null && m_CItemBaseAdapter != null)
                    {
                        CItemInfo itemInfo = null;
                        bool changed = false;
                        //name filter
                        if (!string.IsNullOrEmpty(m_CurrentFilter))
                        {
                            // The name and attribute filters work on a fresh copy, made at most
                            // once through the changed flag, so the cached sorted list is never
                            // trimmed. With no name text and attribute zero, the cached list
                            // object itself is returned.
                            if (!changed)
                            {
                                m_CurrentList = new List<T>(m_CurrentList);
                                changed = true;
                            }
                            string strName = null;
                            //bacause nameFilter.Contains cost a lot performance,
                            //so we remove it from back to front
                            for (int i = m_CurrentList.Count - 1; i >= 0; --i)
                            {
                                // Walking backwards keeps the indexes of the entries not yet
                                // visited valid while RemoveAt shifts the later ones.
                                itemInfo = m_CItemBaseAdapter(m_CurrentList[i]);
                                if(itemInfo == null)
                                {
                                    continue;
                                }
                                strName = itemInfo.m_strName;
                                // string.Contains is an ordinal, case-sensitive substring test, so
                                // a filter of "Red" keeps "Red Dress" but drops "red dress".
                                if (strName != null && strName.Contains(m_CurrentFilter))
                                {
                                    continue;
                                }
                                m_CurrentList.RemoveAt(i);
                            }
                        }

                        //attr filter
                        if (m_CurAttr > 0)
                        {
                            byte nAttr = 0;
                            if (!changed)
                            {
                                m_CurrentList = new List<T>(m_CurrentList);
                                changed = true;
                            }
                            //bacause nameFilter.Contains cost a lot performance,
                            //so we remove it from back to front
                            for (int i = m_CurrentList.Count - 1; i >= 0; --i)
                            {
                                itemInfo = m_CItemBaseAdapter(m_CurrentList[i]);
                                if (itemInfo == null)
                                {
                                    continue;
                                }
                                nAttr = itemInfo == null ? (byte)0 : itemInfo.AttrId;
                                // Only items whose AttrId equals the chosen attribute survive;
                                // with attribute 2, an item with AttrId 0 is removed.
                                if (m_CurAttr != nAttr)
                                {
                                    m_CurrentList.RemoveAt(i);
                                }
                            }
                        }
                    }

                    // Recording the applied text lets the CurFilter setter ignore a later
                    // assignment of the same text.
                    m_LastFilter = m_CurrentFilter;
                    m_DataChanged = false;
                }
                return m_CurrentList;
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Clear filtered data
        /// </summary>
        public void Clear()
        {
            // Only the cache references are dropped. The criteria, the comparer cache and
            // m_CurrentList stay, so a list obtained earlier from CurrentList still holds its
            // items.
            m_MainList = null;
            m_GoodsTypeDic = null;
            m_AllCache = null;
            m_AttributeCountDic = null;
        }

        /// <summary>
        /// Add a list to manager
        /// </summary>
        /// <param name="t"></param>
        public void Add(T t)
        {
            // An item already present is ignored, which also keeps the goods type dictionary's Add
            // below from meeting a repeated key.
            if (m_MainList.Contains(t))
            {
                return;
            }

            m_MainList.Add(t);
            m_DataChanged = true;

            //have no data cache or no map function,
            //which means the filter adpter logic just inital, cache will be update later
            if (m_AllCache == null || m_CItemBaseAdapter == null)
            {
                return;
            }

            // With no cache yet, or no adapter to read goods types from, the item only joins the
            // main list.
            CItemInfo itemInfo = m_CItemBaseAdapter(t);
            if (itemInfo == null)
            {
                return;
            }

            List<GoodsType> goodsTypeList = GoodsCategory.GetTypesByItemInfo(itemInfo);
            if (goodsTypeList == null)
            {
                return;
            }
            if (m_GoodsTypeDic != null)
            {
                m_GoodsTypeDic.Add(t, goodsTypeList);
            }

            //Add attribute count
            byte attr = itemInfo.AttrId;
            for (int i = 0, iCnt = goodsTypeList != null ? goodsTypeList.Count : 0; i < iCnt; i++ )
            {
                AddAttribute(goodsTypeList[i], attr);
            }

            int nMinIndex = 0;
            int nMaxIndex = 0;
            List<T> goodsTypeArr = null;
            SortComparer<T> sortCompare = null;

            // Every cache key that names at least one of the item's goods types gets the item
            // inserted at its sorted position, whatever sort type that key carries. Keys sharing
            // no type with the item are left alone.
            foreach (string key in m_AllCache.Keys)
            {
                if (!ContainsKey(key, goodsTypeList))
                {
                    continue;
                }
                goodsTypeArr = m_AllCache[key];
                if (goodsTypeArr == null)
                {
                    continue;
                }

                // An empty list needs no comparison, so the item simply becomes its only entry.
                if (goodsTypeArr.Count <= 0)
                {
                    goodsTypeArr.Add(t);
                    continue;
                }

                //Get sort Comparer
                sortCompare = GetSortComparer(GetSortType(key));
                // A key whose sort type has no comparer is skipped, including the SortType_End
                // that GetSortType returns for an unparsable key, and that list does not receive
                // the item.
                if (sortCompare == null)
                {
                    continue;
                }

                //Make it be 0 default add to head
                nMinIndex = 0;
                // The head and tail checks settle the common cases cheaply, and they guarantee
                // that the binary search below starts with list[min] <= t <= list[max].
                if (sortCompare.Compare(t, goodsTypeArr[nMinIndex]) < 0)
                {
                    goodsTypeArr.Insert(nMinIndex, t);
                    continue;
                }

                //Insert to sorted OCItem queue
                nMaxIndex = goodsTypeArr.Count - 1;
                //Make it be maxCount default to add to tail
                if (sortCompare.Compare(goodsTypeArr[nMaxIndex], t) < 0)
                {
                    goodsTypeArr.Add(t);
                    continue;
                }

                int iMid = 0;
                //Using Quick Index algorithm to quick Insert
                while (nMinIndex < nMaxIndex - 1)
                {
                    // The search narrows [min, max] until the two are adjacent, then inserts at
                    // max. Inserting 25 into 10,20,30,40: min 0, max 3; mid 1 (20) is not greater,
                    // so min becomes 1; mid 2 (30) is greater, so max becomes 2. The loop stops
                    // and 25 goes to index 2, giving 10,20,25,30,40.
                    iMid = (nMinIndex + nMaxIndex) / 2;
                    if (sortCompare.Compare(t, goodsTypeArr[iMid]) < 0)
                    {
                        nMaxIndex = iMid;
                        continue;
                    }

                    nMinIndex = iMid;
                }

                // The insertion is in place, so it also changes a list that CurrentList returned
                // earlier when that list was the cached one itself.
                goodsTypeArr.Insert(nMaxIndex, t);
            }
        }

        /// <summary>
        /// Remove a List from ItemFilter
        /// </summary>
        /// <param name="t"></param>
        public void Remove(T t)
        {
            // The goods type entry is dropped before the main list check, so it goes even when the
            // item is not in the main list.
            if(m_GoodsTypeDic != null)
            {
                m_GoodsTypeDic.Remove(t);
            }
            // An item that is not in the main list ends the call here, with no counter or cache
            // change.
            if (!m_MainList.Remove(t))
            {
                return;
            }
            m_DataChanged = true;
            // Goods types are recomputed from the item info rather than read from m_GoodsTypeDic.
            // This lowers the pairs raised when the item was added, as long as its info still
            // gives the same types and attribute.
            if (m_CItemBaseAdapter != null)
            {
                //continue to remove from attr cache
                CItemInfo itemInfo = m_CItemBaseAdapter(t);
                if (itemInfo != null)
                {
                    List<GoodsType> goodsTypeList = GoodsCategory.GetTypesByItemInfo(itemInfo);
                    byte nAttr = itemInfo.AttrId;
                    for (int i = 0, iCnt = goodsTypeList != null ? goodsTypeList.Count : 0; i < iCnt; i++)
                    {
                        RemoveAttribute(goodsTypeList[i], nAttr);
                    }
                }
            }

            if (m_AllCache == null)
            {
                return;
            }

            // The item is removed from every cached list, not only from those of its goods types;
            // List.Remove does nothing on lists that do not hold it.
            foreach (List<T> commonItems in m_AllCache.Values)
            {
                if (commonItems == null)
                {
                    continue;
                }
                commonItems.Remove(t);
            }
        }

        /// <summary>
        /// Contains T or not
        /// </summary>
        /// <param name="t"></param>
        public bool Contains(T t)
        {
            // This is false before MainList is first set and after Clear.
            return m_MainList != null ? m_MainList.Contains(t) : false;
        }
        #endregion

        #endregion

        #region Private

        /// <summary>
        /// Try to get filter list
        /// </summary>
        /// <param name="sortType"></param>
        /// <param name="goodsType"></param>
        /// <returns></returns>
        private List<T> TryGetFilterList(SortType sortType, params GoodsType[] goodsType)
        {
            // Null is returned when there is no cache or no list under the built key, and
            // CurrentList takes that as its signal to fall back.
            string key = GetFilterKey(sortType, goodsType);
            return m_AllCache != null && m_AllCache.ContainsKey(key) ? m_AllCache[key] : null;
        }

        /// <summary>
        ///  if m_AllCache contain a special key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="types"></param>
        /// <returns></returns>
        private bool ContainsKey(string key, List<GoodsType> types)
        {
            // Only the part before the bar is read. For "3,5|1" it checks 3 and 5 against the
            // item's types and returns true on the first match, while an empty type part parses to
            // nothing and gives false.
            string[] keys = key.Split(KEY_SPILT_CHAR);
            if (keys.Length > 0)
            {
                keys = keys[0].Split(GOODS_TYPE_SPILT);
                int nGoodsType = 0;
                for (int i = 0, iCnt = keys != null ? keys.Length : 0; i < iCnt; i++ )
                {
                    if (!int.TryParse(keys[i], out nGoodsType))
                    {
                        continue;
                    }
                    if (!types.Contains((GoodsType)nGoodsType))
                    {
                        continue;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get sort type from string
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private SortType GetSortType(string key)
        {
            // The number after the bar is read, so "3,5|1" gives sort type 1. A key without a
            // parsable second part yields SortType_End.
            string[] keys = key.Split(KEY_SPILT_CHAR);
            if (keys.Length > 1)
            {
                byte nSortType = 0;
                if (byte.TryParse(keys[1], out nSortType))
                {
                    return (SortType)nSortType;
                }
            }

            return SortType.SortType_End;
        }

        /// <summary>
        /// Get filter key
        /// </summary>
        /// <param name="goodsType"></param>
        /// <returns></returns>
        private string GetFilterKey(SortType sortType, params GoodsType[] goodsType)
        {
            // Types are written as their integer values joined by commas, then the bar and the
            // sort type's byte value. Types 3 and 5 with sort type 1 give "3,5|1", and a null or
            // empty type array gives "|1".
            StringBuilder builder = new StringBuilder();
            for (int i = 0, iCnt = goodsType == null ? 0 : goodsType.Length; i < iCnt; ++i)
            {
                if (i > 0)
                {
                    builder.Append(GOODS_TYPE_SPILT);
                }
                builder.Append((int)goodsType[i]);
            }
            //Add extra sort type
            builder.Append(KEY_SPILT_CHAR);
            builder.Append((byte)sortType);
            return builder.ToString();
        }

        /// <summary>
        /// 获取排序算法
        /// </summary>
        /// <param name="type">类型</param>
        /// <returns>返回排序算法，如果没有该类型算法返回
        /// null</returns>
        private SortComparer<T> GetSortComparer(SortType type)
        {
            SortComparer<T> comparer = null;
            // Comparers are created lazily. The cache dictionary is made on the first call, and
            // each sort type's factory callback runs once, after which its comparer is reused.
            if (m_SortComparerCache == null)
            {
                m_SortComparerCache = new Dictionary<SortType, SortComparer<T>>();
            }

            if (m_SortComparerCache.ContainsKey(type))
            {
                comparer = m_SortComparerCache[type];
            }

            // Null comes back when the sort type has no factory entry or its callback is null. Add
            // then skips that list, while List.Sort falls back to its default comparer.
            if (comparer == null 
                && m_SortComparerFactory != null 
                && m_SortComparerFactory.ContainsKey(type))
            {
                CallbackReturn<SortComparer<T>> callback = m_SortComparerFactory[type];
                if (callback != null)
                {
                    comparer = callback();
                    m_SortComparerCache.Add(type, comparer);
                }
            }

            return comparer;
        }

        /// <summary>
        /// Is Has Attribute
        /// </summary>
        /// <param name="goodsType"></param>
        /// <param name="nattr"></param>
        /// <returns></returns>
        public bool IsHasAttribute(GoodsType goodsType, byte nattr)
        {
            // This is true only while at least one counted item under this goods type carries this
            // attribute. A pair never seen, or one counted back down to zero, gives false.
            string strKey = GetAttrKey(goodsType, nattr);
            return m_AttributeCountDic != null
                && m_AttributeCountDic.ContainsKey(strKey)
                ? (m_AttributeCountDic[strKey] > 0) : false;
        }

        /// <summary>
        /// Get Attribute Key
        /// </summary>
        /// <param name="goodsType"></param>
        /// <param name="nattr"></param>
        /// <returns></returns>
        private string GetAttrKey(GoodsType goodsType, byte nattr)
        {
            // Unlike GetFilterKey, the goods type is appended through the enum's ToString, which
            // gives its name rather than its number. These keys are only used in
            // m_AttributeCountDic.
            return string.Empty + goodsType + KEY_SPILT_CHAR + nattr;
        }

        /// <summary>
        /// Add Attribute
        /// </summary>
        /// <param name="goodsType"></param>
        /// <param name="nattr"></param>
        private void AddAttribute(GoodsType goodsType, byte nattr)
        {
            string strKey = GetAttrKey(goodsType, nattr);
            if (m_AttributeCountDic != null)
            {
                if(!m_AttributeCountDic.ContainsKey(strKey))
                {
                    // A missing pair starts at zero before the increment, so the first item gives
                    // a count of one.
                    m_AttributeCountDic[strKey] = 0;
                }
                ++m_AttributeCountDic[strKey];
            }
            else
            {
                Debug.LogError("ItemFilter.AddAttribute m_AttributeCountDic can not be null");
            }
        }

        /// <summary>
        /// Remove Attribute
        /// </summary>
        /// <param name="goodsType"></param>
        /// <param name="nattr"></param>
        private void RemoveAttribute(GoodsType goodsType, byte nattr)
        {
            string strKey = GetAttrKey(goodsType, nattr);
            if (m_AttributeCountDic != null)
            {
                // The count never drops below zero; lowering an absent or zero pair only logs an
                // error.
                if (m_AttributeCountDic.ContainsKey(strKey)
                    && m_AttributeCountDic[strKey] > 0)
                {
                    --m_AttributeCountDic[strKey];
                }
                else
                {
                    Debug.LogError("ItemFilter.RemoveAttrbute key:" + strKey + " already empty");
                }
            }
            else
            {
                Debug.LogError("ItemFilter.RemoveAttribute m_AttributeCountDic can not be null");
            }
        }
        #endregion

        #region Field
        /// <summary>
        /// Sort function dictionary
        /// </summary>
        private Dictionary<SortType, CallbackReturn<SortComparer<T>>> m_SortComparerFactory = null;
        /// <summary>
        /// CItemBase map to T function
        /// </summary>
        private CallbackReturn<CItemInfo, T> m_CItemBaseAdapter;
        /// <summary>
        /// Item List
        /// </summary>
        private List<T> m_MainList = null;
        /// <summary>
        /// cache for all goods type list after sort
        /// </summary>
        private Dictionary<string, List<T>> m_AllCache = null;
        /// <summary>
        /// sort algorithm cache
        /// </summary>
        private Dictionary<SortType, SortComparer<T>> m_SortComparerCache = null;
        /// <summary>
        /// 物品对应的GoodsType
        /// </summary>
        private Dictionary<T, List<GoodsType>> m_GoodsTypeDic = null;
        /// <summary>
        /// 该服装Attribute（颜色）对应的数量
        /// </summary>
        private Dictionary<string, int> m_AttributeCountDic;
        /// <summary>
        /// 是否需要反映数据改变，默认值为false
        /// 用于优化存在大量重复操作，delayed reactive to m_AllCache
        /// </summary>
        private bool m_DataChanged = false;
        /// <summary>
        /// 当前过滤的GoodsType类型
        /// </summary>
        private GoodsType[] m_CurGoodsType;
        /// <summary>
        /// 当前归类过滤的SortType类型
        /// </summary>
        private SortType m_CurSortType;
        /// <summary>
        /// 上一次名字过滤
        /// </summary>
        private string m_LastFilter;
        /// <summary>
        /// 当前名字过滤
        /// </summary>
        private string m_CurrentFilter;
        /// <summary>
        /// 该服装Attribute ，只用作临时变量
        /// </summary>
        private byte m_CurAttr;
        /// <summary>
        /// Current filtered list
        /// </summary>
        private List<T> m_CurrentList = null;
        #endregion
    }
}
