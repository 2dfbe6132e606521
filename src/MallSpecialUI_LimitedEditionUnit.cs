/*
 * Renders one page cell of the overlapped limited-edition grid. It shows up to
 * m_LimitedEditionItemCount rows from a pooled item cache. mCellIndex holds the page number. The
 * grid's select and refresh callbacks set the list's Loading flag and ask the panel for data.
 * InitLimitedEditions fills the rows, reports the total page count back to the grid and clears
 * Loading.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class MallSpecialUI_LimitedEditionUnit : UIOverlappedCell
{
    [SerializeField] private UISimpleGrid m_SimpleGrid;

    [SerializeField] private GameObject m_LimitedEditionItemPrefab;

    /// <summary>
    /// Rows per page. Awake raises it to at least 1, which keeps the page-count division below from
    /// dividing by zero.
    /// </summary>
    [SerializeField] private int m_LimitedEditionItemCount = 4;
    public int LimitedEditionItemCount
    {
        get
        {
            return m_LimitedEditionItemCount;
        }
    }

    public int LimitedEditionPage
    {
        get
        {
            return mCellIndex;
        }
    }

    [SerializeField] private Vector3 m_Shifting = Vector3.zero;

    private int m_ShowCount;

    private MallSpecialUI_LimitedEdition m_Control;

    private MallSpecialUI_LimitedEditionList m_LimitedEditionList;

    private DragpanelItemCache<MallSpecialUI_LimitedEditionItem> m_ItemCache;

    /// <summary>
    /// The index passed in is ignored. The cell starts at page 0 and finds its panel and list among
    /// its parents.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;

        m_Control = NGUITools.FindInParents<MallSpecialUI_LimitedEdition>(gameObject);
		m_LimitedEditionList = NGUITools.FindInParents<MallSpecialUI_LimitedEditionList>(gameObject);
    }

    /// <summary>
    /// Acts only if the grid selects the page this cell already holds. A mismatch is logged and
    /// sends no request.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
		    //新进入，进行请求
		    if (m_LimitedEditionList != null)
            {
			    m_LimitedEditionList.Loading = true;
			}
			RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    /// <summary>
    /// The shown count is zeroed even when the index does not match.
    /// </summary>
    public override void OnCellRefresh(int nCellIndex)
    {
        //刷新，直接进行请求
        m_ShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
		    if (m_LimitedEditionList != null)
            {
			    m_LimitedEditionList.Loading = true;
			}
			RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    /// <summary>
    /// Adopts the grid's page index and ends the loading state.
    /// </summary>
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;

        if (m_LimitedEditionList != null)
        {
            m_LimitedEditionList.Loading = false;
        }
    }

    /// <summary>
    /// Resets the page and count, releases any search hook on the panel, and returns all rows to
    /// the cache.
    /// </summary>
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

    /// <summary>
    /// The cache is created on first use. Rows are filled for at most min(rows per page,
    /// gbList.Count) entries, and any slot the cache cannot supply is skipped.
    /// </summary>
    public void InitLimitedEditions(int nCurPage, int nTotalCount, List<LimitedEditionItem> gbList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MallSpecialUI_LimitedEditionItem>(m_LimitedEditionItemPrefab, m_SimpleGrid, m_Shifting);
        }

        HideAllGBItem();

        m_ShowCount = (m_LimitedEditionItemCount > gbList.Count) ? gbList.Count : m_LimitedEditionItemCount;

        for (int i = 0; i < m_ShowCount; i++)
        {
            MallSpecialUI_LimitedEditionItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.UpdateItem(gbList[i], m_Control);
            }
        }
        // mCellIndex takes the requested page before the page number is clamped below.
        mCellIndex = nCurPage;
        // Ceiling division. For example, 10 items at 4 per page give 3 pages, and 8 give 2. A
        // total of 0 gives 0 pages, so any requested page is clamped to -1 before being synced.
        int nPagesCount = (nTotalCount % m_LimitedEditionItemCount == 0) ? (nTotalCount / m_LimitedEditionItemCount) : (nTotalCount / m_LimitedEditionItemCount + 1);
        if (nCurPage >= nPagesCount)
        {
            nCurPage = nPagesCount - 1;
        }
        if (mParentGrid != null)
            mParentGrid.SyncCell(nCurPage, nPagesCount);

        if (m_LimitedEditionList != null)
        {
            m_LimitedEditionList.Loading = false;
        }
    }

    void Awake()
    {
        if (m_LimitedEditionItemCount < 1)
            m_LimitedEditionItemCount = 1;
    }

	/// <summary>
	/// Disabling the object runs the same cleanup as a grid hide.
	/// </summary>
	void OnDisable()
	{
        OnCellHide();
    }

    void OnDestory()
    {
		if ( m_Control != null )
		{
			m_Control.DestorySearch(this);
		}
    }

    //向控制脚本发送请求
    private void RequestInit()
    {
		if ( m_Control != null )
		{
			m_Control.RequestSearch(this);
        }
    }

    #region 生命周期
    //隐藏所有Item
    private void HideAllGBItem()
    {
        // Does nothing until InitLimitedEditions has created the cache.
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
    #endregion
}
