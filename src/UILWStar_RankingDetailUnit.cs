/*
 * One page cell of the overlapped ranking grid. It holds up to ItemCount rows drawn from an item
 * cache. When the grid selects the cell at the index it is showing, the cell asks
 * UILWStar_RankingDetailGrid for that page. InitRoomList then fills rows from the reply and tells
 * the parent grid the new page count. mCellIndex is 0 while the cell is hidden or new.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.LWStar;
using UnityEngine;

public class UILWStar_RankingDetailUnit : UIOverlappedCell
{
    [SerializeField]
    private byte m_ItemCount = 6;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    private DragpanelItemCache<UILWStar_RankingDetailItem> m_ItemCache;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private UILWStar_RankingDetailGrid m_RankingDetailGrid;

    private int m_nShowCount;

    public byte ItemCount
    {
        get { return m_ItemCount; }
    }


    /// <summary>
    /// The cell index argument is ignored. The cell looks up the ranking grid among the grid's
    /// parents and builds its item cache from the prefab, grid and offset.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;


        m_RankingDetailGrid = parent.GetComponentInParent<UILWStar_RankingDetailGrid>();

        if (m_RankingDetailGrid == null)
        {
            Debug.LogError("UILWStar_RankingDetailUnit.OnCellCreate.Can not find m_RankingDetailGrid on parent");
        }

        m_ItemCache = new DragpanelItemCache<UILWStar_RankingDetailItem>(m_ItemPrefab, m_SimpleGrid, m_Shifting);
    }

    /// <summary>
    /// A request is sent only when the selected index matches the one set by OnCellShow; any
    /// mismatch is only logged.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_RankingDetailGrid != null)
            {
                m_RankingDetailGrid.RequestInit(nCellIndex, m_ItemCount, this);
            }
        }
        else
        {

            Debug.LogError("Overlapped cell select error!");
        }
      
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;

        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    /// <summary>
    /// Shows at most m_ItemCount rows. A null entry takes no row, so later rows move up. The page
    /// count rounds the total up: total 13 at 6 per page gives (13 - 1) / 6 + 1 = 3. A total of 0
    /// gives (-1) / 6 + 1 = 1, since integer division rounds toward zero.
    /// </summary>
    public void InitRoomList(int index,int count, List<LWStarRankingInfo> rankInfoList, Transform tl, Transform br, UILWStar_RankingDetailScan Scan)
    {
        int showCount = Mathf.Min(m_ItemCount, rankInfoList.Count);
        m_nShowCount = showCount;

        m_ItemCache.ResetCache();
        LWStarRankingInfo roomInfo = null;
        for (int i = 0; i < showCount; i++)
        {
            roomInfo = rankInfoList[i];
            if (roomInfo != null)
            {
                UILWStar_RankingDetailItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.InitItem(roomInfo, tl, br, Scan);
                }
            }
        }

        int newCount = (count - 1) / m_ItemCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(index, newCount);
        }
    }
}
