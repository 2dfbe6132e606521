/*
 * Runs an item search panel that searches either by name or by a filter type plus an attribute,
 * passes the request to an IUISearchHandler and then hides itself. SetHandler rebuilds the panel:
 * it shows only the filter items the handler lists, restores the last confirmed filter and
 * attribute, and switches between the new and old search panels. Picking a filter item updates the
 * type label and refreshes every attribute chooser for the matching goods type. The current and
 * last-confirmed choices persist across SetHandler calls until ClearCacheData resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;

public class SearchUI : MonoBehaviour {
    [SerializeField]
    private GameObject m_NewSearch;
    [SerializeField]
    private GameObject m_OldSearch;
    [SerializeField]
    private UIInput m_InputText;
    [SerializeField]
    private UIInput m_InputOld;
    [SerializeField]
    private UILabel m_LabelType;
    [SerializeField]
    private PlayMakerFSM m_FsmSubMenu;
    [SerializeField]
    private List<ItemSearch_AttrChooseCtrl> m_ListAttrChooseCtrl = new List<ItemSearch_AttrChooseCtrl>();
    [SerializeField]
    private SearchFilterItem[] m_SearchArray;
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private ESerchUIUseAddress m_SearchUIUseAddress;
    /// <summary>
    /// Set by SetHandler; each click handler checks it for null, so name or attribute clicks before
    /// SetHandler do nothing.
    /// </summary>
    private IUISearchHandler m_UISearchHandler;
    private List<SearchFilterItem> m_ListShowItem = new List<SearchFilterItem>();
    /// <summary>
    /// Current (pending) choice, sent by OnClickSearchAttribute; an attribute ID of 0 means none is
    /// chosen.
    /// </summary>
    private EItemSearchFilter m_nChooseFilter;
    private byte m_nChooseAttrID;
    /// <summary>
    /// Last confirmed choice, copied from the current pair on attribute search and used to restore
    /// the panel on the next SetHandler.
    /// </summary>
    private EItemSearchFilter m_nLastChooseFilter;
    private byte m_nLastChooseAttrID;

    public void SetHandler(IUISearchHandler handler) {
        this.m_UISearchHandler = handler;
        this.InitSearch(handler);
        // The new panel opens only when the CatWalk switch is on and the handler offers at least
        // one filter; otherwise the old panel shows, though InitSearch has already run either way.
        bool bOpen = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.CatWalk) && handler.GetFilterList().Count != 0;
        m_NewSearch.SetActive(bOpen);
        m_OldSearch.SetActive(!bOpen);
    }
    
    /// <summary>
    /// Writes the last attribute too, because UpdateChoose copies the last attribute into the
    /// current one and would otherwise drop this choice.
    /// </summary>
    public void ChooseAttr(byte chooseAttrID) {
        m_nChooseAttrID = chooseAttrID;
        m_nLastChooseAttrID = chooseAttrID;
    }

    /// <summary>
    /// With ALL as the last filter, InitFilterChoose picks the first visible item; with 0 as the
    /// last attribute, UpdateAttrChoose skips its pass.
    /// </summary>
    public void ClearCacheData() {
        m_nChooseFilter = EItemSearchFilter.ALL;
        m_nChooseAttrID = 0;
        m_nLastChooseFilter = EItemSearchFilter.ALL;
        m_nLastChooseAttrID = 0;
    }
    
    /// <summary>
    /// Clears the selection only in the first chooser holding attrID. The last attribute is left as
    /// is, so the next UpdateChoose brings it back.
    /// </summary>
    public void UnChooseAttr(byte attrID) {
        for (int i=0; i<m_ListAttrChooseCtrl.Count; ++i) {
            ItemSearch_AttrChooseCtrl ctrl = m_ListAttrChooseCtrl[i];
            if (ctrl != null && ctrl.CheckContainsAttrID(attrID)) {
                ctrl.UnChooseAttr();
                break;
            }
        }
        this.m_nChooseAttrID = 0;
    }

    public void OnChooseFilterItem(SearchFilterItem item) {
        m_FsmSubMenu.SendEvent("OnClick");
        this.UpdateChoose(item);
    }

    private void UpdateChoose(SearchFilterItem item) {
        // Starts from the last attribute so a confirmed choice carries over to the new filter;
        // UpdateAttrDetail clears it again if no chooser shows anything.
        m_nChooseAttrID = m_nLastChooseAttrID;
        m_nChooseFilter = item.FilterType;
        m_LabelType.text = item.FilterContent;
        this.UpdateAttrDetail(item.FilterType);
    }

    private void UpdateAttrDetail(EItemSearchFilter FilterType) {
        if (m_ListAttrChooseCtrl != null) {
            int totalCounter = 0;
            int newCount = 0;
            for (int i=0; i<m_ListAttrChooseCtrl.Count; ++i) {
                ItemSearch_AttrChooseCtrl ctrl = m_ListAttrChooseCtrl[i];
                if (ctrl != null) {
                    // Each chooser gets the goods type, the handler's address value and the
                    // current attribute, and reports a count through newCount.
                    ctrl.UpdateAttrChooseShow(this.GetGoodsTypeBySearchType(FilterType), this.m_UISearchHandler.SerchUIUseAddress, this.m_nChooseAttrID, out newCount);
                    totalCounter += newCount;
                }
            }
            // For example, two choosers reporting 0 and 0 give a total of 0, so the current
            // attribute drops to 0 and a search sends no attribute; the last attribute is kept.
            if (totalCounter <= 0) {
                m_nChooseAttrID = 0;
            }
        }
    }

    private void OnClickCloseBtn() {
        this.gameObject.SetActive(false);
    }

    private void OnClickSearchName() {
        if (m_UISearchHandler != null) {
            // An empty or null name is ignored and the panel stays open.
            if (!string.IsNullOrEmpty(m_InputText.text)) {
                m_UISearchHandler.OnSearchName(m_InputText.text);
                this.OnClickCloseBtn();
            }
        }
    }

    private void OnClickSearchNameOld() {
        if (m_UISearchHandler != null) {
            if (!string.IsNullOrEmpty(m_InputOld.text)) {
                m_UISearchHandler.OnSearchName(m_InputOld.text);
                this.OnClickCloseBtn();
            }
        }
    }

    private void OnClickSearchAttribute() {
        if (m_UISearchHandler != null) {
            m_UISearchHandler.OnSearchAttribute(this.m_nChooseFilter, this.m_nChooseAttrID);
            // Records what was sent, so reopening the panel restores this filter and attribute.
            this.m_nLastChooseFilter = this.m_nChooseFilter;
            this.m_nLastChooseAttrID = this.m_nChooseAttrID;
            this.OnClickCloseBtn();
        }
    }

    void Start() {
        GlobalFunc.SetFont(this.gameObject);
    }

    /// <summary>
    /// Order: show the matching filter items, reposition the grid, initialise the attribute
    /// choosers, pick a filter (which refreshes the choosers through UpdateChoose), then reapply
    /// the last attribute.
    /// </summary>
    private void InitSearch(IUISearchHandler handler) {
        List<EItemSearchFilter> filterList = handler.GetFilterList();
        SearchFilterItem item = null;
        this.m_ListShowItem.Clear();
        for (int i=0; i<m_SearchArray.Length; ++i) {
            item = m_SearchArray[i];
            if (item != null) {
                // Items keep the order of m_SearchArray, not the handler's list, so
                // m_ListShowItem[0] is the first listed array entry; null entries are skipped and
                // left untouched.
                if (filterList.Contains(item.FilterType)) {
                    item.Init(this);
                    item.gameObject.SetActive(true);
                    this.m_ListShowItem.Add(m_SearchArray[i]);
                } else {
                    item.gameObject.SetActive(false);
                }
            }
        }
        this.m_Grid.repositionNow = true;
        this.InitAttrChoose();
        this.InitFilterChoose();
        this.UpdateAttrChoose();
    }

    private void UpdateAttrChoose() {
        // Skipped when no attribute has been confirmed (0).
        if (this.m_nLastChooseAttrID != 0) {
            for (int i = 0; i < this.m_ListAttrChooseCtrl.Count; ++i) {
                ItemSearch_AttrChooseCtrl ctrl = this.m_ListAttrChooseCtrl[i];
                if (ctrl != null) {
                    ctrl.UpdateAttrChooseInfo(this.m_nLastChooseAttrID);
                }
            }
        }
    }

    private void InitAttrChoose() {
        for (int i=0; i<this.m_ListAttrChooseCtrl.Count; ++i) {
            ItemSearch_AttrChooseCtrl ctrl = this.m_ListAttrChooseCtrl[i];
            if (ctrl != null) {
                ctrl.InitAttrChooseInfo();
            }
        }
    }

    private void InitFilterChoose() {
        // ALL means no filter is remembered, so the first visible item is chosen; if none is
        // visible, nothing is chosen and the current filter stays unchanged.
        if (this.m_nLastChooseFilter == EItemSearchFilter.ALL) {
            if (this.m_ListShowItem != null && this.m_ListShowItem.Count > 0) {
                this.UpdateChoose(this.m_ListShowItem[0]);
            }
        } else {
            // If the remembered filter is no longer offered, no item matches and the current
            // filter and label are left as they were.
            for (int i=0; i<this.m_ListShowItem.Count; ++i) {
                if (this.m_ListShowItem[i].FilterType == this.m_nLastChooseFilter) {
                    this.UpdateChoose(this.m_ListShowItem[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Maps a search filter to a goods type. Any value not listed, including ALL, falls to the
    /// default, which returns HOT and logs a message.
    /// </summary>
    public GoodsType GetGoodsTypeBySearchType(EItemSearchFilter filter) {
        GoodsType type = GoodsType.OTHER;
        switch (filter) {
            case EItemSearchFilter.HAIR:
                type = GoodsType.HAIRSTYLE;
                break;
            case EItemSearchFilter.JACKET:
                type = GoodsType.JACKET;
                break;
            case EItemSearchFilter.PANT:
                type = GoodsType.TROUSERS;
                break;
            case EItemSearchFilter.SHOES:
                type = GoodsType.SHOES;
                break;
            case EItemSearchFilter.PROPS:
                type = GoodsType.PROPS;
                break;
            case EItemSearchFilter.BADGE:
                type = GoodsType.BADGE;
                break;
            case EItemSearchFilter.HANDWING:
                type = GoodsType.HANDWING;
                break;
            case EItemSearchFilter.WEDDINGRING:
                type = GoodsType.WEDDINGRING;
                break;
            case EItemSearchFilter.OTHER:
                type = GoodsType.OTHER;
                break;
            case EItemSearchFilter.TATTOO:
                type = GoodsType.TATTOO;
                break;
            default:
                type = GoodsType.HOT;
                Debug.Log("On Choose Item Filter Error!");
                break;
        }
        return type;
    }
}
