/*
 * Lists amusement rooms and room types. AmusementHall_RoomList is the paged room grid with a
 * loading overlay and a timed auto-refresh. AmusementHall_RoomUnit is one page of that grid: it
 * asks the hall control for a search, and InitRooms fills it with items and syncs the page count
 * back to the grid. AmusementHall_TypeList builds a sorted list of scene types, and each
 * AmusementHall_TypeItem loads that scene's icon and VIP badge.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.VIP;

public class AmusementHall_RoomList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid mRoomGrid;
    [SerializeField]
    private UISprite mLoadingAni;
    [SerializeField]
    private BoxCollider mLoadingBlock;
    private bool mHasInit = false;
    private bool mLoading = false;
    /// <summary>
    /// Seconds left until the current page is refreshed automatically; zero or less means no
    /// refresh is pending.
    /// </summary>
    private float m_RefreshTime = 0f;

    public bool HasInit
    {
        get { return mHasInit; }
        set { mHasInit = value; }
    }

    public bool Loading
    {
        set
        {
            // Clearing the loading flag restarts a 30-second countdown, so each finished load
            // schedules the next automatic refresh.
            mLoading = value;
            if(!mLoading)
            {
                m_RefreshTime = 30;
            }
            mLoadingAni.gameObject.SetActive(mLoading);
            mLoadingBlock.gameObject.SetActive(mLoading);
        }
    }

    void Update()
    {
        // The countdown runs only while positive and fires once, on the frame it crosses zero, so
        // the refresh is not repeated every frame.
        if(m_RefreshTime > 0)
        {
            m_RefreshTime -= Time.deltaTime;
            if(m_RefreshTime <= 0)
            {
                RefreshCurrent();
            }
        }
    }

    public void ReinitList(int nPage)
    {
        // Marks the list as set up before the grid is rebuilt starting at page nPage.
        mHasInit = true;
        mRoomGrid.InitGrid(nPage);
    }

    public void ShowList()
    {
        mRoomGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        mRoomGrid.RefreshCell();
    }
}
///<summary>
// AmusementHall
///</summary>
public class AmusementHall_RoomUnit : UIOverlappedCell
{
    [SerializeField]
    private int m_RoomCount = 6;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    private GameObject m_RoomPrefab = null;
    /// <summary>
    /// Number of room items filled on this page by the last InitRooms; reset to zero on refresh and
    /// hide.
    /// </summary>
    private int mShowCount = 0;

    private AmusementHall_Control mControl;
    private AmusementHall_RoomList mRoomList;
    private DragpanelItemCache<AmusementHall_RoomItem> mItemCache = null;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    public int RoomPage { get { return mCellIndex; } }

    public int RoomCount { get { return m_RoomCount; } }

    public Vector3 TL { get; set; }

    public Vector3 BR { get; set; }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The page index stays 0 until OnCellShow or InitRooms sets it; the passed index is
        // ignored here.
        mCellIndex = 0;
        
        mControl = NGUITools.FindInParents<AmusementHall_Control>(gameObject);
        mRoomList = NGUITools.FindInParents<AmusementHall_RoomList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Select and refresh act only when the requested index matches this cell's current page;
        // otherwise they log an error and send no request.
        if (mCellIndex == nCellIndex)
        {
            if (mRoomList != null)
            {
                mRoomList.Loading = true;
            }
            // Shows the loading overlay, then asks the hall control to search rooms for this page;
            // the overlay stays up until InitRooms or OnCellShow clears it.
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        mShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (mRoomList != null)
            {
                mRoomList.Loading = true;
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

        if (mRoomList != null)
        {
            mRoomList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;
        if (mControl != null)
        {
            // Cancels this cell's pending search with the control before its items are released.
            mControl.DestorySearch(this);
        }

        HideAllRoom();
    }

    public IEnumerator InitRooms(int nCurPage, int nTotalCount, List<AmusementRoomBrief> roomList)
    {
        if(mRoomList != null)
        {
            mRoomList.Loading = false;
        }

        if (mItemCache == null)
        {
            mItemCache = new DragpanelItemCache<AmusementHall_RoomItem>(m_RoomPrefab, m_SimpleGrid, m_Shifting);
        }

        HideAllRoom();

        // Shows at most m_RoomCount rooms; for example, 4 results on a 6-slot page fill 4 items.
        mShowCount = m_RoomCount > roomList.Count ? roomList.Count : m_RoomCount;
        // Every item receives -1 for this argument.
        int nRoomID = -1;
        for (int i = 0; i < mShowCount; ++i)
        {
            AmusementHall_RoomItem roomItem = mItemCache.OccupyItem();
            if (roomItem != null)
            {
                roomItem.TL = TL;
                roomItem.BR = BR;
                roomItem.SetButtonTarget(mControl);
                IEnumerator itor = roomItem.UpdateRoom(roomList[i], nRoomID);
                // Runs each item's UpdateRoom enumerator step by step and yields a frame per step,
                // so rooms are filled over several frames in order.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        mCellIndex = nCurPage;
        // Rounds up to whole pages. For example, 13 rooms at 6 per page give 13 / 6 = 2 with
        // remainder 1, so 3 pages; 12 rooms give exactly 2.
        int nTotalPage = nTotalCount % m_RoomCount == 0 ? nTotalCount / m_RoomCount : nTotalCount / m_RoomCount + 1;
        if(mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, nTotalPage);
        }
    }
    
    private void Awake()
    {
        // Keeps the page size at least 1, so the page division in InitRooms never divides by zero.
        if(m_RoomCount < 1)
        {
            m_RoomCount = 1;
        }
    }

    private void OnDestory()
    {
        if (mControl != null)
        {
            mControl.DestorySearch(this);
        }
    }

    private void RequestInit()
    {
        if(mControl != null)
        {
            mControl.RequestSearch(this);
        }
    }

    private void HideAllRoom()
    {
        if (mItemCache != null)
        { 
            // Returns occupied items to the cache rather than destroying them, so the next
            // InitRooms can reuse them.
            mItemCache.ResetCache();
        }
    }
}
///<summary>
// AmusementCreate
///</summary>
public class AmusementHall_TypeItem : MonoBehaviour
{
    [SerializeField]
    private UITexture mRoomIcon = null;
    [SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private Texture2D m_DefaultTex = null;

    [SerializeField]
    private UIDragPanelContents m_DragContent = null;
    [SerializeField]
    private UISprite m_vipIcon = null;

    /// <summary>
    /// Scene id of the scene shown; OnCellShow compares it to decide whether the icon must be
    /// reloaded.
    /// </summary>
    public int m_SceneID = 0;
    public AmusementSceneData m_SceneInfo = null;
    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void SetRoomType(AmusementSceneData info)
    {
        if(info != null)
        {
            m_SceneInfo = info;
            m_SceneID = info.m_SceneID;
            RefreshUI_VIP();
            // 加载图片
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(info.m_IconName, new Callback<string>(LoadIconFinish));
        }
    }

    void RefreshUI_VIP()
    {
        if (null == m_vipIcon ||
            null == m_SceneInfo)
        {
            return;
        }
        // The badge is shown only for scenes with a VIP rank above zero.
        m_vipIcon.gameObject.SetActive(0 < m_SceneInfo.m_vipRank);
        if (m_vipIcon.gameObject.activeSelf)
        {
            // The badge uses its valid sprite only when the player's VIP status is valid and their
            // level is at least the scene's rank.
            bool bValid = VIPData.Instance.VIPInfo.m_bValid && (VIPData.Instance.VIPInfo.m_nLevel >= m_SceneInfo.m_vipRank);
            m_vipIcon.spriteName = VIPData.GetVIPSpriteName(bValid, (ushort)m_SceneInfo.m_vipRank);
        }
    }

    void OnCellCreate(List<object> attachData)
    {
        // Index 1 is the drag panel because AmusementHall_TypeList.Awake attaches the control
        // first and the panel second.
        var panel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = panel;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow(object refreshData)
    {
        AmusementSceneData typeData = (AmusementSceneData)refreshData;
        if(typeData != null)
        {
            // Reloads only when the shown data object or its id changed, so scrolling back onto
            // the same scene does not start a new load.
            if(m_SceneInfo == null || m_SceneInfo != typeData || m_SceneID != (byte)typeData.m_SceneID)
            {
                SetRoomType(typeData);
            }
        }
    }

    void OnCellHide()
    {
        if(m_SceneInfo != null)
        {
            // Releases the texture with the same icon name and callback used to load it, then
            // clears the scene so the next show reloads.
            IconLoader.ReleaseTexture(m_SceneInfo.m_IconName, new Callback<string>(LoadIconFinish));
            m_SceneInfo = null;
        }
        SetDefaultTexture();
    }

    private void SetDefaultTexture()
    {
        mRoomIcon.mainTexture = m_DefaultTex;
    }

    private void LoadIconFinish(string strIcon)
    {
        // Falls back to the default texture when the loader returns no texture for the name.
        Texture attTexture = IconLoader.GetTexture(strIcon);
        if(attTexture != null)
        {
            mRoomIcon.mainTexture = attTexture;
        }
        else
        {
            SetDefaultTexture();
        }
        EnableLoadingTexture(false);
    }
}
public class AmusementHall_TypeList : MonoBehaviour
{
    [SerializeField]
    private AmusementHall_Create m_Control = null;
    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;
    [SerializeField]
    private UIDraggableGrid m_TypeGrid = null;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    AmusementThemeCheck m_themeCheck = new AmusementThemeCheck();
    void Awake()
    {
        m_TypeGrid.InitOffset(m_Shifting);
        // The order of AttachData matters: each item's OnCellCreate reads the drag panel at index
        // 1.
        m_TypeGrid.AttachData(m_Control);
        m_TypeGrid.AttachData(m_DragPanel);
    }

    public void InitTypeList()
    {
        // Clears the grid and resets the scroll position before adding data, so the old list and
        // its scroll offset do not carry over.
        m_TypeGrid.ClearData();
        m_TypeGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        List<AmusementSceneData> allScene = GetAmusementSceneList();
        for (int i = 0; i < allScene.Count; i++)
        {
                m_TypeGrid.AddData(allScene[i]);        
        }
        m_TypeGrid.RefreshGrid();
    }

    // 列表排序：可创建的优先；vip等级高的靠前；换装场次靠前；最后按场景ID排序
    List<AmusementSceneData> GetAmusementSceneList()
    {
        List<AmusementSceneData> acitvitySceneList = StaticData.AmusementMgr.GetAllAmusementSceneList();

        SortComparison<AmusementSceneData> cp = new SortComparison<AmusementSceneData>(CompareCreatable, CompareVIP, CompareTranform, CompareSceneID);
        acitvitySceneList.Sort(cp.Compare);
        return acitvitySceneList;
    }

    int CompareCreatable(ref AmusementSceneData a, ref AmusementSceneData b)
    {
        int si0 = CanCreateRoom(a) ? 1 : 0;
        int si1 = CanCreateRoom(b) ? 1 : 0;
        // Subtracting the flags puts creatable scenes first. For example, a creatable and b not
        // gives 0 - 1 = -1, so a sorts ahead.
        return si1 - si0;
    }

    int CompareVIP(ref AmusementSceneData a, ref AmusementSceneData b)
    {
        // Sorts higher VIP ranks first: ranks 3 and 1 give 1 - 3 = -2, so the rank-3 scene comes
        // first.
        return b.m_vipRank - a.m_vipRank;
    }

    int CompareTranform(ref AmusementSceneData a, ref AmusementSceneData b)
    {
        int si0 = m_themeCheck.IsThemeScene(a.m_SceneID) ? 1 : 0;
        int si1 = m_themeCheck.IsThemeScene(b.m_SceneID) ? 1 : 0;
        return si1 - si0;
    }

    int CompareSceneID(ref AmusementSceneData a, ref AmusementSceneData b)
    {
        return a.m_SceneID - b.m_SceneID;
    }

    bool CanCreateRoom(AmusementSceneData data)
    {
        bool bCanCreate = true;

        // Theme scenes need a create-room power count above zero. A VIP rank on a theme scene is
        // logged as a config error and otherwise ignored.
        if (m_themeCheck.IsThemeScene(data.m_SceneID))
        {
            bCanCreate = m_themeCheck.GetHasPowerCount(EClothEffectPower.CreateRoom) > 0;
            if (data.m_vipRank > 0)
            {
                Debug.LogError("config error: VIP >0  && is transform room");
            }
        }
        else if (data.m_vipRank > 0)
        {
            // Non-theme VIP scenes need a valid VIP status at or above the scene's rank; scenes
            // with no VIP rank are always creatable.
            bCanCreate = VIPData.Instance.VIPInfo.m_bValid && (VIPData.Instance.VIPInfo.m_nLevel >= data.m_vipRank);
        }
        return bCanCreate;
    }
    public void ClearTypeList()
    {
        m_TypeGrid.ClearData();
        m_TypeGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
    }
}
