/*
 * Runs one page of a paged mall grid, showing up to m_GoodsCount pooled item views filled from the
 * parent MallGoodsGrid's goods list. OnCellCreate caches the grid and builds the pool once.
 * OnCellSelect picks the page and starts the InitMallUnitGoods coroutine, which clears the items,
 * waits a frame, fills them and reports the page count. OnCellShow and OnCellRefresh only redraw
 * the mShowCount items already filled. OnCellHide, also called on disable, empties them. While
 * items load, the grid's Loading flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Data;

[RequireComponent(typeof(UISimpleGrid))]
public class MallGoodsUnit : UIOverlappedCell
{
    [SerializeField]
    private int m_GoodsCount = 9;
	[SerializeField]
	private GameObject m_GoodsItemPrefab = null;
	[SerializeField]
	private UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;    

    private int mShowCount;
    private MallGoodsItem[] mGoodsItemArr;
    private MallGoodsGrid mMallGoodGrid;

    public MallGoodsUnit()
    {
    }

    public int MallPage
    {
        get { return mCellIndex; }
    }
    
	private void Awake() 
    {
        // The count must be at least 1, because the page index and page count are both found by
        // dividing by it.
        if (m_GoodsCount < 1)
        {
            m_GoodsCount = 1;
        }		
    }
    
	private void OnDisable()
	{
        OnCellHide();        
	}

    #region Overlapped cell function

    public override void OnCellCreate( UIOverlappedGrid parent, int nCellIndex )
    {
        mParentGrid		= parent;
        // The page index starts at 0 here and is set later by select or show.
        mCellIndex		= 0;
        mShowCount		= 0;
        // This is fetched before CreateGoods so that each new item can receive the grid's
        // MallControl.
        mMallGoodGrid	= parent.GetComponent<MallGoodsGrid>();
        
        CreateGoods();
    }

    public override void OnCellSelect( int nCellIndex )
    {
        if( mCellIndex == nCellIndex )
        {
            if (mMallGoodGrid != null)
            {
                // While a guide step is pending, the code jumps to the page holding the first item
                // whose type matches the guide parameter. nIndex counts only the non-null entries
                // before the match. For example, a match at position 20 with 9 items per page
                // gives page 2.
                if ( !NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideParam != 0 )
                {
                    int nIndex = 0;
                    bool bFind = false;
                    List< MallGood > goodsList = mMallGoodGrid.GoodsList;
                    int nCount = goodsList.Count;
                    for( int i = 0 ; i < nCount ; ++i )
                    {
                        MallGood info = goodsList[i];
                        if( info != null )
                        {
                            if( info.m_ItemInfo.m_nType == NewGuideData.m_NewGuideParam )
                            {
                                bFind = true;
                                break;
                            }
                            ++nIndex;
                        }
                        else
                        {
                            Debug.LogError("MallGoodsUnit OnCellSelect failed.MallGood can not be null.");
                        }
                    }
                    if( bFind )
                    {
                        mCellIndex = nIndex / m_GoodsCount;
                    }
                }
                StartCoroutine( InitMallUnitGoods(mCellIndex, mMallGoodGrid.TotalGoodsCount, mMallGoodGrid.GoodsList) );
            }
            else
            {
                Debug.LogError( "MallGoodsGrid can not be null in MallGoodsUnit OnCellSelect." );
            }
        }
        else
        {
            Debug.LogError( "Overlapped cell select error!" );
        }
    }

    public override void OnCellRefresh( int nCellIndex )
    {
        if( mCellIndex == nCellIndex )
        {
            if (mMallGoodGrid != null)
            {
                // Only the items filled by the last load are refreshed.
                for (int i = 0; i < mShowCount; i++)
                {
                    MallGoodsItem tmpItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
                    if (tmpItem != null)
                    {
                        tmpItem.RefreshGoodItem();
                    }
                }
            }
            else
            {
                Debug.LogError( "MallGoodsGrid can not be null in MallGoodsUnit OnCellRefresh." );
            }
        }
        else
        {
            Debug.LogError( "Overlapped cell refresh error!" );
        }
    }

    public override void OnCellShow( int nCellIndex )
    {
        // The page index is taken from the grid here, unlike select and refresh, which first
        // require it to match.
        mCellIndex = nCellIndex;
        if (mMallGoodGrid != null)
        {
            mMallGoodGrid.Loading = true;

            int i = 0;
            for (; i < mShowCount; i++)
            {
                MallGoodsItem tmpItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
                if (tmpItem != null)
                {                  
                    tmpItem.RefreshGoodItem();
                }
                mGoodsItemArr[i].gameObject.SetActive(true);
            }
            // Item slots past the filled count are hidden so a short last page shows no leftovers.
            for ( ; i < m_GoodsCount; i++)
            {
                mGoodsItemArr[i].gameObject.SetActive(false);
            }

            mMallGoodGrid.Loading = false;
        }
        else
        {
            Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellRefresh.");
        }
    }

    /// <summary>
    /// Resets the page and filled count and clears every pooled item, so a later show displays
    /// nothing until a new load runs.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;
        for (int i = 0; i < m_GoodsCount; i++)
        {
            MallGoodsItem tmpItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
            if( tmpItem != null )
            {
                tmpItem.DestroyGoodItem();
            }
            mGoodsItemArr[i].gameObject.SetActive( false );
        }
    }

    // 添加每个商品到表格里 仅在初始化的时候
    // 之所以这么做是为了防止数组在运行过程中改变
    // 以便屏蔽界面渲染时可能导致的混乱
    private void CreateGoods()
    {
        // The null check on the array makes the pool get built only once, even if OnCellCreate
        // runs again.
        if (m_GoodsItemPrefab != null && mGoodsItemArr == null )
        {
            mGoodsItemArr = new MallGoodsItem[m_GoodsCount];
            for ( int i = 0 ; i < m_GoodsCount ; ++i )
            {
                GameObject newGameObject = (GameObject)Instantiate(m_GoodsItemPrefab, m_GoodsItemPrefab.transform.position, m_GoodsItemPrefab.transform.rotation);
                if (newGameObject != null)
                {
                    MallGoodsItem newItem = newGameObject.GetComponent<MallGoodsItem>();
                    if (newItem != null)
                    {
                        m_SimpleGrid.AddItemToGrid(newGameObject, m_Shifting);
                        if (mMallGoodGrid != null)
                        {
                            newItem.SetMallControl(mMallGoodGrid.MallControl);
                        }
                        else
                        {
                            Debug.LogError("MallGoodsList can not be null in MallGoodsUnit script.");
                        }
                        mGoodsItemArr[i] = newItem;
                    }
                    else
                    {
                        // A prefab instance without a MallGoodsItem is destroyed, and its slot in
                        // the array stays null.
                        Destroy(newGameObject);
                    }
                }
            }
        }
    }
        
    #endregion

    public IEnumerator InitMallUnitGoods(int curPage, int nTotalCount, List<MallGood> goodsList)
    {
        if (mMallGoodGrid != null)
        {
            mMallGoodGrid.Loading = true;
        }        
        // The end index is clamped to the last item. For example, page 2 with 9 per page and 20
        // goods gives start 18, end 26 clamped to 19, so 2 items are shown.
        int startIndex = curPage * m_GoodsCount;
        int endIndex = startIndex + m_GoodsCount - 1;
        if (endIndex >= nTotalCount)
        {
            endIndex = nTotalCount - 1;
        }
        mShowCount = endIndex - startIndex + 1;

        // 先清除旧数据防止刷新卡顿时还有旧数据在表格里
        for (int i = 0; i < mGoodsItemArr.Length; i++)
        {
            MallGoodsItem tmpItem = mGoodsItemArr[i];
            if (tmpItem != null)
            {
                tmpItem.DestroyGoodItem();
                tmpItem.gameObject.SetActive(false);
            }
        }
        yield return new WaitForEndOfFrame(); 
           
        // 把已经排好序的数据赋值添加到表格里
        for (int nIndex = 0; nIndex < mShowCount; nIndex++)
        {
            mGoodsItemArr[nIndex].gameObject.SetActive(true);
            MallGoodsItem curGoodsItem = mGoodsItemArr[nIndex].GetComponent<MallGoodsItem>();
            if (curGoodsItem != null)
            {
                // The right-side tip flag is true for the first item of each grid row. With 3 per
                // line, that is items 0, 3 and 6.
                bool showRightTips = nIndex % m_SimpleGrid.MaxPerLine == 0 ? true : false;
                int tmpIndex = startIndex + nIndex;
                curGoodsItem.InitGoodItem(goodsList[tmpIndex], showRightTips);
            }
        }

        // The page is recorded only after loading, and then synced to the parent grid and page
        // label.
        mCellIndex = curPage;
        // The page count rounds up, so 20 goods at 9 per page gives 3 pages. With 0 goods it gives
        // 1, because -1 / 9 truncates to 0 in C#.
        int nTotalPage = ((nTotalCount - 1) / m_GoodsCount) + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, nTotalPage);
        }
        
        if (mMallGoodGrid != null)
        {
            mMallGoodGrid.UpdatePageLabel(curPage, nTotalPage);
            mMallGoodGrid.Loading = false;
        }
    }
}
