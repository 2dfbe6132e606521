/*
 * Holds the client-side state for turning cloth items into debris and for the exchange shop that
 * spends them. Config arrays arrive through the Serialize methods and are indexed into
 * dictionaries, and the lazily built Decompose and Compose filters feed sortable, filterable lists
 * to the UI. Order matters: the decompose config must be loaded before Decompose is first read,
 * because the cached list is built from it once and is only patched afterwards by OnClothAdd and
 * OnClothDel. ClearData drops every config, counter and cached filter, so the next access rebuilds
 * from scratch.
 */
namespace PrideLor.Client.Logic.ClothDecompose
{

using static PrideLor.Client.Data.StaticData;
using System;
using System.Text;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;

using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Network.Item;

using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Role;

using UnityEngine;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Mall;

public class ClothDecomposeData
{
    /// <summary>
    /// Exchange entries keyed by m_nIndex, filled by SerializeComposeInfo; Compose stays null while
    /// this is null.
    /// </summary>
    private static Dictionary<uint, CMysteriousShopConfig> s_ComposeShopConfig;
    /// <summary>
    /// Decompose rules keyed by the "effectLevel|clothPart" string from GetDecomposeConfigKey; an
    /// item is decomposable only if its key is present.
    /// </summary>
    private static Dictionary<string, CClothDecomposeConfig> s_DecomposeInfoConfig = null;

    private static ItemFilter<CItemBase> s_Decompose;
    private static ItemFilter<CMysteriousShopConfig> s_Compose;

    /// <summary>
    /// Refresh costs keyed by refresh count; the sorted order lets ComputeNextRefreshCost scan keys
    /// ascending for the nearest lower tier.
    /// </summary>
    private static SortedDictionary<int, CRefreshCostConfig> s_ComposeCostConfig;

    /// <summary>
    /// Largest refresh count seen in SerializeCostConfig; it only grows there and is reset only by
    /// ClearData.
    /// </summary>
    private static int m_MaxRefreshCount;
    private static int m_MaxDailyRefreshCount;

    /// <summary>
    /// 下次可以使用手动刷新的时间（TickCount类型）需要不断换算转成client时间才可使用
    /// </summary>
    public static uint NextRefreshTime { get; set; }

    /// <summary>
    ///  已经刷新未领取的次数
    /// </summary>
    public static int AlreadyRefreshCount { get; set; }

    /// <summary>
    /// 剩余兑换次数
    /// </summary>
    public static int RateLeftCount { get; set; }
    /// <summary>
    /// Base daily refreshes plus the VIP bonus when the VIP info is valid and a privilege entry
    /// exists for its level. For example, a base of 3 with a bonus of 2 gives 5; the setter stores
    /// only the base.
    /// </summary>
    public static int MaxDailyRefreshCount 
    { 
        get 
        {
            int AddCount = 0;

            if (VIPData.Instance.VIPInfo != null && VIPData.Instance.VIPInfo.m_bValid)
            {
                CVIPPrivilegeInfo VIPPrivilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(VIPData.Instance.VIPInfo.m_nLevel);

                if (VIPPrivilegeInfo != null)
                {
                    AddCount = VIPPrivilegeInfo.ClothComposeDailyRefresh;
                }
            }

            return m_MaxDailyRefreshCount + AddCount; 
        }
        set { m_MaxDailyRefreshCount = value; }
    }

    /// <summary>
    /// 剩余刷新次数
    /// </summary>
    public static int LeftRefreshCount
    {
        // Clamped at zero, so exceeding the limit never gives a negative count; e.g. a limit of 5
        // with 4 used gives 1, and with 6 used gives 0.
        get { return ClothDecomposeData.MaxDailyRefreshCount > AlreadyRefreshCount ?
            ClothDecomposeData.MaxDailyRefreshCount - AlreadyRefreshCount : 0; }
    }

    public static bool HasDecomposeConfig
    {
        get { return s_DecomposeInfoConfig != null; }
    }

    /// <summary>
    /// Tests the refresh cost table, not the shop entries, so it turns false after
    /// ClearOldComposeList as well as after ClearData.
    /// </summary>
    public static bool HasComposeConfig
    {
        get { return s_ComposeCostConfig != null; }
    }

    public static ItemFilter<CItemBase> Decompose
    {
        get
        {
            // Built once from the current bag contents; CanDecompose rejects every item while the
            // decompose config is missing, so an early read caches an empty list.
            if (s_Decompose == null)
            {
                List<CItemBase> lst = GetAllDecomposeList();
               
                Dictionary<SortType, CallbackReturn<SortComparer<CItemBase>>> comparers = new Dictionary<SortType, CallbackReturn<SortComparer<CItemBase>>>();
                // Quality sorts by effect level, then by cloth position; Price sorts by fashion
                // value; TimeLimit uses the negated fashion value, so it orders the reverse of
                // Price.
                comparers.Add(SortType.SortType_Quality, delegate
                {
                    SortComparer<CItemBase> byFashionValue = new SortComparer<CItemBase>(new GetComparable<CItemBase>(ComparerInt),
                        new GetComparable<CItemBase>(ComparerByteAsc));
                    return byFashionValue;
                });

                comparers.Add(SortType.SortType_Price, delegate
                {
                    SortComparer<CItemBase> byFashionValue = new SortComparer<CItemBase>(new GetComparable<CItemBase>(ComparerUint));
                    return byFashionValue;
                });

                comparers.Add(SortType.SortType_TimeLimit, delegate
                {
                    SortComparer<CItemBase> byFashionValue = new SortComparer<CItemBase>(new GetComparable<CItemBase>(ComparerByFashionValueAsc));
                    return byFashionValue;
                });

                // Maps each entry to its item info for type and attribute filtering, returning
                // null for null entries.
                s_Decompose = new ItemFilter<CItemBase>(comparers, delegate(CItemBase itemBase)
                {
                    return itemBase == null ? null : itemBase.ItemInfo;
                });

                s_Decompose.MainList = lst;
                s_Decompose.CurGoodsType = GoodsCategory.All.GoodsTypes;
                s_Decompose.CurSortType = SortType.SortType_Begin;
                s_Decompose.CurFilter = null;
            }
            return s_Decompose;
        }
    }

    public static ItemFilter<CMysteriousShopConfig> Compose
    {
        get 
        {
            // Returns null until SerializeComposeInfo has supplied entries; once built, later shop
            // updates only replace MainList.
            if (s_Compose == null && s_ComposeShopConfig != null)
            {
                Dictionary<SortType, CallbackReturn<SortComparer<CMysteriousShopConfig>>> comparers = new Dictionary<SortType, CallbackReturn<SortComparer<CMysteriousShopConfig>>>();
                // Quality orders by m_nIndex, Price by the cached FasionValueTemp, and TimeLimit
                // by the negated FasionValueTemp, the reverse of Price.
                comparers.Add(SortType.SortType_Quality, delegate
                {
                    SortComparer<CMysteriousShopConfig> byFashionValue = new SortComparer<CMysteriousShopConfig>(new GetComparable<CMysteriousShopConfig>(ComparerByIdAsc));
                    return byFashionValue;
                });

                comparers.Add(SortType.SortType_Price, delegate
                {
                    SortComparer<CMysteriousShopConfig> byFashionValue = new SortComparer<CMysteriousShopConfig>(new GetComparable<CMysteriousShopConfig>(ComparerByIdDesc));
                    return byFashionValue;
                });

                comparers.Add(SortType.SortType_TimeLimit, delegate
                {
                    SortComparer<CMysteriousShopConfig> byFashionValue = new SortComparer<CMysteriousShopConfig>(new GetComparable<CMysteriousShopConfig>(ComparerByFashionValueDesc));
                    return byFashionValue;
                });

                // Filtering uses the info of the item the entry exchanges for, looked up by
                // ExchangeItemId.
                s_Compose = new ItemFilter<CMysteriousShopConfig>(comparers, delegate(CMysteriousShopConfig item)
                {
                    return ItemDataMgr.GetByID(item.ExchangeItemId);
                });

                s_Compose.MainList = s_ComposeShopConfig.Values;
                s_Compose.CurGoodsType = GoodsCategory.All.GoodsTypes;
                s_Compose.CurSortType = SortType.SortType_Begin;
                s_Compose.CurFilter = null;
            }

            return s_Compose;
        }
    }

    /// <summary>
    /// 获取所有可分解的战衣的列表
    /// </summary>
    public static List<CItemBase> GetAllDecomposeList()
    {
        List<CItemBase> decompose_list = new List<CItemBase>();
        // Without a main player there is no bag to scan, so an empty list is returned rather than
        // null.
        if (!CommonLogicData.MainPlayer)
        {
            return decompose_list;
        }
        PlayerItem roleItem = CommonLogicData.MainPlayer.RoleItem;
        if (roleItem != null)
        {
            // Only the cloth capsule and storage columns are scanned; matches from both are
            // appended to one list, capsule items first.
            List<CItemBase> itemList = roleItem.GetItemList(Item_Column.ItemBagColumn_ClothCapsule);
            FilterDecompose(decompose_list, itemList);
            itemList = roleItem.GetItemList(Item_Column.ItemBagColumn_Storage);
            FilterDecompose(decompose_list, itemList);
        }

        return decompose_list;
    }

    public static bool CheckCanExchange(CMysteriousShopConfig m_Info)
    {
        // Null entries cannot be exchanged; otherwise both the required item counts and all three
        // currency amounts must be covered.
        return (m_Info == null
                    ? false
                    : (CommonLogic.CheckItemCountEnough(m_Info.m_ListRequestItem)
                        && CommonLogic.CheckMoneyEnough(m_Info.m_nMBCount, m_Info.m_nBindMBCount, m_Info.m_nGoldCoin)));
    }

    #region Public方法
    /// <summary>
    /// 根据战衣特效等级和部位查询碎片数量
    /// </summary>
    public static void ComputeDebrisCount(int effectLv, ItemCloth_Type type, out ushort lowCount, out ushort highCount)
    {
        lowCount = 0;
        highCount = 0;
        // Any missing config, key or entry leaves both counts at zero.
        if (s_DecomposeInfoConfig == null)
        {
            return;
        }
        string key = GetDecomposeConfigKey(effectLv, type);
        if (!s_DecomposeInfoConfig.ContainsKey(key))
        {
            return;
        }
        CClothDecomposeConfig itemConfig = s_DecomposeInfoConfig[key];
        if (itemConfig == null)
        {
            return;
        }
        // Only the first element of each debris list counts; see GetDebrisCount.
        lowCount = GetDebrisCount(itemConfig.m_listLowDebris);
        highCount = GetDebrisCount(itemConfig.m_listHighDebris);
    }

    /// <summary>
    /// 根据战衣列表取战衣ID列表
    /// </summary>
    public static void ComputeDecomposeArr(List<CItemBase> itemList, out uint[] idArr, out string tips)
    {
        idArr = null;
        tips = null;
        if (itemList == null || itemList.Count <= 0)
        {
            return;
        }
        int highLevel = 0, highCount = 0;
        int effectLevel;
        ushort lowDebrisCount = 0, highDebrisCount = 0;
        ushort lowDebris, highDebris;
        CItemInfo itemInfo;
        CItemBase itemBase;
        // The id array matches the input length; a null item leaves a 0 at its index instead of
        // shortening the array.
        idArr = new uint[itemList.Count];
        for (int i = 0, length = idArr.Length; i < length; i++)
        {
            itemBase = itemList[i];
            if (itemBase == null)
            {
                continue;
            }
            idArr[i] = itemBase.ItemType;
            itemInfo = itemBase.ItemInfo;
            if (itemInfo == null)
            {
                continue;
            }
            effectLevel = itemInfo.m_EffectLevel;
            // Tracks the highest effect level and how many items share it: levels 2, 3, 3, 1 end
            // with highLevel 3 and highCount 2. Because highLevel starts at 0, items at level 0
            // are counted while nothing higher has been seen.
            if (effectLevel > highLevel)
            {
                highLevel = effectLevel;
                highCount = 1;
            }
            else if (effectLevel == highLevel)
            {
                highCount++;
            }

            ComputeDebrisCount(effectLevel, (ItemCloth_Type)itemInfo.GetClothPos(), out lowDebris, out highDebris);
            // Totals are ushort, so in the default unchecked context sums past 65535 wrap around.
            highDebrisCount += highDebris;
            lowDebrisCount += lowDebris;
        }

        // Each debris phrase is added only when its total is positive and is followed by the comma
        // tip, so the builder may be empty or end with a comma.
        StringBuilder builder = new StringBuilder();
        if (lowDebrisCount > 0)
        {
            builder.Append(SystemTips.GetTipsContent("ClothDecompose_Debris", 
                SystemTips.GetTipsContent("ClothDecompose_LowDebris"), 
                lowDebrisCount));
            builder.Append(SystemTips.GetTipsContent("All_Comma"));
        }

        if (highDebrisCount > 0)
        {
            builder.Append(SystemTips.GetTipsContent("ClothDecompose_Debris",
                SystemTips.GetTipsContent("ClothDecompose_HighDebris"),
                highDebrisCount));
            builder.Append(SystemTips.GetTipsContent("All_Comma"));
        }
        // The level name comes from a tip key built from the highest level, e.g.
        // "ClothEffectLevel_3".
        tips = SystemTips.GetTipsContent("ClothDecompose_Tips",
                    SystemTips.GetTipsContent("ClothEffectLevel_" + highLevel),
                    highCount,
                    builder);
    }

    /// <summary>
    /// 清理战衣分解和战衣炼化相关的数据
    /// </summary>
    public static void ClearData()
    {
        // Nulling the dictionaries, rather than clearing them, makes HasDecomposeConfig and
        // HasComposeConfig report false until new data is serialized.
        s_DecomposeInfoConfig = null;
        s_ComposeShopConfig = null;
        s_ComposeCostConfig = null;
        m_MaxRefreshCount = 0;
        m_MaxDailyRefreshCount = 0;
        ClothDecomposeData.NextRefreshTime = 0;
        ClothDecomposeData.AlreadyRefreshCount = 0;
        ClothDecomposeData.RateLeftCount = 0;

        // Dropping the cached filters forces Decompose to rescan the bag and Compose to wait for
        // new shop data.
        s_Decompose = null;
        s_Compose = null;
    }


    /// <summary>
    /// 收到刷新花费配置进行处理
    /// </summary>
    /// <param name="configs"></param>
    internal static void SerializeCostConfig(CRefreshCostConfig[] configs)
    {
        if (s_ComposeCostConfig == null)
        {
            // The dictionary is reused and cleared on later calls, so each call replaces the whole
            // cost table.
            s_ComposeCostConfig = new SortedDictionary<int, CRefreshCostConfig>();
        }
        else
        {
            s_ComposeCostConfig.Clear();
        }

        CRefreshCostConfig costConfig = null;
        int refreshCount = 0;

        // A null array is treated as empty, leaving an empty but non-null table.
        for (int i = 0, length = configs == null?0:configs.Length; i < length; i++)
        {
            costConfig = configs[i];
            if (costConfig == null)
            {
                Debug.LogWarning("ClothDecomposeData.SerializeCostConfig config should not be null");
                continue;
            }
            refreshCount = costConfig.m_nRefreshCount;
            // Duplicate refresh counts only log a warning; the later entry overwrites the earlier
            // one.
            if (s_ComposeCostConfig.ContainsKey(refreshCount))
            {
                Debug.LogWarning("ClothDecomposeData.SerializeCostConfig s_ComposeCostConfig already contains key:" + refreshCount);
            }
            s_ComposeCostConfig[refreshCount] = costConfig;

            // The maximum is only raised here, so a smaller table received later keeps the older,
            // larger maximum.
            if (refreshCount > m_MaxRefreshCount)
            {
                m_MaxRefreshCount = refreshCount;
            }
        }

    }

    internal static void SerializeDecomposeInfoResult(CClothDecomposeConfig[] configs)
    {
        if (s_DecomposeInfoConfig == null)
        {
            s_DecomposeInfoConfig = new Dictionary<string, CClothDecomposeConfig>();
        }
        else
        {
            s_DecomposeInfoConfig.Clear();
        }
        int length = configs == null ? 0 : configs.Length;
        CClothDecomposeConfig decomposeConfig = null;
        string key = null;
        for (int i = 0; i < length; i++)
        {
            decomposeConfig = configs[i];
            if (decomposeConfig == null)
            {
                continue;
            }
            // The key is built with the same helper used for lookups, so stored and queried keys
            // match for the same level and part.
            key = GetDecomposeConfigKey(decomposeConfig.m_nEffectLv, decomposeConfig.m_nClothPart);
            if (s_DecomposeInfoConfig.ContainsKey(key))
            {
                Debug.LogWarning("ClothDecomposeData.SerializeDecomposeInfoResult s_DecomposeInfoConfig already contain key:" + key);
            }
            s_DecomposeInfoConfig[key] = decomposeConfig;
        }
    }

    internal static void SerializeComposeInfo(CMysteriousShopConfig[] arr)
    {
        if (s_ComposeShopConfig == null)
        {
            s_ComposeShopConfig = new Dictionary<uint, CMysteriousShopConfig>();
        }
        else
        {
            s_ComposeShopConfig.Clear();
        }

        CMysteriousShopConfig m_Info = null;
        for(int i = 0, length = arr == null ? 0 : arr.Length; i < length; i++)
        {
            m_Info = arr[i];
            if (m_Info == null)
                continue;

            if (s_ComposeShopConfig.ContainsKey(m_Info.m_nIndex))
            {
                Debug.LogWarning("ClothDecomposeData.SerializeComposeInfo s_ComposeShopConfig has already contains key :" + m_Info.m_nIndex);
            }

            // The fashion value and ownership flag are cached on the entry now, so sorting and
            // display need no further lookups.
            m_Info.FasionValueTemp = ItemDataMgr.GetFashionValueById(m_Info.ExchangeItemId);

            m_Info.m_nAlreadyHave = CommonLogic.CheckAlreadyHaveIsEquip(m_Info.ExchangeItemId);
            s_ComposeShopConfig[m_Info.m_nIndex] = m_Info;
        }

        // An already built filter is given the refreshed values; if it is not built yet, the next
        // read of Compose builds it.
        if(s_Compose != null)
        {
            s_Compose.MainList = s_ComposeShopConfig.Values;
        }
    }
    #endregion Public方法
    #region Private方法
    private static void FilterDecompose(List<CItemBase> all, List<CItemBase> tempList)
    {
        if (tempList != null && all != null)
        {
            CItemBase itemBase;
            for(int i = 0, length = tempList.Count; i < length; i++)
            {
                itemBase = tempList[i];
                if (NeedAddToDecomposeList(itemBase))
                {
                    all.Add(itemBase);
                }
            }
        }
    }

    private static bool NeedAddToDecomposeList(CItemBase itemBase)
    {
        CEquipItem cItem;
        // An item qualifies only if it is a cloth with m_nMatune below zero, is not a default
        // cloth, is a CEquipItem with m_EffectId 0, and has a decompose rule for its effect level
        // and position; the && chain stops at the first failing test.
        return (itemBase != null && itemBase.IsCloth() && itemBase.m_nMatune < 0
            && !ItemBagData.IsDefaultCloth(itemBase)
            && (cItem = itemBase as CEquipItem) != null
            && cItem.m_EffectId == 0 
            && CanDecompose(itemBase.ItemInfo));
    }

    private static bool CanDecompose(CItemInfo cItemInfo)
    {
        string key = null;
        if (cItemInfo != null)
            key = GetDecomposeConfigKey(cItemInfo.m_EffectLevel, (ItemCloth_Type)cItemInfo.GetClothPos());
        // Null item info yields no key, and with no config loaded nothing is decomposable.
        return s_DecomposeInfoConfig != null && key != null && s_DecomposeInfoConfig.ContainsKey(key);
    }

    private static ushort GetDebrisCount(IItemBriefInfo[] debrisArr)
    {
        // A null or empty array, or a null first element, counts as zero debris.
        return (debrisArr != null && debrisArr.Length > 0 && debrisArr[0] != null ? debrisArr[0].Count : (ushort)0);
    }

    private static string GetDecomposeConfigKey(int effectLv, ItemCloth_Type type)
    {
        // Prepending string.Empty makes the whole expression string concatenation, so the char
        // stays a '|' rather than being added as a number; effect level 3 gives "3|" followed by
        // the enum name of the part.
        return string.Empty + effectLv + '|' + type;
    }

    #endregion Private方法

    #region 百宝阁
    /// <summary>
    /// 获取刷新列表需要的花费
    /// </summary>
    /// <param name="type">资源类别</param>
    /// <param name="cost">花费的数值类别</param>
    public static void ComputeNextRefreshCost(out Money_Type type, out int cost)
    {
        type = Money_Type.None;
        cost = 0;
        // Cost -1 signals that the cost table has not been loaded.
        if (s_ComposeCostConfig == null)
        {
            cost = -1;
            return;
        }
        // Looks up the tier for the next refresh, capped at the largest known count: with keys {1,
        // 3, 5} and 7 used refreshes, 8 is capped to 5.
        int key = AlreadyRefreshCount + 1;
        key = key < m_MaxRefreshCount ? key : m_MaxRefreshCount;
        if (!s_ComposeCostConfig.ContainsKey(key))
        {
            // If the exact tier is missing, the scan keeps the largest key not above the next
            // refresh number: with keys {1, 3, 5} and 1 used refresh, 2 is missing and key 1 is
            // chosen.
            key = -1;
            foreach (int item in s_ComposeCostConfig.Keys)
            {
                if (item > AlreadyRefreshCount + 1)
                {
                    break;
                }
                key = item;
            }
        }
        // When every key is above the next refresh number, the result stays None with cost 0,
        // which callers see differently from the -1 of missing data.
        if (key < 0)
        {
            return;
        }
        CRefreshCostConfig costConfig = s_ComposeCostConfig != null && s_ComposeCostConfig.ContainsKey(key) ?
            s_ComposeCostConfig[key] : null;
        if (costConfig != null)
        {
            type = costConfig.m_nCurrencyType;
            cost = costConfig.m_nCurrencyValue;
        }
        else
        {
            cost = -1;
        }
    }
    #endregion 百宝阁
    public static bool IsHasAttribute(Common.ESerchUIUseAddress addr, GoodsType goodsType, byte m_nCurAttribute)
    {
        IItemFilter itemFilter = null;
        // Reads the cached filter fields directly, so it returns false for a screen whose filter
        // has not been built yet or for any other address.
        switch (addr)
        {
            case PrideLor.Client.Common.ESerchUIUseAddress.ClothDecompose:
                itemFilter = s_Decompose;
                break;
            case PrideLor.Client.Common.ESerchUIUseAddress.MysticalStore:
                itemFilter = s_Compose;
                break;
        }
        return itemFilter == null ? false : itemFilter.IsHasAttribute(goodsType, m_nCurAttribute);
    }

    /// <summary>
    /// 判断该物品是否有搭配
    /// </summary>
    public static bool HasCollocation(CItemBase m_Data)
    {
        bool result = false;
        if (m_Data != null)
        {
            // Only equipment items can have a collocation; other item types return false.
            CEquipItem equipItem = m_Data as CEquipItem;
            if (equipItem != null)
            {
                result = ItemBagData.HasCollocation(equipItem);
            }
        }
        return result;
    }

    public static void OnClothAdd(CItemBase itemBase)
    {
        // Bag changes are applied only to an already built filter, with the same eligibility rule
        // used by the full scan.
        if (itemBase != null && s_Decompose != null)
        {
            if (NeedAddToDecomposeList(itemBase))
            {
                s_Decompose.Add(itemBase);
            }
        }
    }

    public static void OnClothDel(CItemBase itemBase)
    {
        if (itemBase != null && s_Decompose != null)
        {
            // Removal is skipped for items the filter does not hold.
            if (s_Decompose.Contains(itemBase))
            {
                s_Decompose.Remove(itemBase);
            }
        }
    }

    /// <summary>
    /// 点击立即刷新只删除当前窗口的缓存数据，确认按钮的回调会重新获取数据
    /// </summary>
    public static void ClearOldComposeList()
    {
        // Dropping the cost table makes ComputeNextRefreshCost return -1 until SerializeCostConfig
        // runs again.
        s_ComposeCostConfig = null;
    }

    internal static void OnDecomposeSuc()
    {
        if(s_Decompose != null)
        {
        }
    }

    public static bool HasInfoINData(uint itemID)
    {
        if (s_Decompose != null)
        {
            // Searches the filter's current list, not the full main list, and matches on the item
            // info's m_nType; it is false if the filter is not built.
            List<CItemBase> cloths = s_Decompose.CurrentList;
            for (int i = 0; i < cloths.Count; i++)
            {
                if (cloths[i] != null && cloths[i].m_ItemInfo != null && itemID == cloths[i].m_ItemInfo.m_nType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    #region Comparer
    private static IComparable ComparerInt(CItemBase itemBase)
    {
        // Null items or infos sort as 0, so they fall in with level-0 or zero-valued items.
        return (itemBase == null || itemBase.ItemInfo == null) ? 0 : itemBase.ItemInfo.m_EffectLevel;
    }
    private static IComparable ComparerByteAsc(CItemBase itemBase)
    {
        return (itemBase == null || itemBase.ItemInfo == null) ? 0 : itemBase.ItemInfo.GetClothPos();
    }
    private static IComparable ComparerUint(CItemBase itemBase)
    {
        return (itemBase == null || itemBase.ItemInfo == null) ? 0 : itemBase.ItemInfo.m_Fashion;
    }

    /// <summary>
    /// The negated fashion value reverses the Price ordering, so higher fashion values sort first.
    /// </summary>
    private static IComparable ComparerByFashionValueAsc(CItemBase itemBase)
    {
        return (itemBase == null || itemBase.ItemInfo == null) ? 0 : -itemBase.ItemInfo.m_Fashion;
    }

    private static IComparable ComparerByIdAsc(CMysteriousShopConfig itemBase)
    {
        // Null shop entries compare as 0 in all three shop sort keys.
        return (itemBase == null) ? 0 : itemBase.m_nIndex;
    }
    private static IComparable ComparerByIdDesc(CMysteriousShopConfig itemBase)
    {
        return (itemBase == null) ? 0 : itemBase.FasionValueTemp;
    }
    private static IComparable ComparerByFashionValueDesc(CMysteriousShopConfig itemBase)
    {
        return (itemBase == null) ? 0 : -itemBase.FasionValueTemp;
    }
    #endregion Comparer
}
}
