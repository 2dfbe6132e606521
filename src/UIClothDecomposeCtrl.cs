/*
 * Runs a window with two tabs, decompose and compose. Each tab is tied to the grid at the same
 * index in m_Grids. When the window is shown or refreshed, the tab is picked from the previous
 * window: the item bag gives decompose and any other window gives compose. Tab callbacks go
 * through RefreshGrid, which swaps the current grid, clears the dress preview, and resets sort and
 * category. The sort and category widgets push their choice into the current grid and show their
 * label split over two lines. A successful decompose result from the server clears the preview
 * once the previewed item type has left the decompose data.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Item;

public class UIClothDecomposeCtrl : UIWnd {
    /// <summary>
    /// These indices pick both the tab checkbox in m_CheckTab and the grid in m_Grids.
    /// </summary>
    private const int DECOMPOSE_INDEX = 0;
    private const int COMPOSE_INDEX = 1;
    #region text
    [UnityEngine.SerializeField]
    private GameObject[] m_HideOnAwake;
    [UnityEngine.SerializeField]
    private UICheckboxExtern[] m_CheckTab;
    [UnityEngine.SerializeField]
    private SortTypeItem[] m_SortTypeItems;
    [UnityEngine.SerializeField]
    private MallUICategoryItem[] m_MallUICategoryItems;
    [UnityEngine.SerializeField]
    private UIClothDecomposeGridBase[] m_Grids;
    [UnityEngine.SerializeField]
    private CreatePrefab m_PrefabSearch;
    [UnityEngine.SerializeField]
    private CreatePrefab m_PrefabSwitch;
    [UnityEngine.SerializeField]
    private UILabel[] m_LblGoods;
    [UnityEngine.SerializeField]
    private UILabel[] m_LblSort;
    [UnityEngine.SerializeField]
    private Transform[] m_TransSort;
    [UnityEngine.SerializeField]
    private ExchangeMallPreview m_MallPreview;
    [UnityEngine.SerializeField]
    private UICheckboxExtern m_GoodsTypeCheckBox;

    #endregion
    private MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();
    private UIClothDecomposeGridBase m_CurrentGrid;
    private SearchUI m_SearchUI;
    private MallSwitchControl m_Switch;
    /// <summary>
    /// The search UI is created from m_PrefabSearch on first access and then cached. If creation
    /// returns null, the prefab item is released and null is returned, so the next access tries
    /// again. RefreshGrid reads m_SearchUI directly, so it only rebinds the search handler once
    /// search has been opened.
    /// </summary>
    private SearchUI CommonSearchUI {
        get {
            if (m_SearchUI == null && m_PrefabSearch != null) {
                m_SearchUI = m_PrefabSearch.CreateItemPrefab<SearchUI>();
                if (m_SearchUI == null) {
                    m_PrefabSearch.ReleaseItem();
                    Debug.LogError("UIClothDecomposeCtrl.CommonSearchUI create prefab fail");
                }
            }
            return m_SearchUI;
        }
    }

    /// <summary>
    /// Uses the same lazy create-and-cache pattern as CommonSearchUI, applied to the switch
    /// control.
    /// </summary>
    private MallSwitchControl MallSwitch {
        get {
            if (m_Switch == null && m_PrefabSwitch != null) {
                m_Switch = m_PrefabSwitch.CreateItemPrefab<MallSwitchControl>();
                if (m_Switch == null) {
                    m_PrefabSwitch.ReleaseItem();
                    Debug.LogError("UIClothDecomposeCtrl.CommonSearchUI create prefab fail");
                }
            }
            return m_Switch;
        }
    }
    #region implemented abstract members of UIWnd
    public override PrideLor.Client.Common.UIFlag UIID {
        get {
            return PrideLor.Client.Common.UIFlag.ui_clothdecompose;
        }
    }

    protected override void Awake() {
        base.Awake();
        // Reading MallSwitch here creates the switch prefab during Awake, while the search UI
        // waits until it is first used.
        MallSwitchControl tMallSwitch = MallSwitch;
        if (tMallSwitch != null) {
            tMallSwitch.InitMallSwitch(this);
            tMallSwitch.LoadingAni(false);
        }
        CommonFunc.ForEach(this.m_HideOnAwake, (GameObject go) => {
            UIUtils.SetActive(go, false);
        });
        CommonFunc.ForEach(this.m_SortTypeItems, (SortTypeItem item) => {
            if (item != null) {
                item.RegistHandle(this.OnSortTypeChange);
            }
        });
        CommonFunc.ForEach(this.m_MallUICategoryItems, (MallUICategoryItem item) => {
            if (item != null) {
                item.m_OnClick += this.OnMallUICategoryChange;
            }
        });
        // Every grid gets this controller's factory, so category lookups from search use the same
        // instance as the category buttons.
        CommonFunc.ForEach(this.m_Grids, (UIClothDecomposeGridBase grid) => {
            if (grid != null) {
                grid.MallCategoryInfoFactory = this.m_MallUICategoryInfoFactory;
            }
        });
    }

    public override void OnShowWnd(WndData wndData) {
        // ShowWnd runs before the base call, so the tab already matches PreWndID by then.
        ShowWnd(PreWndID);
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd() {
        ShowWnd(PreWndID);
        base.OnRefreshWnd();
    }

    public override void OnHideWnd() {
        base.OnHideWnd();
        bool canBeNone = false;

        // Each tab checkbox is briefly allowed to have no option selected so it can be unchecked.
        // Its original setting is then restored. This leaves every tab unchecked when the window
        // hides.
        CommonFunc.ForEach(this.m_CheckTab, (UICheckboxExtern checkBox) => {
            if (checkBox != null) {
                canBeNone = checkBox.optionCanBeNone;
                checkBox.optionCanBeNone = true;
                checkBox.CheckedInstantly = false;
                checkBox.optionCanBeNone = canBeNone;
            }
        });

        // Clearing m_CurrentGrid makes the next tab check take the full switch branch of
        // RefreshGrid instead of only RefreshState.
        if (m_CurrentGrid != null) {
            m_CurrentGrid.CloseGrid();
        }
        m_CurrentGrid = null;
        if (m_MallPreview != null) {
            m_MallPreview.Clear();
        }
    }
    #endregion
    #region monobehaviour function
    private void Start() {
        // The decompose grid registers its own handler for this same message type.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ClothDecomposeResult, RevretProcDress);
    }

    #endregion
    #region private function ui widgets callback
    /// <summary>
    /// For example, PreWndID == ui_itembag gives index 0, so tab 0 is checked and tab 1 unchecked.
    /// Any other flag checks tab 1.
    /// </summary>
    private void ShowWnd(PrideLor.Client.Common.UIFlag flag) {
        int index = flag == PrideLor.Client.Common.UIFlag.ui_itembag ? DECOMPOSE_INDEX : COMPOSE_INDEX;
        UICheckboxExtern checkBox = null;
        for (int i = 0, imax = m_CheckTab == null ? 0 : m_CheckTab.Length; i < imax; i++) {
            checkBox = m_CheckTab[i];
            if (checkBox == null) {
                continue;
            }
            checkBox.CheckedInstantly = (i == index);
        }
        if (m_MallPreview != null) {
            m_MallPreview.Prepare();
        }
    }

    private void OnMallUICategoryChange(MallUICategory category) {
        IMallUICategoryInfo iInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(category);
        // An unknown category returns null and leaves both the grid and the label unchanged.
        if (iInfo != null) {
            if (m_CurrentGrid != null) {
                m_CurrentGrid.CurGoodsType = iInfo.GoodsTypes;
            }
            string text = iInfo.CategoryName;
            // The break goes at the midpoint. "ABCD" becomes "AB\nCD", and a 5-character name
            // breaks after 2 characters, so the longer half is on line two.
            text = text.Insert(text.Length / 2, "\n");
            UIUtils.LabelShow(m_LblGoods, text);
        }
    }

    private void OnSortTypeChange(SortType sortType) {
        if (m_CurrentGrid != null) {
            m_CurrentGrid.CurSortType = sortType;
        }
        string text = null;
        // SortType_Begin stands for the default order: it shows the default tip and hides the
        // arrows. Other types show the arrows, rotated 0° when the lowercased name contains "up"
        // and 180° about z otherwise. A label text is set only when the name contains "fashion";
        // otherwise null goes to LabelShow.
        if (sortType == SortType.SortType_Begin) {
            text = SystemTips.GetTipsContent("SortTypeDefault");
            UIUtils.SetActive(m_TransSort, false);
        } else {
            UIUtils.SetActive(m_TransSort, true);
            string sortName = sortType.ToString().ToLower();
            UIUtils.SetLocalRotation(m_TransSort, sortName.Contains("up") ? Vector3.zero : new Vector3(0, 0, 180f));
            if (sortName.Contains("fashion")) {
                text = SystemTips.GetTipsContent("SortTypeFashion");
            }
        }
        if (!string.IsNullOrEmpty(text)) {
            text = text.Insert(text.Length / 2, "\n");
        }
        UIUtils.LabelShow(m_LblSort, text);
    }

    /// <summary>
    /// Unchecking closes only that grid and leaves m_CurrentGrid unchanged. Rechecking the current
    /// grid only refreshes its cell state. Switching to another grid closes the old one, checks the
    /// goods-type box, clears the preview, rebuilds the new grid, and then makes it current.
    /// </summary>
    private void RefreshGrid(bool isChecked, int index) {
        UIClothDecomposeGridBase grid = CommonFunc.GetValue(m_Grids, index);
        if (grid != null) {
            if (isChecked) {
                grid.ShowGrid();
                if (m_CurrentGrid == grid) {
                    grid.RefreshState();
                } else {
                    if (m_CurrentGrid != null) {
                        m_CurrentGrid.CloseGrid();
                    }
                    if (m_GoodsTypeCheckBox != null) {
                        m_GoodsTypeCheckBox.CheckedInstantly = true;
                    }
                    // Passing null clears the preview, but only if an item is currently shown;
                    // TryProcDressSync skips the call when LastItemInfo is already null.
                    TryProcDressSync(null);
                    grid.RefreshGrid();
                    m_CurrentGrid = grid;
                    if (m_SearchUI != null) {
                        m_SearchUI.SetHandler(grid);
                    }
                    // These resets must come after m_CurrentGrid = grid, because both write into
                    // the current grid.
                    OnSortTypeChange(SortType.SortType_Begin);
                    OnMallUICategoryChange(MallUICategory.All);
                }
            } else {
                grid.CloseGrid();
            }
        }
    }

    private void OnCheckDecompose(bool isChecked) {
        RefreshGrid(isChecked, DECOMPOSE_INDEX);
    }

    private void OnCheckCompose(bool isChecked) {
        RefreshGrid(isChecked, COMPOSE_INDEX);
    }

    private void OnClickCloseBtn(GameObject go) {
        UIMgr.CloseUI(this);

    }

    private void OnClick_ItemBag(GameObject go) {
        UIMgr.ShowUISync(UIFlag.ui_itembag, this.UIID, null, this.UIID);
    }

    private void OnClick_SearchGoods(GameObject go) {
        SearchUI tSearch = CommonSearchUI;
        if (tSearch != null) {
            tSearch.gameObject.SetActive(true);
            // With no current grid, this logs an error and still leaves the search UI active,
            // unbound to any grid.
            if (m_CurrentGrid == null) {
                Debug.LogError("UIClothDecomposeCtrl.OnClick_SearchGoods m_CurrentGrid can not be null");
            } else {
                tSearch.SetHandler(m_CurrentGrid);
            }
        }
    }
    #endregion
    #region private function public logic
    /// <summary>
    /// ProcDress is called only when itemInfo differs from LastItemInfo, so asking again for the
    /// same item does not re-dress. Null clears a shown preview.
    /// </summary>
    public void TryProcDressSync(CItemInfo itemInfo) {
        if (m_MallPreview != null && m_MallPreview.LastItemInfo != itemInfo) {
            m_MallPreview.ProcDress(itemInfo);
        }
    }

    /// <summary>
    /// After a successful decompose, the preview is cleared if its item type no longer appears in
    /// the decompose data.
    /// </summary>
    public void RevretProcDress(GameMsgBase Msg) {
        GameMsg_S2C_DecomposeResult result = Msg as GameMsg_S2C_DecomposeResult;
        // Other message types, failed results, an empty preview, or an item type still present in
        // the data all leave the preview as it is.
        if (result != null && result.m_Error == EClothDecomposeError.EClothDecomposeError_Scuess && m_MallPreview != null &&
            m_MallPreview.LastItemInfo != null && !ClothDecomposeData.HasInfoINData(m_MallPreview.LastItemInfo.m_nType)) {
            m_MallPreview.ProcDress(null);
        }
    }
    #endregion
}
