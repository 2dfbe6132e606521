/*
 * Reorders bag item lists in place. Sort splits the items into five groups, sorts each group and
 * rebuilds the list in this order: default clothes, worn clothes, other clothes, badges and rings,
 * then props. SortByFashion and SortByTime(list, bool) use SortComparer with the key functions in
 * the Sort keys region, each key with its own flag. SortArrange and SortNew move the items that
 * match column/index pairs to the end or to the front. For the time key, a non-positive Matune
 * counts as Int32.MaxValue, so such items come last when times ascend.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

public class ItemBagSort
{

    /// <summary>
    /// Null entries are skipped while grouping, so they are dropped when the list is rebuilt.
    /// </summary>
    public void Sort(List<CItemBase> listItemBase)
    {
        List<CItemBase> listDefaultEquip = new List<CItemBase>();
        List<CItemBase> listEquip = new List<CItemBase>();
        List<CItemBase> listHaveBuyEquip = new List<CItemBase>();
        List<CItemBase> listBadge = new List<CItemBase>();
        List<CItemBase> listProp = new List<CItemBase>();
        for (int index = 0; index < listItemBase.Count; index++)
        {
            CItemBase itemBase = listItemBase[index];
            if (itemBase != null)
            {
                if (itemBase.IsCloth())
                {
                    // The default check comes first, so a default cloth that is also worn goes
                    // into the default group. Cloth items are cast to CEquipItem here.
                    if (IsDefaultCloth((CEquipItem)itemBase))
                    {
                        listDefaultEquip.Add(itemBase);
                    }
                    else if (HasEquip((CEquipItem)itemBase))
                    {
                        listEquip.Add(itemBase);
                    }
                    else
                    {
                        listHaveBuyEquip.Add(itemBase);
                    }
                }
                else if (itemBase.IsBadge() || itemBase.IsWeddingRing())
                {
                    listBadge.Add(itemBase);
                }
                else
                {
                    listProp.Add(itemBase);
                }
            }
        }
        // Clothes are ordered by slot and then by time, badges and rings by time, and props by
        // their third type value in descending order.
        SortByClothPos(listDefaultEquip);
        SortByClothPos(listEquip);
        SortByClothPos(listHaveBuyEquip);
        SortByTime(listBadge);
        SortExpandable(listProp);

        listItemBase.Clear();
        listItemBase.AddRange(listDefaultEquip);
        listItemBase.AddRange(listEquip);
        listItemBase.AddRange(listHaveBuyEquip);
        listItemBase.AddRange(listBadge);
        listItemBase.AddRange(listProp);
    }

    public void SortByFashion(List<CItemBase> listItemBase, bool isUP)
    {
        if (listItemBase != null)
        {
            // Keys are compared in order: is-cloth, fashion value, third type value, item id. isUP
            // inverts only the fashion key's flag; the other three flags are fixed.
            listItemBase.Sort(new SortComparer<CItemBase>(new GetComparable<CItemBase>[]{IsClothSort, GetFashion, GetAnType,GetItemID},
                new bool[]{true, !isUP, false, true}));
        }
    }

    public void SortByTime(List<CItemBase> listItemBase, bool isUP)
    {
        if (listItemBase != null)
        {
            listItemBase.Sort(new SortComparer<CItemBase>(new GetComparable<CItemBase>[]{IsClothSort, GetByTime, GetAnType, GetItemID},
                new bool[]{ true, !isUP, false, true}));
        }
    }

    /// <summary>
    /// Items whose column and index match any entry are moved to the end and keep their relative
    /// order in listItem: with [A,B,C] and a match for A the result is [B,C,A]. An empty
    /// listDestInfo leaves the list as it is.
    /// </summary>
    public void SortArrange(List<CItemBase> listItem, List<MoveItemInfo> listDestInfo)
    {
        if (listDestInfo.Count > 0)
        {
            List<CItemBase> listSortItem = new List<CItemBase>();
            for (int i = 0; i < listItem.Count; i++)
            {
                for (int j = 0; j < listDestInfo.Count; j++)
                {
                    if (listItem[i].m_nColumn == listDestInfo[j].mColumn && listItem[i].m_nIndex == listDestInfo[j].mIndex)
                    {
                        listSortItem.Add(listItem[i]);
                        break;
                    }
                }
            }

            for (int i = 0; i < listSortItem.Count; i++)
            {
                listItem.Remove(listSortItem[i]);
            }

            listItem.AddRange(listSortItem);
        }
        
    }

    /// <summary>
    /// Matched items are moved to the front instead: with [A,B,C] and a match for C the result is
    /// [C,A,B]. A null or empty listNewInfo leaves the list unchanged.
    /// </summary>
    public void SortNew(List<CItemBase> listItem, List<MoveItemInfo> listNewInfo)
    {
        if (listNewInfo != null && listNewInfo.Count > 0)
        {
            List<CItemBase> listSortItem = new List<CItemBase>();
            for (int i = 0; i < listItem.Count; i++)
            {
                for (int j = 0; j < listNewInfo.Count; j++)
                {
                    if (listItem[i].m_nColumn == listNewInfo[j].mColumn && listItem[i].m_nIndex == listNewInfo[j].mIndex)
                    {
                        listSortItem.Add(listItem[i]);
                        break;
                    }
                }
            }

            for (int i = 0; i < listSortItem.Count; i++)
            {
                listItem.Remove(listSortItem[i]);
            }

            // The remaining items are copied before Clear so they can be appended after the
            // matched ones.
            List<CItemBase> listTemp = new List<CItemBase>(listItem);
            listItem.Clear();
            listItem.AddRange(listSortItem);
            listItem.AddRange(listTemp);
        }
    }

    /// <summary>
    /// Sorts by time and then bubble-sorts by cloth slot. The swap happens only on a strictly
    /// greater slot, so items in the same slot keep their time order.
    /// </summary>
    private void SortByClothPos(List<CItemBase> listItemBase)
    {
        SortByTime(listItemBase);
        for (int i = 0; i < listItemBase.Count; i++)
        {
            for (int j = 0; j < listItemBase.Count - 1 - i; j++)
            {
                int next = j + 1;
                if (listItemBase[j] != null && listItemBase[j].ItemInfo != null 
                    && listItemBase[next] != null && listItemBase[next] != null ) 
                {
                    if (listItemBase[j].ItemInfo.GetClothPos() > listItemBase[next].ItemInfo.GetClothPos())    
                    {
                        CItemBase nTemp = listItemBase[next];    
                        listItemBase[next] = listItemBase[j];    
                        listItemBase[j] = nTemp;
                    }    
                }

            }
        }

    }

    public void SortByTime(List<CItemBase> listItemBase)
    {
        // Earliest time first, with unlimited (non-positive) times last: Matune values 5, 0 and 3
        // sort as 3, 5, 0. List.Sort is not stable, so items with equal times may change places.
        listItemBase.Sort((a, b) =>
        { return GetItemTime(a).CompareTo(GetItemTime(b)); });
    }

    private void SortExpandable(List<CItemBase> listItemBase)
    {
        // Descending by m_anType[2]; each item needs a non-null m_ItemInfo whose m_anType has at
        // least three entries.
        listItemBase.Sort((a, b) =>
        { return b.m_ItemInfo.m_anType[2].CompareTo(a.m_ItemInfo.m_anType[2]); });
    }


    private int GetItemTime(CItemBase itemBase)
    {
        int time = itemBase.Matune;
        if (time <= 0)
        {
            time = Int32.MaxValue;
        }
        return time;
    }

    /// <summary>
    /// True only when a main player with role items exists and that player's default item for this
    /// cloth slot has the same type id as this item.
    /// </summary>
    private bool IsDefaultCloth(CEquipItem equipItem)
    {
        bool isDefault = false;
        if (equipItem != null && CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleItem != null)
        {
            CEquipItem defultEquip = CommonLogicData.MainPlayer.RoleItem.GetDefaultEquip((ItemCloth_Type)equipItem.GetClothPos());
            if (defultEquip != null)
            {
                isDefault = (equipItem.ItemInfo.m_nType == defultEquip.ItemInfo.m_nType);
            }
        }

        return isDefault;
    }

    /// <summary>
    /// Works the same way as IsDefaultCloth but compares against the item currently worn in that
    /// slot.
    /// </summary>
    private bool HasEquip(CEquipItem equipItem)
    {
        bool has = false;
        if (equipItem != null && CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleItem != null)
        {
            CEquipItem currenEquip = CommonLogicData.MainPlayer.RoleItem.GetCurrentEquip((ItemCloth_Type)equipItem.GetClothPos());
            if (currenEquip != null)
            {
                has = (equipItem.ItemInfo.m_nType == currenEquip.ItemInfo.m_nType);
            }
        }

        return has;
    }

    #region Sort keys
    /// <summary>
    /// Each key function returns 0 for a null item, or for item info that is missing where the key
    /// needs it.
    /// </summary>
    private IComparable IsClothSort(CItemBase itemBase)
    {
        if (itemBase != null)
        {
            return itemBase.IsCloth();
        }

        return 0;
    }

    private IComparable GetFashion(CItemBase itemBase)
    {
        if (itemBase != null && itemBase.m_ItemInfo != null)
        {
            return itemBase.m_ItemInfo.m_Fashion;
        }

        return 0;
    }

    private IComparable GetByTime(CItemBase itemBase)
    {
        if (itemBase != null)
        {
            return GetItemTime(itemBase);
        }

        return 0;
    }

    private IComparable GetAnType(CItemBase itemBase)
    {
        if (itemBase != null && itemBase.m_ItemInfo != null)
        {
            return itemBase.m_ItemInfo.m_anType[2];
        }

        return 0;
    }

    private IComparable GetItemID(CItemBase itemBase)
    {
        if (itemBase != null && itemBase.m_ItemInfo != null)
        {
            return itemBase.m_ItemInfo.m_nType;
        }

        return 0;
    }
    #endregion
}
