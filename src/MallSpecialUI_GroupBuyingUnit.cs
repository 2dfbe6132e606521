/*
 * One page cell of the group-buying grid, holding up to m_GroupBuyingItemCount offer rows.
 * Selecting or refreshing the cell turns on the list's loading state and asks the parent
 * MallSpecialUI_GroupBuying for data through RequestSearch. The answer arrives in
 * InitGroupBuyings, which fills rows from a pooled cache, records the page, syncs the grid's page
 * count and ends loading. Hiding or disabling the cell returns the rows to the cache and releases
 * the controller's pending request through DestorySearch.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Network.Mall;

public class MallSpecialUI_GroupBuyingUnit : UIOverlappedCell
{
	[SerializeField] private UISimpleGrid 	m_SimpleGrid;
	/// <summary>
	/// Rows per page. Awake raises values below 1 to 1, so the page-count division never divides by
	/// zero.
	/// </summary>
	[SerializeField] private int            m_GroupBuyingItemCount = 4;
    [SerializeField] private GameObject     m_GroupBuyingItemPrefab;
    [SerializeField] private Vector3        m_Shifting = Vector3.zero;

    private int  m_ShowCount;

    private MallSpecialUI_GroupBuying m_Control;
	private MallSpecialUI_GroupBuyingList m_GroupBuyingList;

	private DragpanelItemCache<MallSpecialUI_GroupBuyingItem> m_ItemCache;

	public int GroupBuyingPage
	{
		get { return mCellIndex; }
	}
	
	public int GroupBuyingItemCount
	{
		get { return m_GroupBuyingItemCount; }
	}

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// The given index is ignored; the cell stays at page 0 until OnCellShow or
		// InitGroupBuyings sets it.
		mCellIndex = 0;
		m_Control = NGUITools.FindInParents<MallSpecialUI_GroupBuying>(gameObject);
		m_GroupBuyingList = NGUITools.FindInParents<MallSpecialUI_GroupBuyingList>(gameObject);

	}
	
	public override void OnCellSelect(int nCellIndex)
	{
		// Only a matching index issues a request; a mismatch just logs an error.
		if (mCellIndex == nCellIndex)
		{
			if (m_GroupBuyingList != null)
			{
				m_GroupBuyingList.Loading = true;
			}
			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}
	
	public override void OnCellRefresh(int nCellIndex)
	{
        m_ShowCount = 0;

        if (mCellIndex == nCellIndex)
		{
			if (m_GroupBuyingList != null)
			{
				m_GroupBuyingList.Loading = true;
			}

			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}
	
	public override void OnCellShow(int nCellIndex) 
	{
		mCellIndex = nCellIndex;
		if (m_GroupBuyingList != null)
		{
			m_GroupBuyingList.Loading = false;
		}
	}
	
	public override void OnCellHide() 
	{
		mCellIndex = 0;
        m_ShowCount = 0;
		if (m_Control != null)
		{
			m_Control.DestorySearch(this);
		}
        HideAllGBItem();
	}

    public void InitGroupBuyings(int nCurPage, int nTotalCount, List<GroupBuyingItem> gbList)
	{
        if (m_ItemCache == null)
        {
            // The row cache is created on the first data, so HideAllGBItem does nothing before
            // then.
            m_ItemCache = new DragpanelItemCache<MallSpecialUI_GroupBuyingItem>(m_GroupBuyingItemPrefab, m_SimpleGrid, m_Shifting);
        }

        HideAllGBItem();

        // Shows at most one page of rows. For example, 4 slots with 2 offers show 2 rows, and
        // offers beyond the slot count are ignored.
        m_ShowCount = (m_GroupBuyingItemCount > gbList.Count) ? gbList.Count : m_GroupBuyingItemCount;

        for (int i = 0; i < m_ShowCount; i++)
        {
            MallSpecialUI_GroupBuyingItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.UpdateItem(gbList[i], m_Control);
            }
        }

        mCellIndex = nCurPage;
		
		// Ceiling division: 10 offers at 4 per page give 3 pages, so a requested page 5 reaches
		// SyncCell as 2. mCellIndex keeps the unclamped value assigned above.
		int tmpPageCount = (nTotalCount % m_GroupBuyingItemCount == 0) ? nTotalCount / m_GroupBuyingItemCount : nTotalCount / m_GroupBuyingItemCount + 1;
        if (nCurPage >= tmpPageCount)
        {
            nCurPage = tmpPageCount - 1;
        }
        
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(nCurPage, tmpPageCount);
		}
		
		if (m_GroupBuyingList != null)
		{
			m_GroupBuyingList.Loading = false;
		}
	}

	void Awake()
	{
		if (m_GroupBuyingItemCount < 1)
		{
			m_GroupBuyingItemCount = 1;
		}
	}
	
	void OnDisable()
	{
		// Disabling runs the same cleanup as hiding.
		OnCellHide();
	}
	
	void OnDestory()
	{
		if (m_Control != null)
		{
			m_Control.DestorySearch(this);
		}
	}
	
	private void RequestInit()
	{
		if (m_Control != null)
		{
			m_Control.RequestSearch(this);
		}
	}

    private void HideAllGBItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
