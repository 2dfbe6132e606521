/*
 * One cell of the overlapped grid, showing a page of m_ItemCount items. On creation it gets the
 * OverlappedGrid from its parent and builds its items. Selecting the cell for the page it holds
 * starts a coroutine that computes page bounds from the grid's InfoList, syncs the parent, updates
 * the page label and hides all items. At the end of that frame it activates and fills one item per
 * entry on the page. Refresh calls touch only the shown items, and hiding or disabling the cell
 * destroys and deactivates every item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIOverlappedCellImp : UIOverlappedCell {

    [SerializeField]
    private OverlappedGridItemMgr m_ItemMgr;

    [SerializeField]
    private int m_ItemCount = 8;
    public int ItemCount { get { return m_ItemCount; } }

    public OverlappedGridItemMgr ItemMgr { get { return m_ItemMgr; } }

    private int mShowCount;

    private OverlappedGrid mItemGrid;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex) {
        mParentGrid = parent;
        // The page index starts at 0; OnCellShow sets the real page before the selection and
        // refresh checks compare against it.
        mCellIndex = 0;
        mShowCount = 0;
        mItemGrid = parent.GetComponent<OverlappedGrid>();
        if (null != m_ItemMgr && null != mItemGrid) {
            m_ItemMgr.CreateItems(m_ItemCount, mItemGrid.ItemCtrl, mItemGrid.Grid);
        }
    }

    public override void OnCellSelect(int nCellIndex) {
        // Selection is honoured only for the page this cell was last shown for; any other index is
        // logged as an error.
        if (mCellIndex == nCellIndex) {
            if (null != mItemGrid) {
                StartCoroutine(InitlUnitItems(mCellIndex, mItemGrid.InfoList.Count, mItemGrid.InfoList));
            } else {
                Debug.LogError("mItemGrid can not be null in UIOverlappedCellImp OnCellSelect.");
            }
        } else {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex) {
        if (mCellIndex == nCellIndex) {
            RefreshItem();
        } else {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex) {
        mCellIndex = nCellIndex;

        if( null != mItemGrid ) {
            mItemGrid.Loading = true ;

            if( null != m_ItemMgr ) {
                OverlappedItemBase item = null;
                for( int index = 0; index < m_ItemCount; ++index ) {
                    item = m_ItemMgr.GetItem( index ) ;
                    if( null != item ) {
                        // Only the first mShowCount items, as counted by the last page fill, are
                        // made visible.
                        if( index < mShowCount ) {
                            item.gameObject.SetActive( true ) ;
                        } else {
                            item.gameObject.SetActive( false ) ;
                        }
                    }
                }
            }

            mItemGrid.Loading = false ;

        }  else {
            Debug.LogError( "mItemGrid can not be null in  OnCellRefresh." ) ;
        }
    }

    public override void OnCellHide() {
        mCellIndex = 0;
        mShowCount = 0;
        HideItems();
    }

    public void RefreshState() {
        RefreshItem();
    }

    private void RefreshItem() {
        if( null != m_ItemMgr ) {
            OverlappedItemBase unit ;
            for( int i = 0 ; i < mShowCount; ++i ) {
                unit = m_ItemMgr.GetItem( i ) ;
                if( null != unit ) {
                    unit.RefreshItem() ;
                }
            }
        } else {
            Debug.LogError( "mItemGrid can not be null in  OnCellRefresh." ) ;
        }
    }


    private void Awake() {
        // Clamped to at least 1, because InitlUnitItems divides by it to count pages.
        if (m_ItemCount < 1) {
            m_ItemCount = 1;
        }
    }

    protected void OnDisable() {
        OnCellHide();
    }

    private void HideItems() {
        if( null != m_ItemMgr ) {
            for( int i = 0 ; i < m_ItemCount; ++i ) {
                OverlappedItemBase unit = m_ItemMgr.GetItem( i ) ;
                if( null != unit ) {
                    unit.DestroyItem() ;
                    unit.gameObject.SetActive( false ) ;
                }
            }
        }
    }

    private IEnumerator InitlUnitItems(int curPage, int nTotalCount, List<object> infoList) {
        // Show loading
        if (null != mItemGrid) {
            mItemGrid.Loading = true;
        }

        // Update current page
        mCellIndex = curPage;

        // Compute total page
        int nTotalPage = (nTotalCount - 1) / m_ItemCount + 1;

        if (null != mParentGrid)
        {
            mParentGrid.SyncCell(curPage, nTotalPage);
        }        

        // Update page label and close loading
        if (null != mItemGrid) {
            // Set current parent contents to grid
            mItemGrid.SetCurUnit(this);

            mItemGrid.UpdatePageLabel(curPage, nTotalPage);
            mItemGrid.Loading = false;
        }

        // With 8 per page, page 2 covers indexes 16 to 23, clamped to the last item. With 20
        // items, endIndex becomes 19 and mShowCount becomes 4.
        int startIndex = curPage * m_ItemCount;
        int endIndex = startIndex + m_ItemCount - 1;
        if (endIndex >= nTotalCount) {
            endIndex = nTotalCount - 1;
        }

        mShowCount = endIndex - startIndex + 1;

        // DestroyItem runs on every item before new data is applied.
        HideItems();

        // Filling waits until the end of the frame, after HideItems; the loading flag is already
        // off by then.
        yield return new WaitForEndOfFrame();

        // Refresh goods items
        int nIndex = 0;
        if (null != m_ItemMgr) {
            while (nIndex < mShowCount) {
                OverlappedItemBase curGoodsItem = m_ItemMgr.GetItem(nIndex);
                if (null != curGoodsItem) {
                    curGoodsItem.gameObject.SetActive(true);
                    int tmpIndex = startIndex + nIndex;
                    // Reads infoList at startIndex + nIndex, so the list must still hold the
                    // page's entries when this frame ends.
                    curGoodsItem.InitItem(infoList[tmpIndex]);
                }
                ++nIndex;
            }
        }
    }
}
