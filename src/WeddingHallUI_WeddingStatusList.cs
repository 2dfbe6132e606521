/*
 * Fills the scrolling wedding status list from a cache of pooled row items, then resets the
 * panel's scroll position.
 */
using System.Collections.Generic;

using PrideLor.Client.Network.Wedding;

using UnityEngine;

public class WeddingHallUI_WeddingStatusList : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel m_ParentPanel;
    [SerializeField]
    UISimpleGrid m_simpleGrid;
    [SerializeField]
    GameObject m_itemPreb;
    [SerializeField]
    WeddingHallUI_WeddingOptionList m_optionList;
    DragpanelItemCache<WeddingHallUI_WeddingStatusItem> m_ItemCache;

    int m_InitCount = 18;

    void Start()
    {
        if (m_ItemCache == null)
            m_ItemCache = new DragpanelItemCache<WeddingHallUI_WeddingStatusItem>(m_itemPreb, m_simpleGrid);

        // Occupies m_InitCount (18) rows once and then resets the cache, so those rows exist
        // before the first list arrives.
        for (int i = 0; i < m_InitCount; i++)
        {
            m_ItemCache.OccupyItem();
        }

        m_ItemCache.ResetCache();
    }

    public void InitLineList(List<WeddingStatusItemInfo> rankItems)
    {
        // Start must have run first, since the cache is created there. Each entry takes one row.
        m_ItemCache.ResetCache();
        for (int i = 0; i < rankItems.Count; i++)
        {
            WeddingHallUI_WeddingStatusItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.SetRankInfo(rankItems[i], m_optionList);
                item.gameObject.SetActive(true);
            }
        }

        m_ParentPanel.ResetPosition();
    }
}
