/*
 * Fills one row of reward elements from a cache: the coin reward first, then money, then each
 * listed item, with one cached element per reward. The cache is created on the first call and
 * reset on later calls, so elements are reused instead of created again.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using System.Collections.Generic;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

public class RankingRulesRowGrid : MonoBehaviour
{

    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    [SerializeField]
    GameObject m_Prefab;

    /// <summary>
    /// Created lazily from m_Prefab, m_SimpleGrid and m_ShiftOffset on the first RefreshGrid call.
    /// </summary>
    DragpanelItemCache<RankingRewardElement> m_RewardItems;

    [SerializeField]
    Vector3 m_ShiftOffset = Vector3.zero;

    /// <summary>
    /// Coin 100, Money 0 and two items give three elements: the coin first, then the two items.
    /// Coin and money are shown only when positive, with a valid time of -1.
    /// </summary>
    public void RefreshGrid(List<RewardItemElem> elems, int Coin, int Money)
    {
        if (m_RewardItems == null)
        {
            m_RewardItems = new DragpanelItemCache<RankingRewardElement>(m_Prefab, m_SimpleGrid, m_ShiftOffset);
        }
        else
        {
            m_RewardItems.ResetCache();
        }

        RankingRewardElement item = null;
        RewardItemElem info = null;
        CItemInfo itemInfo = null;

        int count = (elems != null) ? elems.Count : 0;
        if (Coin > 0)
        {
            item = m_RewardItems.OccupyItem();
            if(item != null)
            {
                itemInfo = ItemDataMgr.GetByNumType(ItemNumerical_Type.MBCoin);
                item.OnShow(itemInfo, Coin, -1);
            }
        }
        if (Money > 0)
        {
            item = m_RewardItems.OccupyItem();
            if (item != null)
            {
                itemInfo = ItemDataMgr.GetByNumType(ItemNumerical_Type.Money);
                item.OnShow(itemInfo, Money, -1);
            }
           
        }
        if (count > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                // A null element from the cache skips that reward. A null entry logs an error, but
                // its element stays occupied.
                item = m_RewardItems.OccupyItem();

                if (item != null)
                {
                    info = elems[i];
                    if (info != null)
                    {
                        // Items are looked up by ID, and m_nMatune is passed as the valid time,
                        // where 0 means the item's own default.
                        itemInfo = ItemDataMgr.GetByID(info.m_nItemID);
                        item.OnShow(itemInfo, info.m_nCount, info.m_nMatune);
                    }
                    else
                    {
                        Debug.LogError("RewardItemElem data is null");
                    }
                }
            }
        }
    }
}
