/*
 * Abstract base for the cloth decompose and compose grids. It maps search, category, and sort
 * input onto the subclass's ItemFilter. After each change it rebuilds through OnDataChanged when
 * the filter reports DataChanged, and otherwise only refreshes cell state. It also shows and hides
 * its own GameObject and forwards preview requests to the main controller. Drag notifications go
 * to a PlayMaker FSM event.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Prefab;

public abstract class UIClothDecomposeGridBase : NetMonoBehaviour, IItemFilter, IUISearchHandler {
    [SerializeField]
    protected UIClothDecomposeCtrl m_MainCtrl;
    [SerializeField]
    protected OverlappedGrid m_Grid;
    [SerializeField]
    protected PlayMakerFSM m_PageFSM;
    [SerializeField]
    protected string m_OnDragItemEvent;
    /// <summary>
    /// This is set by the controller in Awake. While it is null, OnSearchAttribute skips category
    /// mapping and only applies the attribute.
    /// </summary>
    private MallUICategoryInfoFactory m_MallUICategoryInfoFactory;

    #region func inteface
    public bool DataChanged {
        get {
            // False when there is no filter, so a missing filter never triggers a rebuild.
            return ItemFilter != null ? ItemFilter.DataChanged : false;
        }
    }

    /// <summary>
    /// Choosing a category clears the name filter first, so a typed search is dropped. Every setter
    /// here does nothing when ItemFilter is null.
    /// </summary>
    public GoodsType[] CurGoodsType {
        set {
            if (ItemFilter != null) {
                ItemFilter.CurFilter = null;
                ItemFilter.CurGoodsType = value;
                if (DataChanged) {
                    OnDataChanged();
                } else {
                    this.RefreshState();
                }
            }
        }
    }

    public SortType CurSortType {
        set {
            if (ItemFilter != null) {
                ItemFilter.CurSortType = value;
                if (DataChanged) {
                    OnDataChanged();
                } else {
                    this.RefreshState();
                }
            }
        }
    }

    public string CurFilter {
        set {
            if (ItemFilter != null) {
                ItemFilter.CurFilter = value;
                if (DataChanged) {
                    OnDataChanged();
                } else {
                    this.RefreshState();
                }
            }
        }
    }

    public byte Attr {
        set {
            if (ItemFilter != null) {
                ItemFilter.Attr = value;
                if (DataChanged) {
                    OnDataChanged();
                } else {
                    this.RefreshState();
                }
            }
        }
    }

    public MallUICategoryInfoFactory MallCategoryInfoFactory {
        set {
            this.m_MallUICategoryInfoFactory = value;
        }
    }

    public virtual void CloseGrid() {
        UIUtils.SetActive(this.gameObject, false);
    }

    public void OnDragItem() {
        // The event fires only when both the FSM and a non-empty event name are set.
        if (m_PageFSM != null && !string.IsNullOrEmpty(m_OnDragItemEvent)) {
            m_PageFSM.SendEvent(m_OnDragItemEvent);
        }
    }

    public virtual void ShowGrid() {
        UIUtils.SetActive(this.gameObject, true);
    }

    public void OnSearchName(string itemName) {
        CurFilter = itemName;
    }

    /// <summary>
    /// Unlike CurGoodsType, this keeps the name filter. For example, TATTOO maps to
    /// MallUICategory.Tattoo and that category's goods types, and an unmapped filter maps to All.
    /// The attribute is applied even if no category info is found.
    /// </summary>
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr) {
        if (ItemFilter != null) {
            if (m_MallUICategoryInfoFactory != null) {
                IMallUICategoryInfo iInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(GetGoodsType(filter));
                if (iInfo != null) {
                    ItemFilter.CurGoodsType = iInfo.GoodsTypes;
                }
            }
            ItemFilter.Attr = nAttr;
            if (ItemFilter.DataChanged) {
                OnDataChanged();
            } else {
                this.RefreshState();
            }
        }
    }

    /// <summary>
    /// These are the search categories offered, returned by GetFilterList as this same list
    /// instance.
    /// </summary>
    private List<EItemSearchFilter> m_FilterList = new List<EItemSearchFilter>() {
        EItemSearchFilter.HAIR,
        EItemSearchFilter.JACKET,
        EItemSearchFilter.PANT,
        EItemSearchFilter.SHOES,
        EItemSearchFilter.OTHER,
        EItemSearchFilter.HANDWING,
        EItemSearchFilter.TATTOO
    };

    public List<EItemSearchFilter> GetFilterList() {
        return m_FilterList;
    }

    public bool IsHasAttribute(GoodsType goodsType, byte nattr) {
        return ItemFilter != null ? ItemFilter.IsHasAttribute(goodsType, nattr) : false;
    }

    /// <summary>
    /// Lets grid cells drive the dress preview. The controller ignores a request for the item
    /// already shown.
    /// </summary>
    public void RequestPreviewEquip(CItemInfo info) {
        if (m_MainCtrl != null) {
            m_MainCtrl.TryProcDressSync(info);
        }
    }

    /// <summary>
    /// Any filter not listed falls through to MallUICategory.All.
    /// </summary>
    private static MallUICategory GetGoodsType(EItemSearchFilter filter) {
        MallUICategory type = MallUICategory.All;
        switch (filter) {
            case EItemSearchFilter.HAIR:
                type = MallUICategory.Hair;
                break;
            case EItemSearchFilter.JACKET:
                type = MallUICategory.Coat;
                break;
            case EItemSearchFilter.PANT:
                type = MallUICategory.Pant;
                break;
            case EItemSearchFilter.SHOES:
                type = MallUICategory.Shoes;
                break;
            case EItemSearchFilter.HANDWING:
                type = MallUICategory.Wing;
                break;
            case EItemSearchFilter.OTHER:
                type = MallUICategory.Other;
                break;
            case EItemSearchFilter.TATTOO:
                type = MallUICategory.Tattoo;
                break;
            default:
                break;
        }
        return type;
    }

    #endregion
    #region abstract func
    public abstract void RefreshGrid();
    public abstract void RefreshState();
    public abstract ESerchUIUseAddress SerchUIUseAddress { get; }
    protected abstract void OnDataChanged();
    protected abstract IItemFilter ItemFilter { get; }
    #endregion
}
