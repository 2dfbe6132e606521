/*
 * Keeps a static, in-memory catalog of child shop goods: one map keyed by item id, plus lists
 * keyed by ChildShopItemDataKey (category byte, sort byte). Goods come in through Load (a full
 * table), LoadPart (paged server messages, reset on page 1) or RefreshChildMallGoodsInfo
 * (incremental changes). All three pass through AddItemData, which attaches the item info and
 * files the good under every child category that GetChildTypeList returns. Lists with sort byte 0
 * are master lists in arrival order. Lists with other sort bytes are sorted copies, built the
 * first time a read asks for them and dropped by ClearAndSortList when their category changes.
 * Reads filter by CurSexType and coin category, and all state is shared static fields.
 */
using System;
using System.Collections.Generic;

using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.Child
{
	public class ChildShopData
	{

        /// <summary>
        /// Set to true at the end of Load, or when LoadPart receives the page whose index equals
        /// the total. Only DestroyData resets it; Clear leaves it as it is.
        /// </summary>
        private static bool m_IsChildGoodsLoaded = false;
		/// <summary>
		/// Keyed by m_nType. If the same id arrives twice through AddItemData, the first instance
		/// stays here.
		/// </summary>
		private static Dictionary<uint, PrideLor.Client.Network.Mall.MallGood> s_dicChildMallGoods = new Dictionary<uint, PrideLor.Client.Network.Mall.MallGood>();

        /// <summary>
        /// The second key byte picks the list. A value of 0 marks the master list that additions
        /// and removals update in place. Nonzero values hold sorted copies made by
        /// InitSortListInDic.
        /// </summary>
        private static Dictionary<ChildShopItemDataKey, List<PrideLor.Client.Network.Mall.MallGood>> s_dicDataByGoodsType = new Dictionary<ChildShopItemDataKey, List<PrideLor.Client.Network.Mall.MallGood>>();

		/// <summary>
		/// Running sort index shared across LoadPart pages. For example, if page 1 carries four
		/// child goods they get 1 to 4, and page 2 starts at 5. Only DestroyData sets it back to 1;
		/// Load numbers with its own local counter instead.
		/// </summary>
		private static int m_SortedIndex = 1;

		/// <summary>
		/// Chooses which sorted copy GetGoodsListByType returns. Changing it rebuilds nothing at
		/// once: the copy for the new sort type is built on its first read.
		/// </summary>
		private static PrideLor.Client.Logic.Mall.SortType m_CurSortType = PrideLor.Client.Logic.Mall.SortType.SortType_Begin;
        /// <summary>
        /// When this is None, GetChildGoodsList skips both the sex filter and the coin filter.
        /// </summary>
        private static PrideLor.Client.Common.Sex_Type m_CurSexType = Sex_Type.None;
        public static PrideLor.Client.Common.Sex_Type CurSexType
        {
            get
            {
                return m_CurSexType;
            }
            set
            {
                m_CurSexType = value;
            }
        
        }
		public static PrideLor.Client.Logic.Mall.SortType CurSortType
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
		public static bool IsChildGoodsLoaded
		{
			get
			{
				return m_IsChildGoodsLoaded;
			}
		}

		public static Dictionary<uint, PrideLor.Client.Network.Mall.MallGood> DicChildMallGoods
		{
			get
			{
				return s_dicChildMallGoods;
			}
		}

		public static Dictionary<ChildShopItemDataKey, List<PrideLor.Client.Network.Mall.MallGood>> DataByGoodsTypeDic
		{
			get
			{
				// Lazy fill: when the dictionary is empty, an empty master list is created for
				// every category from ChildAll up to COUNT. Any access through this property
				// after Clear therefore recreates them.
				if (s_dicDataByGoodsType.Count == 0)
				{
					InitGoodsTypeDic();
				}
				return s_dicDataByGoodsType;
			}
		}
		/// <summary>
		/// Rebuilds the catalog from a full goods table. Each value is cast to MallGood and
		/// numbered 1, 2, 3… in the order the keys enumerate, so the values are expected to be
		/// non-null goods.
		/// </summary>
		public static void Load(XQHashtable goodsMap)
		{
			Clear();
			int tempSortValue = 1;
			foreach (uint goodsId in goodsMap.Keys)
			{
				PrideLor.Client.Network.Mall.MallGood mallGood = (PrideLor.Client.Network.Mall.MallGood)goodsMap[goodsId];
				mallGood.m_nSortedIndex = tempSortValue;
				AddItemData(mallGood);
				tempSortValue++;
			}
			// Calls SortByType with SortType_Begin, which leaves each list as it is, so the master
			// lists keep insertion order.
			SortDefultList();

			m_IsChildGoodsLoaded = true;

		}

		/// <summary>
		/// Page 1 wipes the catalog, including the loaded flag and the sort counter, so a fresh
		/// paged load never mixes with old data. Null goods and goods whose m_nIsChildData is not
		/// positive are skipped.
		/// </summary>
		public static void LoadPart(PrideLor.Client.Network.Mall.GameMsg_S2C_AllMallGoodsInfo res)
		{
			if (res.m_CurrentIndex == 1)
			{
				DestroyData();
			}
			List<GoodsType> changedTypes = new List<GoodsType>();
			foreach (uint goodsId in res.aGoodMap.Keys)
			{
				PrideLor.Client.Network.Mall.MallGood mallGood = (PrideLor.Client.Network.Mall.MallGood)res.aGoodMap[goodsId];
				if (mallGood == null)
				{
					continue;
				}
				if (mallGood.m_nIsChildData <= 0)
				{
					continue;
				}
				// The good's categories are recorded even if AddItemData later rejects it for
				// missing item info, so those categories are still re-sorted.
				List<GoodsType> goodsTypes = PrideLor.Client.Logic.Mall.GoodsCategory.GetChildTypeList(mallGood);
				for (byte i = 0; i < goodsTypes.Count; i++)
				{
					if (!changedTypes.Contains(goodsTypes[i]))
					{
						changedTypes.Add(goodsTypes[i]);
					}
				}
				mallGood.m_nSortedIndex = m_SortedIndex;
				AddItemData(mallGood);
				m_SortedIndex++;
			}
			if (res.m_CurrentIndex == res.m_Total)
			{
				m_IsChildGoodsLoaded = true;
			}
			// Drops the stale sorted copies of the touched categories, so the next read rebuilds
			// them with the new goods.
			ClearAndSortList(changedTypes);
		}

		/// <summary>
		/// Clear the map and list of the data.
		/// </summary>
		public static void Clear()
		{
			// Each list is emptied before the dictionary is cleared. Callers that still hold a
			// list returned by GetChildGoodsList therefore see it become empty.
			s_dicChildMallGoods.Clear();
            foreach (var item in s_dicDataByGoodsType)
            {
                item.Value.Clear();
            }
			s_dicDataByGoodsType.Clear();
		}

        /// <summary>
        /// Returns null when the id is not in the catalog.
        /// </summary>
        public static PrideLor.Client.Network.Mall.MallGood GetChildMallGoods(uint id)
		{
			PrideLor.Client.Network.Mall.MallGood goods = null;
			if (s_dicChildMallGoods.ContainsKey(id))
			{
				goods = s_dicChildMallGoods[id];
			}
			return goods;
		}

		/// <summary>
		/// Creates one empty master list (sort byte 0) for each GoodsType from ChildAll up to, but
		/// not including, COUNT.
		/// </summary>
		private static void InitGoodsTypeDic()
		{
			s_dicDataByGoodsType.Clear();
			for (GoodsType i = GoodsType.ChildAll; i < GoodsType.COUNT; i++)
			{
				ChildShopItemDataKey key = new ChildShopItemDataKey((byte)i, 0);
                List<PrideLor.Client.Network.Mall.MallGood> list = new List<PrideLor.Client.Network.Mall.MallGood>();
				if (!s_dicDataByGoodsType.ContainsKey(key))
				{
					s_dicDataByGoodsType.Add(key, list);
				}
			}
		}
		/// <summary>
		/// Drops the good, after logging, when no item info exists for its id. The map ignores
		/// repeated ids, but the category lists are appended without any duplicate check.
		/// RefreshChildMallGoodsInfo therefore sends ids the catalog already knows to
		/// ReplacyMallGoods rather than here.
		/// </summary>
		private static void AddItemData(PrideLor.Client.Network.Mall.MallGood aGood)
		{
			if (!LoadItemInfo(aGood))
			{
				return;
			}
			if (aGood != null)
			{
				if (!s_dicChildMallGoods.ContainsKey(aGood.m_nType))
				{
					s_dicChildMallGoods.Add(aGood.m_nType, aGood);
				}
				List<GoodsType> types = PrideLor.Client.Logic.Mall.GoodsCategory.GetChildTypeList(aGood);
				for (int i = 0; i < types.Count; i++)
				{
					ChildShopItemDataKey key = new ChildShopItemDataKey((byte)types[i], 0);
					// Goes through the property so the master lists exist first. The else branch
					// covers a category outside the ChildAll to COUNT range by creating its master
					// list on demand.
					if (DataByGoodsTypeDic.ContainsKey(key))
					{
                        List<PrideLor.Client.Network.Mall.MallGood> goodsList = DataByGoodsTypeDic[key];
						goodsList.Add(aGood);
					}
					else
					{
                        List<PrideLor.Client.Network.Mall.MallGood> goodsList = new List<PrideLor.Client.Network.Mall.MallGood>();
						goodsList.Add(aGood);
						DataByGoodsTypeDic.Add(key, goodsList);
					}
				}
			}
		}

		/// <summary>
		/// Removes every entry with this id from the map and from the master lists of the good's
		/// categories. Sorted copies are left for the caller's ClearAndSortList to drop.
		/// </summary>
		private static void RemoveDicInfo(PrideLor.Client.Network.Mall.MallGood aGood)
		{

			if (aGood == null)
			{
				return;
			}

			if (s_dicChildMallGoods.ContainsKey(aGood.m_nType))
			{
				s_dicChildMallGoods.Remove(aGood.m_nType);
			}
            List<GoodsType> types = PrideLor.Client.Logic.Mall.GoodsCategory.GetChildTypeList(aGood);
			for (byte i = 0; i < types.Count; i++)
			{
				ChildShopItemDataKey key = new ChildShopItemDataKey((byte)types[i], 0);
				if (s_dicDataByGoodsType.ContainsKey(key))
				{
					s_dicDataByGoodsType[key].RemoveAll(g => g != null && g.m_nType == aGood.m_nType);
				}
            }
		}

		/// <summary>
		/// Swaps in the new instance for an existing id, once its item info has loaded. The map
		/// entry changes only if the id is already present; RefreshTypeDic then updates the lists.
		/// </summary>
		private static void ReplacyMallGoods(PrideLor.Client.Network.Mall.MallGood mallGood)
		{
			if (mallGood != null)
			{
				if (!LoadItemInfo(mallGood))
				{
					return;
				}
				UInt32 key = mallGood.m_nType;
				if (s_dicChildMallGoods.ContainsKey(key))
				{
					s_dicChildMallGoods[key] = mallGood;
				}

				RefreshTypeDic(mallGood);
			}
		}

        /// <summary>
        /// In each master list of the good's categories, replaces the first entry with the same id
        /// and keeps its position. A category the good was not already listed in does not gain it
        /// here.
        /// </summary>
        private static void RefreshTypeDic(PrideLor.Client.Network.Mall.MallGood goods)
		{
			if (goods == null)
			{
				return;
			}
            List<GoodsType> types = PrideLor.Client.Logic.Mall.GoodsCategory.GetChildTypeList(goods);
			if (types == null)
			{
				return;
			}

			for (byte i = 0; i < types.Count; i++)
			{
				ChildShopItemDataKey key = new ChildShopItemDataKey((byte)types[i], 0);
				if (DataByGoodsTypeDic.ContainsKey(key))
				{	
                    List<PrideLor.Client.Network.Mall.MallGood> goodsList = DataByGoodsTypeDic[key];
					if (goodsList == null)
					{
						continue;
					}
					for (int j = 0; j < goodsList.Count; j++)
					{
						if (goodsList[j].m_nType == goods.m_nType)
						{
							goodsList[j] = goods;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sort the list By sover given defult value.
		/// </summary>
		private static void SortDefultList()
		{
			// Master lists stay in arrival order because SortType_Begin does not reorder anything.
			foreach (ChildShopItemDataKey typekey in DataByGoodsTypeDic.Keys)
			{
                List<PrideLor.Client.Network.Mall.MallGood> goodsList = DataByGoodsTypeDic[typekey];
                SortByType(goodsList, PrideLor.Client.Logic.Mall.SortType.SortType_Begin);
			}
		}
        /// <summary>
        /// Applies changed goods. For a child cloth or child props item, state 1 means add the
        /// good, or replace it if the id is already known; any other state removes it. For example,
        /// id 500 with state 1 that is already in the map is replaced, and with state 0 it is
        /// removed from the map and the master lists.
        /// </summary>
        public static void RefreshChildMallGoodsInfo(List<PrideLor.Client.Network.Mall.MallGood> mallBaseList)
		{
			if (mallBaseList == null)
			{
				return;
			}

			List<PrideLor.Client.Common.GoodsType> changedTypes = new List<GoodsType>();
			for (int i = 0; i < mallBaseList.Count; i++)
			{
				if (mallBaseList[i] == null)
				{
					continue;
				}
				List<GoodsType> types = PrideLor.Client.Logic.Mall.GoodsCategory.GetChildTypeList(mallBaseList[i]);
				for (byte j = 0; j < types.Count; j++)
				{
					if (!changedTypes.Contains(types[j]))
					{
						changedTypes.Add(types[j]);
					}
				}

			    // Goods whose item info is unknown, or that are neither child cloth nor child
			    // props, change nothing, but their categories were already recorded above.
			    PrideLor.Client.Data.Item.CItemInfo item = ItemDataMgr.GetByID(mallBaseList[i].m_nType);
				if (item != null)
				{
					if ((item.IsChildCloth() || item.IsChildProps()))
					{
						if (mallBaseList[i].m_nState == 1)
						{
							if (s_dicChildMallGoods.ContainsKey(mallBaseList[i].m_nType))
							{
								ReplacyMallGoods(mallBaseList[i]);
							}
							else
							{
								AddItemData(mallBaseList[i]);
							}
						}
						else
						{
							RemoveDicInfo(mallBaseList[i]);
						}
					}
				}
			}
			ClearAndSortList(changedTypes);
		}

        /// <summary>
        /// For each category, sorts the master list under sort byte 0 and removes the copies under
        /// sort bytes 1 to 4. Only those five sort bytes are checked.
        /// </summary>
        private static void ClearAndSortList(List<GoodsType> types)
		{
			if (types == null)
			{
				return;
			}
            for (int i = 0; i < types.Count; i++)
            {
                for (byte j = 0; j < 5; j++)
                {
                    ChildShopItemDataKey listKey = new ChildShopItemDataKey((byte)types[i], j);
                    if (s_dicDataByGoodsType.ContainsKey(listKey))
                    {
                        if (j == 0)
                        {
                            SortByType(s_dicDataByGoodsType[listKey], (PrideLor.Client.Logic.Mall.SortType)j);
                        }
                        else
                        {
                            s_dicDataByGoodsType.Remove(listKey);
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Sorts the list in place. SortType_Begin leaves it unchanged; an unknown type logs the
        /// global filter state and also leaves it unchanged. The two fashion orders both use
        /// fashion value then id, and differ only in the first flag passed to SortComparer.
        /// </summary>
        public static void SortByType(List<PrideLor.Client.Network.Mall.MallGood> baseGoodsList, PrideLor.Client.Logic.Mall.SortType type)
		{
			switch (type)
			{
				case PrideLor.Client.Logic.Mall.SortType.SortType_Price_Down:
					baseGoodsList.Sort(CompareGoodsPriceDown);
					break;
                case PrideLor.Client.Logic.Mall.SortType.SortType_Price_UP:
					baseGoodsList.Sort(CompareGoodsPriceUP);
					break;
                case PrideLor.Client.Logic.Mall.SortType.SortType_Fashion_Down:
                    baseGoodsList.Sort(new PrideLor.Client.Common.SortComparer<PrideLor.Client.Network.Mall.MallGood>(new PrideLor.Client.Common.GetComparable<PrideLor.Client.Network.Mall.MallGood>[] { GetFashion, GetID }, new bool[] { true, false }));
					break;
                case PrideLor.Client.Logic.Mall.SortType.SortType_Fashion_UP:
                    baseGoodsList.Sort(new PrideLor.Client.Common.SortComparer<PrideLor.Client.Network.Mall.MallGood>(new PrideLor.Client.Common.GetComparable<PrideLor.Client.Network.Mall.MallGood>[] { GetFashion, GetID }, new bool[] { false, false }));
					break;
                case PrideLor.Client.Logic.Mall.SortType.SortType_Begin:
					break;
				default:
					UnityEngine.Debug.LogError("MallGoodsGrid RefreshGoods_BySortState, Error SortState: " + PrideLor.Client.Logic.Mall.SortStateFitler.SortState);
					break;
			}
		}

        /// <summary>
        /// A null good sorts with id 0.
        /// </summary>
        private static IComparable GetID(PrideLor.Client.Network.Mall.MallGood mall)
        {
            return mall == null ? 0 : mall.m_nType;
        }

        /// <summary>
        /// A null good sorts with fashion value 0.
        /// </summary>
        private static IComparable GetFashion(PrideLor.Client.Network.Mall.MallGood mall)
        {
            return mall == null ? 0 : ItemDataMgr.GetFashionValueById(mall.m_nType);
        }

        /// <summary>
        /// Higher ShowPrice first, and on equal price the higher id first. For example, x at 10 and
        /// y at 20 returns 1, so y comes first. When both goods are precious, only their ids
        /// decide, in descending order.
        /// </summary>
        private static int CompareGoodsPriceDown(PrideLor.Client.Network.Mall.MallGood x, PrideLor.Client.Network.Mall.MallGood y)
        {
            int nRtn = -1;
            if (x.IsPrecious && y.IsPrecious)
            {
                nRtn = y.m_nType.CompareTo(x.m_nType);
                return nRtn;
            }

            if (x.ShowPrice < y.ShowPrice)
            {
                return 1;
            }
            else if (x.ShowPrice > y.ShowPrice)
            {
                return -1;
            }
            else if (x.m_nType > y.m_nType)
            {
                return -1;
            }
            else if (x.m_nType < y.m_nType)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Lower ShowPrice first, but equal prices and pairs of precious goods still put the higher
        /// id first, as in the descending comparer.
        /// </summary>
        private static int CompareGoodsPriceUP(PrideLor.Client.Network.Mall.MallGood x, PrideLor.Client.Network.Mall.MallGood y)
        {
            int nRtn = -1;
            if (x.IsPrecious && y.IsPrecious)
            {
                nRtn = y.m_nType.CompareTo(x.m_nType);
                return nRtn;
            }
            if (x.ShowPrice > y.ShowPrice)
            {
                return 1;
            }
            else if (x.ShowPrice < y.ShowPrice)
            {
                return -1;
            }
            else if (x.m_nType > y.m_nType)
            {
                return -1;
            }
            else if (x.m_nType < y.m_nType)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Orders goods by ascending m_nSortedIndex, the arrival number given in Load and LoadPart.
        /// </summary>
        private static int Compare_SortGoods(PrideLor.Client.Network.Mall.MallGood x, PrideLor.Client.Network.Mall.MallGood y)
		{
			return (x.m_nSortedIndex.CompareTo(y.m_nSortedIndex));
		}


		/// <summary>
		/// Stores the CItemInfo on the good and reports whether it was found. Because of this gate,
		/// goods stored through AddItemData have m_ItemInfo set, which the sex and name filters
		/// read.
		/// </summary>
		private static bool LoadItemInfo(PrideLor.Client.Network.Mall.MallGood goods)
		{
		    PrideLor.Client.Data.Item.CItemInfo itemInfo = ItemDataMgr.GetByID(goods.m_nType);
			if (itemInfo != null)
			{
				goods.m_ItemInfo = itemInfo;
				return true;
			}
			UnityEngine.Debug.LogError("Cannot load item info by id." + goods.m_nType);
			return false;
		}

        /// <summary>
        /// Builds the list for newKey as a sorted copy of the category's master list, sorted by
        /// m_CurSortType. The caller makes newKey from that same sort type. Nothing is added if the
        /// master list is missing, and the copy holds the same MallGood instances.
        /// </summary>
        private static void InitSortListInDic(GoodsType types, ChildShopItemDataKey newKey)
		{
			byte type = (byte)types;
			byte sortType = 0;
			if (!DataByGoodsTypeDic.ContainsKey(newKey))
			{
				ChildShopItemDataKey key = new ChildShopItemDataKey(type, sortType);
				if (DataByGoodsTypeDic.ContainsKey(key))
				{
                    List<PrideLor.Client.Network.Mall.MallGood> list = new List<PrideLor.Client.Network.Mall.MallGood>();
					list.AddRange(DataByGoodsTypeDic[key]);
					SortByType(list, m_CurSortType);
					DataByGoodsTypeDic.Add(newKey, list);
				}
			}
		}
        /// <summary>
        /// Concatenates the filtered list of each category in the order given. A good that belongs
        /// to two of the requested categories appears twice.
        /// </summary>
        public static List<PrideLor.Client.Network.Mall.MallGood> GetGoodsListByTypeArray(PrideLor.Client.Common.GoodsType[] types, PrideLor.Client.Common.GoodsCoinCategory coinType)
        {

            List<PrideLor.Client.Network.Mall.MallGood> goodslist = new List<PrideLor.Client.Network.Mall.MallGood>();
			int count = types.Length;
			for (int i = 0; i < count; ++i){
				goodslist.AddRange(GetChildGoodsList(types[i], coinType)); 
			}
            return goodslist;
        }
        /// <summary>
        /// For example, a category with sort type value 2 uses key (category, 2). The first request
        /// copies (category, 0) and sorts the copy. Returns null if no master list exists for the
        /// category.
        /// </summary>
        private static List<PrideLor.Client.Network.Mall.MallGood> GetGoodsListByType(PrideLor.Client.Common.GoodsType type)
        {
            List<PrideLor.Client.Network.Mall.MallGood> list = null;
		    ChildShopItemDataKey key = new ChildShopItemDataKey((byte)type, (byte)m_CurSortType);
            if (!DataByGoodsTypeDic.ContainsKey(key))
            {
                InitSortListInDic(type, key);
            }
            if (DataByGoodsTypeDic.ContainsKey(key))
		        list = DataByGoodsTypeDic[key];
 	        return list;
        }
        /// <summary>
        /// With CurSexType None, returns the stored list itself, unfiltered and uncopied. Otherwise
        /// returns a new list with only goods that match the current sex and the coin category.
        /// </summary>
        private static List<PrideLor.Client.Network.Mall.MallGood> GetChildGoodsList(GoodsType type, GoodsCoinCategory coinType)
        {
            List<PrideLor.Client.Network.Mall.MallGood> originalList = GetGoodsListByType(type);
            if (originalList == null)
		    {
                return new List<PrideLor.Client.Network.Mall.MallGood>();
		    }
            if (m_CurSexType != Sex_Type.None)
            {
                List<PrideLor.Client.Network.Mall.MallGood> goodslist = new List<PrideLor.Client.Network.Mall.MallGood>();
                int count = originalList.Count;
                for (int i = 0; i < count; ++i)
                {
                    PrideLor.Client.Network.Mall.MallGood goods = originalList[i];
                    if (goods != null)
                    {
                        if (IsCurrentSexGoods(goods.m_ItemInfo.m_SexNeed) && CheckGoodsCoinType(coinType, (PrideLor.Client.Common.Pay_Type)goods.m_nPayType))
                        {
                            goodslist.Add(goods);
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("ChildShopData GetChildGoodsList failed.MallGood can not be null.");
                    }
                }
                return goodslist;
            }
            else
                return originalList;
        }

        /// <summary>
        /// Exact equality, so a None setting would match only goods whose m_SexNeed is None.
        /// </summary>
        public static bool IsCurrentSexGoods(Sex_Type nGoodSexType)
        {
            if (m_CurSexType == nGoodSexType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ALL accepts every pay type. GlodCoin accepts GlodCoin and MBbindAndGlodCoinPencent, and
        /// MB accepts MB and MBbind. Any other category is logged and rejected.
        /// </summary>
        private static bool CheckGoodsCoinType(PrideLor.Client.Common.GoodsCoinCategory coinType, PrideLor.Client.Common.Pay_Type payType)
	    {
            if (coinType == PrideLor.Client.Common.GoodsCoinCategory.ALL)
	        {
                return true;
	        }
            else if (coinType == PrideLor.Client.Common.GoodsCoinCategory.GlodCoin)
	        {
                return payType == PrideLor.Client.Common.Pay_Type.GlodCoin || payType == PrideLor.Client.Common.Pay_Type.MBbindAndGlodCoinPencent;
            }
            else if (coinType == PrideLor.Client.Common.GoodsCoinCategory.MB)
	        {
                return payType == PrideLor.Client.Common.Pay_Type.MB || payType == PrideLor.Client.Common.Pay_Type.MBbind;
	        }
            else
            {
                UnityEngine.Debug.LogError("MallGoodsData Invalide GoodsCoinType=" + coinType);
                return false;
            }
	    }
        /// <summary>
        /// Searches all child goods for a name substring, with the sex check done by
        /// MallGenderFilter rather than CurSexType. An empty string matches every name. When the
        /// package type is not All, new cloths and all non-cloth goods come first, then the
        /// remaining cloths, each group in map order.
        /// </summary>
        public static List<PrideLor.Client.Network.Mall.MallGood> GetGoodsListByGoodsName(string strName)
        {
            List<PrideLor.Client.Network.Mall.MallGood> goodsList = new List<PrideLor.Client.Network.Mall.MallGood>();//返回的数据
			if(CommonValue.s_PackageType == Package_Type.All)
			{
				foreach(KeyValuePair<uint , PrideLor.Client.Network.Mall.MallGood> entry in s_dicChildMallGoods)
				{
                    if (Logic.Mall.MallGenderFilter.IsCurrentSexGood(entry.Value.m_ItemInfo.m_SexNeed) && entry.Value.m_ItemInfo.m_strName.Contains(strName))
					{
						goodsList.Add(entry.Value);
					}
				}
			}
			else
			{
			    List<PrideLor.Client.Network.Mall.MallGood> newGoodsList = new List<PrideLor.Client.Network.Mall.MallGood>();
                List<PrideLor.Client.Network.Mall.MallGood> oldGoodsList = new List<PrideLor.Client.Network.Mall.MallGood>();
                foreach (PrideLor.Client.Network.Mall.MallGood goods in s_dicChildMallGoods.Values)
				{
                    if (Logic.Mall.MallGenderFilter.IsCurrentSexGood(goods.m_ItemInfo.m_SexNeed) && goods.m_ItemInfo.m_strName.Contains(strName))
					{
						if(goods.m_ItemInfo.IsCloth())
						{
							if(goods.m_ItemInfo.m_bIsNew)
						    {
							    newGoodsList.Add(goods);
						    }
						    else
						    {
							    oldGoodsList.Add(goods);
						    }

						}
						else
						{
							newGoodsList.Add(goods);
						}
					}
				}
				goodsList.AddRange(newGoodsList);
			    goodsList.AddRange(oldGoodsList);
			}
			return goodsList;
        }
        /// <summary>
        /// Resets everything, including the loaded flag and the sort counter that Clear keeps.
        /// LoadPart calls this on page 1.
        /// </summary>
        public static void DestroyData()
        {
            m_IsChildGoodsLoaded = false;
			Clear();
            m_SortedIndex = 1;
        }

	}
}
