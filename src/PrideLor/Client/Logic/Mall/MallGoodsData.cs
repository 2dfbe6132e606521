/*
 * Holds the client's mall catalogue in static tables: every good by id, and for each goods type
 * the list of goods filed under it. Goods arrive either in one block (SerializeData, then Load) or
 * in numbered pages (LoadPart); each gets an increasing sort index and its item info before being
 * filed, and IsGoodsLoaded turns true only when a full load ends. Query methods filter those lists
 * by gender filter, coin type, name or cloth attribute, and order them by sort index or by
 * newness. RefreshMallGoodsInfo replaces, adds or removes single goods in both tables. CHotCommend
 * and CMallCommendData keep the rotating hot recommendations for the male and female lists.
 */
using RealTime = UnityEngine.Time;

using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using UnityEngine;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// 商品数据数据管理器
    /// </summary>
    public class MallGoodsData
    {
        // the mark for has loaded all goods data
        private static bool m_bIsGoodsLoaded = false;

        //商城帮助信息内容
        public static string m_strMallHelpContent = string.Empty;
        //商城帮助信息标题
        public static string m_strMallHelpTitle = string.Empty;

        #region GoodsData
        /// <summary> all the goods by id  </summary>
        static private Dictionary<uint, MallGood> s_dicMallGoods = new Dictionary<uint, MallGood>();
        /// <summary> data by display in mall, store by type  </summary>
        static private Dictionary<GoodsType, List<MallGood>> s_dicDataByGoodsType = new Dictionary<GoodsType, List<MallGood>>();
        /// <summary>所有服饰的新品排序字段</summary>
        static int m_SortedIndex = 1;
        // current sort condition
        static private SortType m_CurSortType = SortType.SortType_Begin;
        #endregion
        #region ClothAttribute

        // dictionary
        // key      the goodsType 
        // value   key1:cloth's attr value2:whether there has hat goods
        static Dictionary<GoodsType, Dictionary<byte, bool>> s_ClothAttribute = new Dictionary<GoodsType, Dictionary<byte, bool>>();
        #endregion

        #region Interface

        static public SortType CurSortType
        {
            get { return m_CurSortType; }
            set { m_CurSortType = value; }
        }

        static public bool IsGoodsLoaded
        {
            get { return m_bIsGoodsLoaded; }
        }

        // load goods data
        static public void Load(XQHashtable goodsMap)
        {
            // The sort index follows the hashtable's enumeration order, starting at 1 for each
            // full load.
            Clear();
            int nIndex = 1;
            foreach (uint key in goodsMap.Keys)
            {
                MallGood good = (MallGood)goodsMap[key];
                good.m_nSortedIndex = nIndex;
                Add(good);
                nIndex++;
            }
            m_bIsGoodsLoaded = true;
        }

        /// <summary>
        /// Pages are applied in order: page 1 wipes the catalogue, later pages append to it, and
        /// the goods count as loaded only after the page whose index equals m_Total.
        /// </summary>
        static public void LoadPart(GameMsg_S2C_AllMallGoodsInfo res)
        {
            if (res.m_CurrentIndex == 1)
            {
                DestroyData();
            }
            foreach (uint key in res.aGoodMap.Keys)
            {
                MallGood good = (MallGood)res.aGoodMap[key];
                // m_SortedIndex carries on across pages, so with 3 goods on page 1 the first good
                // of page 2 gets index 4; DestroyData sets it back to 1.
                good.m_nSortedIndex = m_SortedIndex;
                Add(good);
                m_SortedIndex++;
            }

            if (res.m_CurrentIndex == res.m_Total)
            {
                m_bIsGoodsLoaded = true;
            }
        }

        /// <summary>
        ///  Get goods by id,return null if id not exit
        /// </summary>
        static public MallGood GetMallGoods(uint id)
        {
            // Returns the stored instance itself, not a copy, so callers such as the cart write
            // into the catalogue's object.
            MallGood ms = null;
            s_dicMallGoods.TryGetValue(id, out ms);
            return ms;
        }

        static private List<MallGood> GetGoodsListByType(GoodsType type)
        {
            List<MallGood> lstGoods = null;
            s_dicDataByGoodsType.TryGetValue(type, out lstGoods);

            return lstGoods;
        }

        /// <summary>
        /// Returns goods of one type. Without a gender filter and with every coin type it returns
        /// the stored list itself, so callers must not change it.
        /// </summary>
        static private List<MallGood> GetGoodsList(GoodsType type, GoodsCoinCategory coinType)
        {
            List<MallGood> lstGoodsList = GetGoodsListByType(type);
            if (lstGoodsList == null)
            {
                return new List<MallGood>();
            }

            // Filtering runs when a gender filter is set or a single coin category is requested;
            // child clothes are left out only on this path.
            if (MallGenderFilter.GenderFilter != Sex_Type.None || coinType != GoodsCoinCategory.ALL)
            {

                List<MallGood> tempListGoods = new List<MallGood>();

                for (int i = 0, iListLen = lstGoodsList.Count; i < iListLen; ++i)
                {
                    MallGood good = lstGoodsList[i];
                    if (null != good)
                    {

                        // Example: with coinType GlodCoin, a good paid by MB is dropped by
                        // CheckGoodsCoinType even if its sex matches.
                        if (MallGenderFilter.IsCurrentSexGood(good.m_ItemInfo.m_SexNeed) &&
                            CheckGoodsCoinType(coinType, (Pay_Type)good.m_nPayType) &&
                            null != good.m_ItemInfo && !good.m_ItemInfo.IsChildCloth())
                        {
                            tempListGoods.Add(good);
                        }
                    }
                    else
                    {
                        Debug.LogError("MallGoodsData GetGoodsList failed.MallGood can not be null.");
                    }
                }
                return tempListGoods;
            }
            else
            {
                return lstGoodsList;
            }

        }

        /// <summary>
        /// Maps a coin category onto the pay types it covers: GlodCoin takes GlodCoin and
        /// MBbindAndGlodCoinPencent, MB takes MB and MBbind, and ALL accepts every pay type.
        /// </summary>
        static private bool CheckGoodsCoinType(GoodsCoinCategory coinType, Pay_Type payType)
        {
            if (coinType == GoodsCoinCategory.ALL)
            {
                return true;
            }

            if (coinType == GoodsCoinCategory.GlodCoin)
            {
                return (payType == Pay_Type.GlodCoin || payType == Pay_Type.MBbindAndGlodCoinPencent);
            }

            if (coinType == GoodsCoinCategory.MB)
            {
                return (payType == Pay_Type.MB || payType == Pay_Type.MBbind);
            }

            // Any other category is logged and matches nothing.
            Debug.LogError("MallGoodsData Invalide GoodsCoinType=" + coinType);
            return false;
        }
        /// <summary>
        /// get goods given goods types and given coinType
        /// if coinType is ALL selcet all goods
        /// </summary>
        static public List<MallGood> GetGoodsListByTypeArray(GoodsType[] types, GoodsCoinCategory coinType)
        {
            // A good filed under two of the requested types is added once for each type, so it can
            // appear twice.
            List<MallGood> lstGoods = new List<MallGood>();

            //全部显示时，直接使用sort_index排序
            if (CommonValue.s_PackageType == Package_Type.All)
            {
                // In the All package every listed type is merged, and the whole result is ordered
                // by ascending m_nSortedIndex.
                for (int i = types.Length, j = 0; j < i; j++)
                {
                    lstGoods.AddRange(GetGoodsList(types[j], coinType));
                }

                lstGoods.Sort(Compare_SortGoods);
            }
            else//非全部需要排序
            {
                // Otherwise new clothes and all non-cloth goods come first, then clothes that are
                // not new, each group sorted by sort index; for example a new cloth at index 5, an
                // old cloth at 2 and a non-cloth at 3 come out as 3, 5, 2.
                List<MallGood> normalList = new List<MallGood>();
                List<MallGood> newList = new List<MallGood>();
                for (int i = types.Length, j = 0; j < i; j++)
                {
                    List<MallGood> dicGoodsList = GetGoodsList(types[j], coinType);

                    for (int k = dicGoodsList.Count, p = 0; p < k; p++)
                    {
                        MallGood good = dicGoodsList[p];
                        if (good != null)
                        {
                            if (good.m_ItemInfo.IsCloth())//服饰
                            {
                                if (good.m_ItemInfo.m_bIsNew)//新品
                                    newList.Add(good);
                                else  //非新品
                                    normalList.Add(good);
                            }
                            else //非服饰
                                newList.Add(good);
                        }
                        else
                        {
                            Debug.LogError("MallGoodsData GetGoodsListByTypeArray failed.MallGood can not be null.");
                        }
                    }
                }


                normalList.Sort(Compare_SortGoods);
                newList.Sort(Compare_SortGoods);

                lstGoods.AddRange(newList);
                lstGoods.AddRange(normalList);
            }

            return lstGoods;
        }


        /// <summary>
        /// 模糊搜索服饰名称
        /// </summary>
        static public List<MallGood> GetGoodsListByGoodsName(string strName)
        {
            // Matching uses string.Contains, which is case-sensitive and ordinal; an empty search
            // string matches every name. Coin type is not checked here.
            List<MallGood> lstGoods = new List<MallGood>();

            //全部显示时，直接使用sort_index排序
            if (CommonValue.s_PackageType == Package_Type.All)
            {

                // This branch keeps dictionary enumeration order and does no sorting.
                foreach (var item in s_dicMallGoods)
                {

                    if (MallGenderFilter.IsCurrentSexGood(item.Value.m_ItemInfo.m_SexNeed) &&
                        item.Value.m_ItemInfo.m_strName.Contains(strName) &&
                        !item.Value.m_ItemInfo.IsChildCloth())
                    {
                        lstGoods.Add(item.Value);
                    }
                }
            }
            else//非全部需要排序
            {
                // Same grouping as GetGoodsListByTypeArray, new and non-cloth first, but neither
                // group is sorted afterwards.
                List<MallGood> normalList = new List<MallGood>();
                List<MallGood> newList = new List<MallGood>();

                foreach (var item in s_dicMallGoods.Values)
                {
                    if (MallGenderFilter.IsCurrentSexGood(item.m_ItemInfo.m_SexNeed) &&
                        item.m_ItemInfo.m_strName.Contains(strName) &&
                        !item.m_ItemInfo.IsChildCloth())
                    {
                        if (item.m_ItemInfo.IsCloth())//服饰
                        {
                            if (item.m_ItemInfo.m_bIsNew)//新品
                                newList.Add(item);
                            else  //非新品
                                normalList.Add(item);
                        }
                        else //非服饰
                            newList.Add(item);
                    }
                }
                lstGoods.AddRange(newList);
                lstGoods.AddRange(normalList);
            }
            return lstGoods;
        }

        /// <summary>
        /// 根据服饰属性类型获取服饰列表
        /// </summary>
        static public List<MallGood> GetGoodsListByAttribute(GoodsType type, byte nAttr)
        {
            // Copies the type's goods so that the stored list is not reordered; an unknown type
            // yields an empty result.
            List<MallGood> lstGoods = new List<MallGood>();

            List<MallGood> tempGoodslist = GetGoodsListByType(type);
            if (tempGoodslist == null)
            {
                tempGoodslist = new List<MallGood>();
            }

            // Child clothes are removed only when a gender filter is active.
            if (MallGenderFilter.GenderFilter != Sex_Type.None)
            {
                for (int i = 0; i < tempGoodslist.Count; i++)
                {
                    MallGood good = tempGoodslist[i];
                    if (good != null)
                    {
                        if (MallGenderFilter.IsCurrentSexGood(good.m_ItemInfo.m_SexNeed) && !good.m_ItemInfo.IsChildCloth())
                        {
                            lstGoods.Add(good);
                        }
                    }
                }
            }
            else
            {
                lstGoods.AddRange(tempGoodslist);
            }

            // Puts new goods before old ones; List.Sort is not stable, so order inside each group
            // is not kept.
            if (CommonValue.s_PackageType == Package_Type.New)
                lstGoods.Sort(CompareGoodsByNew);

            List<MallGood> attrListGoods = ClothAttributeData.GetMallGoodListByAttr(lstGoods, nAttr);

            return attrListGoods;
        }

        /// <summary>
        /// set whethere the goodsTypeList has the goods with the given attr 
        /// the attr is from ClothAttributeInfo.m_nGroupID
        /// </summary>
        static public void SetAttribute(List<byte> goodstypeList)
        {
            // Rebuilds the whole table: for each stored goods type whose byte value is in
            // goodstypeList, records for every attribute id of groups 1 to 5 whether any good of
            // that type has it.
            s_ClothAttribute.Clear();
            Dictionary<byte, bool> dicValue = null;

            List<byte> nGroupAttrIDs = null;

            foreach (var item in s_dicDataByGoodsType)
            {
                //查找属于需要的类型
                GoodsType gTpype = GoodsType.NONE;
                for (int i = 0; i < goodstypeList.Count; i++)
                {
                    if ((byte)item.Key == goodstypeList[i])
                    {
                        gTpype = item.Key;
                        break;
                    }
                }

                // Types not in goodstypeList get no entry, so IsHasAttribute returns false for
                // them.
                if (gTpype == GoodsType.NONE) continue;

                dicValue = new Dictionary<byte, bool>();

                //循环属性列表
                for (byte j = 1; j <= 5; j++)
                {
                    nGroupAttrIDs = HandbookInfoMgr.GetGroupAttrIDByGroupID(j);


                    for (byte k = 0; k < nGroupAttrIDs.Count; k++)
                    {
                        //获取含有该属性的服饰
                        List<MallGood> attrListGoods = ClothAttributeData.GetMallGoodListByAttr(item.Value, nGroupAttrIDs[k]);

                        // Dictionary.Add throws on a repeated key, so an attribute id must not be
                        // returned by two of the five groups.
                        dicValue.Add(nGroupAttrIDs[k], (attrListGoods.Count == 0) ? false : true);

                    }
                }
                if (!s_ClothAttribute.ContainsKey(item.Key))
                {
                    s_ClothAttribute.Add(item.Key, dicValue);
                }
                else
                {
                    s_ClothAttribute[item.Key] = dicValue;
                }
            }
        }

        /// <summary>
        /// whether there is the cloth attribute
        /// </summary>
        static public bool IsHasAttribute(GoodsType goodsType, byte nattr)
        {
            // Returns false for a type or attribute that was never recorded, which includes every
            // query before SetAttribute runs.
            if (s_ClothAttribute.ContainsKey(goodsType) &&
                s_ClothAttribute[goodsType].ContainsKey(nattr))
            {
                return s_ClothAttribute[goodsType][nattr];
            }
            return false;
        }


        /// <summary>
        /// 按新品排序方法
        /// </summary>
        static private int CompareGoodsByNew(MallGood x, MallGood y)
        {
            // Puts new goods first; two new or two old goods compare as equal (0), so only newness
            // decides.
            if (x.m_ItemInfo.m_bIsNew)
            {
                if (y.m_ItemInfo.m_bIsNew)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y.m_ItemInfo.m_bIsNew)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }


        /// <summary>
        /// Attaches the item definition looked up by the good's id; on failure it logs and returns
        /// false, and callers then skip the good.
        /// </summary>
        static private bool LoadItemInfo(MallGood goods)
        {
            // Load item info
            CItemInfo iteminfo = ItemDataMgr.GetByID(goods.m_nType);
            if (iteminfo != null)
            {
                goods.m_ItemInfo = iteminfo;
                return true;
            }
            else
            {
                Debug.LogError("Cannot load item info by id." + goods.m_nType);
                return false;
            }
        }
        /// <summary>
        /// add to  s_dicMallGoods and every type in s_dicDataByGoodsType
        /// </summary>
        static private void Add(MallGood goods)
        {
            //Load item info
            if (!LoadItemInfo(goods)) return;
            //s_dicMallGoods data
            if (!s_dicMallGoods.ContainsKey(goods.m_nType))
            {
                s_dicMallGoods.Add(goods.m_nType, goods);
            }

            //s_dicDataByGoodsType data
            List<GoodsType> goodsTypeList = GoodsCategory.GetGoodsTypeList(goods);
            // One good can be filed under several types; the same object is appended to each
            // type's list.
            for (int i = goodsTypeList.Count, j = 0; j < i; j++)
            {
                GoodsType type = goodsTypeList[j];
                List<MallGood> goodslist = GetGoodsListByType(type);
                if (goodslist == null)
                {
                    goodslist = new List<MallGood>();
                    s_dicDataByGoodsType[type] = goodslist;
                }
                goodslist.Add(goods);
            }
        }

        /// <summary>
        /// Removes the first entry with the same id from each type the good belongs to; types are
        /// taken from the given object.
        /// </summary>
        static private void RemoveByTypeDicData(MallGood goods)
        {

            List<GoodsType> goodsTypeList = GoodsCategory.GetGoodsTypeList(goods);
            if (goodsTypeList != null)
            {
                GoodsType type = GoodsType.NONE;
                for (int i = 0; i < goodsTypeList.Count; i++)
                {
                    type = goodsTypeList[i];
                    List<MallGood> goodslist = GetGoodsListByType(type);
                    if (goodslist != null)
                    {
                        for (int j = 0; j < goodslist.Count; j++)
                        {
                            if (goodslist[j].m_nType == goods.m_nType)
                            {
                                goodslist.RemoveAt(j);
                                break;
                            }
                        }

                        s_dicDataByGoodsType[type] = goodslist;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the entry with the same id in place, appends the good when no entry matches,
        /// and creates the list for a type that has none yet.
        /// </summary>
        static private void RefreshTypeDic(MallGood goods)
        {

            List<GoodsType> goodsTypeList = GoodsCategory.GetGoodsTypeList(goods);
            if (goodsTypeList != null)
            {
                GoodsType type = GoodsType.NONE;
                for (int i = 0; i < goodsTypeList.Count; i++)
                {
                    type = goodsTypeList[i];
                    List<MallGood> goodslist = GetGoodsListByType(type);
                    if (goodslist != null)
                    {
                        for (int j = 0; j < goodslist.Count; j++)
                        {
                            if (goodslist[j].m_nType == goods.m_nType)
                            {
                                goodslist[j] = goods;
                                break;
                            }
                        }

                        if (!goodslist.Contains(goods))
                        {
                            goodslist.Add(goods);
                        }

                        s_dicDataByGoodsType[type] = goodslist;
                    }
                    else
                    {
                        goodslist = new List<MallGood>();
                        goodslist.Add(goods);
                        s_dicDataByGoodsType.Add(type, goodslist);
                    }
                }
            }
        }

        //Clear all
        static private void Clear()
        {
            // Each type list is emptied before the map is cleared, so a list earlier returned
            // unfiltered by GetGoodsList also becomes empty.
            s_dicMallGoods.Clear();
            foreach (var item in s_dicDataByGoodsType)
            {
                item.Value.Clear();
            }
            s_dicDataByGoodsType.Clear();
        }

        /// <summary>
        /// Reads a ushort count followed by that many encoded goods; a null buffer still reaches
        /// Load with an empty table, which clears the catalogue and marks it loaded.
        /// </summary>
        static public void SerializeData(NetReadBuffer DataIn)
        {
            // Load all goods
            XQHashtable tableAllGoods = new XQHashtable();
            if (DataIn != null)
            {
                // Load all goods
                ushort cnt = DataIn.GetUShort();
                if (cnt > 0)
                {
                    for (ushort i = cnt; i != 0; --i)
                    {
                        MallGood goods = new MallGood();
                        if (goods != null)
                        {
                            goods.doDecode(DataIn);
                            // Goods decoding to id 0 are dropped, but their bytes have still been
                            // read, so the buffer stays in step.
                            if (goods.m_nType > 0)
                            {
                                tableAllGoods.Add(goods.m_nType, goods);
                            }
                        }
                    }
                }
            }

            // Seperate goods categories
            Load(tableAllGoods);
        }

        #region RefreshMallGoodsInfo

        /// <summary>
        /// 刷新服饰信息
        /// </summary>
        static public void RefreshMallGoodsInfo(List<MallGood> mallBaseList)
        {
            // State 1 means the good is on sale and is replaced or added; any other state removes
            // it by id.
            if (mallBaseList != null)
            {
                for (int i = 0; i < mallBaseList.Count; i++)
                {
                    if (mallBaseList[i].m_nState == 1)
                    {
                        if (s_dicMallGoods.ContainsKey(mallBaseList[i].m_nType))
                        {
                            ReplacyMallGoods(mallBaseList[i]);
                        }
                        else
                        {
                            Add(mallBaseList[i]);
                        }
                    }
                    else
                    {
                        RemoveDicInfo(mallBaseList[i]);
                    }
                }
                
            }
        }

        /// <summary>
        /// 替换服饰数据
        /// </summary>
        static private void ReplacyMallGoods(MallGood mallGood)
        {
            // If the item info cannot be loaded, the old entry stays untouched.
            if (mallGood != null)
            {
                if (!LoadItemInfo(mallGood))
                {
                    return;
                }
                uint nID = mallGood.m_nType;
               
                if (s_dicMallGoods.ContainsKey(nID))
                {
                    s_dicMallGoods[nID] = mallGood;
                }

                // This fetches the instance just stored, so the type lists are refreshed with the
                // new object.
                MallGood sourceGoods = GetMallGoods(mallGood.m_nType);

                //更新到分类字典
                RefreshTypeDic(sourceGoods);

            }
        }

        /// <summary>
        /// 移除服饰
        /// </summary>
        static private void RemoveDicInfo(MallGood mallGood)
        {
            // Looks up the stored instance before removing it, so its own types decide which lists
            // it is removed from.
            if (mallGood != null)
            {
                if (s_dicMallGoods.ContainsKey(mallGood.m_nType))
                {
                    MallGood sourceGoods = GetMallGoods(mallGood.m_nType);
                    s_dicMallGoods.Remove(mallGood.m_nType);
                    RemoveByTypeDicData(sourceGoods);

                }
            }
        }
        #endregion

        /// <summary>
        /// Besides clearing, resets the sort counter so the next paged load starts at index 1, and
        /// marks the goods as not loaded.
        /// </summary>
        static public void DestroyData()
        {
            m_bIsGoodsLoaded = false;
            Clear();
            m_SortedIndex = 1;
        }
        #endregion Interface

        /// <summary>
        /// 排序方法
        /// </summary>
        static private int Compare_SortGoods(MallGood x, MallGood y)
        {
            // Ascending by m_nSortedIndex, so goods show in the order they were received.
            return x.m_nSortedIndex.CompareTo(y.m_nSortedIndex);
        }
    }

    /// <summary>
    /// 热门推荐数据类
    /// </summary>
    public class CHotCommend
    {
        //推荐的服饰列表
        private List<uint> m_listGoods = new List<uint>();
        //推荐名称
        private string m_strName = string.Empty;
        public CHotCommend()
        {

        }

        public string CommendName
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }

        public List<uint> ListGoods
        {
            get { return m_listGoods; }
        }

        public void ClearData()
        {
            m_strName = string.Empty;
            m_listGoods.Clear();
        }

        /// <summary>
        /// Reads a length-prefixed name, a ushort count and that many uint goods ids; ids are
        /// appended to the current list, which is not cleared first. Returns false only for a null
        /// buffer.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }
            //取出推荐描述
            m_strName = DataIn.GetPerfixString();
            //取出推荐服饰
            ushort cnt = DataIn.GetUShort();
            for (ushort i = cnt; i > 0; --i)
            {
                uint id = DataIn.GetUInt();
                this.ListGoods.Add(id);
            }
            return true;
        }
    }

    /// <summary>
    /// Keeps the hot recommendation sets per sex, each keyed by its 0-based position in the
    /// message.
    /// </summary>
    public class CMallCommendData
    {
        //按性别存储的推荐商品
        private static Dictionary<Sex_Type, Dictionary<uint, CHotCommend>> s_dicHotCommendGoods = new Dictionary<Sex_Type, Dictionary<uint, CHotCommend>>();

        /// <summary>
        /// True only when recommendations exist for that sex and the set is not empty; the data is
        /// static and shared by every instance.
        /// </summary>
        public bool HasData(Sex_Type sexType)
        {
            if (!s_dicHotCommendGoods.ContainsKey(sexType))
            {
                return false;
            }
            var temp = s_dicHotCommendGoods[sexType];
            if (temp.Count == 0)
            {
                return false;
            }
            return true;
        }

        //序列化商品推荐数据，初始化热门推荐商品
        public static void SerializeData(NetReadBuffer DataIn)
        {
            // Clearing first lets the two Add calls below succeed on every new message.
            ClearData();
            Dictionary<uint, CHotCommend> dicTempHotCommend = new Dictionary<uint, CHotCommend>();

            // The message carries the male block first, then the female block, each as a ushort
            // count followed by that many encoded recommendations.
            ushort usCount = DataIn.GetUShort();
          
            //推荐的乖乖服装社
            for (ushort i = 0; i < usCount; ++i)
            {
                CHotCommend commendInfo = new CHotCommend();
                commendInfo.doDecode(DataIn);
                dicTempHotCommend.Add(i, commendInfo);
            }
           
            s_dicHotCommendGoods.Add(Sex_Type.Male,dicTempHotCommend);

            Dictionary<uint, CHotCommend> dicTempHotCommendGarl = new Dictionary<uint, CHotCommend>();

            //推荐的乖乖服装社
            usCount = DataIn.GetUShort();
            for (ushort i = 0; i < usCount; ++i)
            {
                CHotCommend commendInfo = new CHotCommend();
                commendInfo.doDecode(DataIn);
                dicTempHotCommendGarl.Add(i, commendInfo);
            }

            s_dicHotCommendGoods.Add(Sex_Type.Female, dicTempHotCommendGarl);
        }

        //轮循输出热门推荐
        public static CHotCommend GetNextHotCommend(Sex_Type sexType, ref uint usIndex)
        {
            // Steps the caller's index forward before reading and wraps to 0 at the end; with 3
            // sets, an index of 2 becomes 3, wraps to 0, and set 0 is returned.
            if (!s_dicHotCommendGoods.ContainsKey(sexType))
            {
                return null;
            }
            var temp = s_dicHotCommendGoods[sexType];
            if (temp.Count == 0)
            {
                return null;
            }
            usIndex += 1;
            if (usIndex < 0 || usIndex >= temp.Count)
            {
                usIndex = 0;
            }

            return temp[usIndex];
        }

        //清空商品推荐信息
        public static void DestroyData()
        {
            ClearData();
        }

        /// <summary>
        /// Empties every recommendation object before dropping the map, so objects handed out
        /// earlier also lose their name and ids.
        /// </summary>
        private static void ClearData()
        {
            foreach (var pair in s_dicHotCommendGoods)
            {
                foreach (var item in pair.Value)
                {
                    item.Value.ClearData();
                }
            }
            s_dicHotCommendGoods.Clear();
        }

    }
}
