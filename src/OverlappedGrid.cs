/*
 * Wraps a UIOverlappedGrid of paged cells. RefreshGrid copies the caller's items into InfoList as
 * objects and stores the item controller and optional page handler. It then initializes the grid
 * with two pages on the first call, and reinitializes it on later calls. Cells read InfoList and
 * ItemCtrl, register themselves through SetCurUnit and report paging through UpdatePageLabel,
 * which forwards to the handler and sets the page label and arrow visibility. RefreshState reaches
 * only the current unit, and Loading toggles a loading sprite and collider.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

public class OverlappedGrid : MonoBehaviour {
    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    [SerializeField]
    private UISprite m_LoadingAni;

    [SerializeField]
    private BoxCollider m_LoadingBlock;

    [SerializeField]
    private UILabel mLabelPage;
    [SerializeField]
    private GameObject m_ArrowPre;  // 上页按钮
    [SerializeField]
    private GameObject m_ArrowNext;  // 下页按钮
    [SerializeField]
    private BoxCollider m_ArrowPreBoxCollider;
    [SerializeField]
    private BoxCollider m_ArrowNextBoxCollider;

    /// <summary>
    /// Write-only: shows or hides the loading sprite and the loading collider together.
    /// </summary>
    public bool Loading {
        set {
            if ( null != m_LoadingAni ) {
                m_LoadingAni.gameObject.SetActive( value ) ;
            }
            if( null != m_LoadingBlock ) {
                m_LoadingBlock.gameObject.SetActive( value ) ;
            }
        }
    }

    List<object> m_InfoList = new List<object>();
    public List<object> InfoList { get { return m_InfoList; } }

    object m_ItemCtrl;
    public object ItemCtrl { get { return m_ItemCtrl; } }

    public UIOverlappedGrid Grid { get {return m_OverlappedGrid ; } }

    IUpdatePageHandler m_UpdatePageHandler;

    bool mHasInited;

    private void Awake() {
        Loading = false;
    }

    TweenPosition m_TweenPos;
    UIOverlappedCellImp m_Unit;
    public UIOverlappedCellImp Unit {
        get { return m_Unit; }
    }

    /// <summary>
    /// With this overload the item controller also serves as the page handler when it is one.
    /// </summary>
    public void RefreshGrid<T>(IList<T> infoList, object itemCtrl) {
        // T is IList<T> here, so the IList overload of StoreNewGoodsList is the one bound.
        RefreshGrid<IList<T>>(infoList, itemCtrl, itemCtrl as IUpdatePageHandler, StoreNewGoodsList);
    }

    public void RefreshGrid<T>(T[] infoArr, object itemCtrl, IUpdatePageHandler updatePageHandler) {
        // For arrays, the T[] overload of StoreNewGoodsList is bound.
        RefreshGrid<T[]>(infoArr, itemCtrl, updatePageHandler, StoreNewGoodsList);
    }

    public void RefreshGrid<T>(IList<T> infoList, object itemCtrl, IUpdatePageHandler updatePageHandler) {
        RefreshGrid<IList<T>>(infoList, itemCtrl, updatePageHandler, StoreNewGoodsList);
    }
        
    private void RefreshGrid<T>(T infoList, object itemCtrl, IUpdatePageHandler updatePageHandler, Callback<T> storeFunc) {
        // The controller and handler are stored, and the list copied, before InitList or
        // ReInitList. Cells built or reset by the grid can then read the new ItemCtrl and
        // InfoList.
        m_ItemCtrl = itemCtrl;
        m_UpdatePageHandler = updatePageHandler;

        if (null != storeFunc) {
            storeFunc(infoList);
        }
        
        if (!mHasInited) {
            mHasInited = true;
            // Only the first call builds the grid; later calls reuse its cells through ReInitGrid.
            InitList(2);
        } else {
            ReInitList();
        }
    }

    public void RefreshState() {
        if( null != m_Unit ) {
            m_Unit.RefreshState() ;
        }
    }
    /// <summary>
    /// curPage is zero-based. For example, curPage 0 of 3 shows "1/3", hides the previous arrow and
    /// shows the next arrow, while curPage 2 of 3 hides the next arrow.
    /// </summary>
    public void UpdatePageLabel(int curPage, int totalPage) {

        if (null != m_UpdatePageHandler) {
            m_UpdatePageHandler.OnUpdatePage(curPage, totalPage);
        }

        if( mLabelPage != null)
            mLabelPage.text = string.Format("{0}/{1}", curPage + 1, totalPage);

        if (m_ArrowPre != null) {
            bool isActive = curPage > 0;
            m_ArrowPre.SetActive(isActive);
        }

        if (m_ArrowNext != null) {
            bool isActive = curPage + 1 < totalPage;
            m_ArrowNext.SetActive(isActive);
        }
    }

    private void InitList(int nPage) {
        m_OverlappedGrid.InitGrid(nPage);
    }

    private void ReInitList() {
        m_OverlappedGrid.ReInitGrid();
    }

    /// <summary>
    /// Replaces the contents of InfoList with the items boxed as objects; a null list leaves
    /// InfoList empty.
    /// </summary>
    private void StoreNewGoodsList<T>(IList<T> infoList) {
        m_InfoList.Clear();
        List<object> tmpInfoList = new List<object>();
        int index = 0;
        for (int count = (null == infoList) ? 0 : infoList.Count; index < count; ++index) {
            tmpInfoList.Add(infoList[index]);
        }
        m_InfoList.AddRange(tmpInfoList);
    }

    private void StoreNewGoodsList<T>(T[] infoList) {
        m_InfoList.Clear();
        List<object> tmpInfoList = new List<object>();
        for (int index = 0, count = (null == infoList) ? 0 : infoList.Length; index < count; ++index) {
            tmpInfoList.Add(infoList[index]);
        }
        m_InfoList.AddRange(tmpInfoList);
    }

    public void SetCurUnit( UIOverlappedCellImp cell ) {
        m_Unit = cell ;
    }

    public void ShowPre() {
        if( null != m_OverlappedGrid ) {
            m_OverlappedGrid.ShowPreviouse() ;
        }
    }

    public void ShowNext() {
        if( null != m_OverlappedGrid ) {
            m_OverlappedGrid.ShowNext() ;
        }
    }
    public void OnClickNextPageBtn ()
    {
        ShowNext();
    }
    public void OnClickPrePageBtn()
    {
        ShowPre();
    }
    public void ShowPage(int page)
    {
        if (null != m_OverlappedGrid)
        {
            m_OverlappedGrid.ShowPage(page);
        }
    }

    /// <summary>
    /// Slides the current unit 170 units left over 0.2 seconds, after which ShowNextPage moves the
    /// grid. m_Unit must already be set by SetCurUnit. The arrow colliders stay disabled until the
    /// tween finishes, so a second click cannot start another slide.
    /// </summary>
    private void OnClickNext() {
        m_TweenPos = TweenPosition.Begin(m_Unit.gameObject, 0.2f, new Vector3(-170, 0, 0));
        m_TweenPos.onFinished = new UITweener.OnFinished(ShowNextPage);
        EnableArrowBoxCollider(false);
    }

    /// <summary>
    /// Mirror of OnClickNext: slides right, then ShowPrePage moves to the previous page.
    /// </summary>
    private void OnClickPre() {
        m_TweenPos = TweenPosition.Begin(m_Unit.gameObject, 0.2f, new Vector3(170, 0, 0));
        m_TweenPos.onFinished = new UITweener.OnFinished(ShowPrePage);
        EnableArrowBoxCollider(false);
    }

    private void ShowNextPage(UITweener tween) {
        m_OverlappedGrid.DragNext();
        m_OverlappedGrid.Press(false);
        // Arrow clicks are accepted again only after the page change.
        EnableArrowBoxCollider(true);
    }

    private void ShowPrePage(UITweener tween) {
        m_OverlappedGrid.DragPrevious();
        m_OverlappedGrid.Press(false);
        EnableArrowBoxCollider(true);
    }

    private void EnableArrowBoxCollider(bool isEnable) {
        if (m_ArrowPreBoxCollider != null) {
            m_ArrowPreBoxCollider.enabled = isEnable;
        }
        if (m_ArrowNextBoxCollider != null) {
            m_ArrowNextBoxCollider.enabled = isEnable;
        }
    }
}
