/*
 * An overlapped-grid cell that stands for one page of up to m_nPreviewCount preview items;
 * mCellIndex holds the page number. Selecting or refreshing the cell turns on the list's loading
 * state and asks the preview control for a search. The search result comes back through
 * InitPreviews, which fills pooled items, records the page and syncs the parent grid's page count.
 * Hiding or destroying the cell calls the control's DestorySearch, and hiding also recycles the
 * items.
 */
using PrideLor.Client.Network.MagicArray;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 魔法阵预览物件
/// </summary>
public class MagicArray_PreviewUnit : UIOverlappedCell
{
	#region  UI variables
	[SerializeField]
	private UISimpleGrid m_SimpleGrid;
	[SerializeField]
	private GameObject m_GoPreviewPrefab;
	#endregion

	#region  Logic variables
	[SerializeField]
	private int m_nPreviewCount = 7;
	[SerializeField]
	private Vector3 m_VectShifting = Vector3.zero;
	private MagicArray_PreviewControl m_PreviewControl;
	private MagicArray_PreviewList m_PreviewList;
	private DragpanelItemCache<MagicArray_PreviewItem> m_ItemCache;

	public int PreviewPage
	{
		get
		{
			return mCellIndex;
		}
	}

	public int PreviewCount
	{
		get
		{
			return m_nPreviewCount;
		}
	}
	#endregion

	#region Built-in functions
	void Awake()
	{
		// Clamping the page size to at least 1 also keeps the page-count division in InitPreviews
		// from dividing by zero.
		if (m_nPreviewCount < 1)
		{
			m_nPreviewCount = 1;
		}
	}
	#endregion

	#region UIOverlappedCell override
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// A new cell starts on page 0 until OnCellShow or InitPreviews sets the real page.
		mCellIndex = 0;

		m_PreviewControl = NGUITools.FindInParents<MagicArray_PreviewControl>(gameObject);
		m_PreviewList = NGUITools.FindInParents<MagicArray_PreviewList>(gameObject);
	}

	public override void OnCellSelect(int nCellIndex)
	{
		// A request goes out only when the selected index matches this cell's current page;
		// otherwise the mismatch is logged and nothing is requested.
		if (mCellIndex == nCellIndex)
		{
			if (null != m_PreviewList)
			{
				m_PreviewList.IsLoading = true;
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
		if (mCellIndex == nCellIndex)
		{
			if (null != m_PreviewList)
			{
				m_PreviewList.IsLoading = true;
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
		if (null != m_PreviewList)
		{
			m_PreviewList.IsLoading = false;
		}
	}

	public override void OnCellHide()
	{
		// The page goes back to 0 before DestorySearch is called and the items are recycled.
		mCellIndex = 0;
		if (null != m_PreviewControl)
		{
			m_PreviewControl.DestorySearch(this);
		}
		HideAllPreview();
	}
	#endregion

	#region  Public interface

	/// <summary>
	/// 初始化魔法阵列表
	/// </summary>
	/// <param name="curPage"></param>
	/// <param name="totalCount"></param>
	/// <param name="previewList"></param>
	public void InitPreviews(int curPage, int totalCount, List<MagicArrayPreviewItem> previewList)
	{
		if (null != m_PreviewList)
		{
			m_PreviewList.IsLoading = false;
		}

		if (null == m_ItemCache)
		{
			// The item pool is built lazily from the prefab on the first result and laid out in
			// the simple grid with the shifting offset.
			m_ItemCache = new DragpanelItemCache<MagicArray_PreviewItem>(m_GoPreviewPrefab, m_SimpleGrid, m_VectShifting);
		}

		HideAllPreview();
		// Entries beyond the page size are ignored; for example, 10 entries with a page size of 7
		// fill 7 items.
		int iCount = m_nPreviewCount > previewList.Count ? previewList.Count : m_nPreviewCount;
		for (int i = 0; i < iCount; i++)
		{
			MagicArray_PreviewItem previewItem = m_ItemCache.OccupyItem();
			if (null != previewItem)
			{
				// This cell's transform serves as the radio root, so the checkboxes on one page
				// exclude each other.
				previewItem.InitPreview(previewList[i], transform, m_PreviewControl);
			}
		}

		mCellIndex = curPage;
		// Rounds up: 15 items at 7 per page gives 15/7 = 2 plus 1 for the remainder, so 3 pages.
		// 14 items gives exactly 2 pages, and 0 items gives 0.
		int pageCount = totalCount % m_nPreviewCount == 0 ? totalCount / m_nPreviewCount : totalCount / m_nPreviewCount + 1;
		if (null != mParentGrid)
		{
			mParentGrid.SyncCell(curPage, pageCount);
		}
	}
	#endregion

	#region Private functions
	void OnDestroy()
	{
		if (null != m_PreviewControl)
		{
			m_PreviewControl.DestorySearch(this);
		}
	}

	/// <summary>
	/// 通知服务器刷新
	/// </summary>
	private void RequestInit()
	{
		if (null != m_PreviewControl)
		{
			m_PreviewControl.RequestSearch(this);
		}
	}
		
	/// <summary>
	/// 隐藏所有预览物件
	/// </summary>
	private void HideAllPreview()
	{
		if (null != m_ItemCache)
		{
			m_ItemCache.ResetCache();
		}
	}
	#endregion
}
