/*
 * Acts as one page cell of an overlapped grid and shows up to mItemCount event items. Selecting or
 * refreshing the cell sets the owning panel's loading flag and asks that panel to search, passing
 * the cell itself. The panel is then expected to call InitShow with the page's data. InitShow
 * fills the item cache, records the page as the cell index, and reports the total page count back
 * to the grid. Hiding the cell resets the index, ends the panel's search, and clears the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.LWStar;

public class UILWStar_MyEventUnit : UIOverlappedCell 
{
    #region 属性

    /// <summary>
    /// The page this cell shows, stored in mCellIndex.
    /// </summary>
    public int ViewPage { get { return mCellIndex; } }

    public int ItemCount { get { return mItemCount; } }

    #endregion

    #region 变量
    [SerializeField]
    private UISimpleGrid mSimpleGrid;
    [SerializeField]
    private int mItemCount = 3;
    [SerializeField]
    private GameObject mItemPrefab;

    [SerializeField]
    private Vector3 mVectShifting = Vector3.zero;
    #endregion

    #region 组件
    private UILWStar_PrivilegeMy mControl;

    private DragpanelItemCache<UILWStar_MyEventItem> mItemCached;
    #endregion

    /// <summary>
    /// Raises a configured item count below 1 to 1. This keeps the page-count division in InitShow
    /// from dividing by zero.
    /// </summary>
    void Awake()
    {
        if (mItemCount < 1)
            mItemCount = 1;
    }

    #region 接口
    override public void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Starts at page 0 whatever index the grid passes. OnCellShow and InitShow set the real
        // page later.
        mCellIndex = 0;

        if (mControl == null)
        {
            // Finds the owning panel by walking up the hierarchy, only once per cell.
            mControl = NGUITools.FindInParents<UILWStar_PrivilegeMy>(gameObject);
        }

        if (mItemCached == null)
        {
            mItemCached = new DragpanelItemCache<UILWStar_MyEventItem>(mItemPrefab, mSimpleGrid, mVectShifting);
        }
    }

    override public void OnCellSelect(int nCellIndex)
    {
		// Acts only when the grid selects the page this cell already holds. A mismatch is logged
		// and no request is sent.
		if (mCellIndex == nCellIndex) {

            SetLoading(true);

            RequestInit();
		}
		else{
			Debug.LogError ("Overlapped cell select error!");
		}
	}

	// 向上滑动
	override public void OnCellRefresh(int nCellIndex)
    {
		if (mCellIndex == nCellIndex) {
            SetLoading(true);

            RequestInit();

		}
		else{
			Debug.LogError ("Overlapped cell refresh error!");
		}
	}
	
	// 找到该显示的物体到窗口后刷新
	override public void OnCellShow(int nCellIndex)
    {
		mCellIndex = nCellIndex;

        SetLoading(false);
	}

	// 从窗口脱离时丢弃数据，在真实项目中在这里反初始化，释放图片
	override public void OnCellHide()
    {
		mCellIndex = 0;

        if (mControl != null)
        {
            mControl.DestroySearch();
        }

        mItemCached.ResetCache();
	}

    /// <summary>
    /// Shows at most mItemCount entries from the list. Surplus entries are not displayed.
    /// </summary>
    public void InitShow(int curPage, int totalCount,List<BeUsedPrivilegeInfo> eventInfoList)
    {
        SetLoading(false);

        mItemCached.ResetCache();

        for (int i = 0, length = mItemCount > eventInfoList.Count ? eventInfoList.Count : mItemCount;
            i < length; ++i )
        {
            UILWStar_MyEventItem item = mItemCached.OccupyItem();
            if (item != null)
            {
                item.InitItem(eventInfoList[i], mControl);
            }
            
        }

        mCellIndex = curPage;
        // Rounds the page count up. For example, 7 events at 3 per page gives 7 / 3 + 1 = 3 pages,
        // and 6 events gives exactly 2.
        int totalPage = totalCount % mItemCount == 0 ? totalCount / mItemCount : totalCount / mItemCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, totalPage);
        }
    }
    #endregion

    #region 设置加载
    private void SetLoading(bool isLoading)
    {
        if (mControl != null)
        {
            mControl.IsLoading = isLoading;
        }
    }
    #endregion

    #region 发送请求
    /// <summary>
    /// Passes this cell so the panel knows which cell to fill when the data arrives.
    /// </summary>
    private void RequestInit()
    {
        if (mControl != null)
        {
            mControl.RequsetSearch(this);
        }
        
    }
    #endregion
}
