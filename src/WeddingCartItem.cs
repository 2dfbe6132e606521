/*
 * A scrolling-list cell that shows one exchange entry: the item to receive, the item it costs, one
 * button per unlocked price tier, and either a checkbox or an exchanged sign. OnCellCreate takes
 * the list controller and drag panel from its attach data. OnCellShow stores each data object and
 * rebuilds the buttons, restoring any selection the controller saved for that entry. Choosing a
 * tier, from a button or the checkbox, goes through SelectPrice, which raises m_OnSelectedEvent so
 * the buttons refresh their masks, then shows the cost and reports the choice to the controller.
 */
using System;
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using System.Collections.Generic;

public class WeddingCartItem : MonoBehaviour {
    [SerializeField]
    UICheckboxExtern                m_CheckBox;
    [SerializeField]
    GameObject                      m_ExchangedSign;
    [SerializeField]
    UILabel                         m_LblCostNum;       // 称号花费的数量
    [SerializeField]
    UIDragPanelContents             m_DragPanelContent;
    [SerializeField]
    WeddingCartPriceBtn[]           m_PriceBtnArr;
    [SerializeField]
    SimpleItemIcon                  m_ExchangeItemIcon;
    [SerializeField]
    SimpleItemIcon                  m_CostItemIcon;

    public event Callback<int>      m_OnSelectedEvent;

    UIWeddingCart                   m_WeddingCartCtrl;
    WeddingCartInfo                 m_WeddingCartInfo;   // 数据对象

    /// <summary>
    /// Counts tiers that InitData skips because their button slot is null or their cost is zero; it
    /// is reset at the start of each InitData.
    /// </summary>
    int     m_nOffset = 0;  // 偏移量

    /// <summary>
    /// True when there is no data, the entry is already exchanged, or the checkbox is unticked;
    /// price buttons treat true as a reason to ignore clicks and hide their mask.
    /// </summary>
    public bool IsCanAddToAll {
        get { return m_WeddingCartInfo == null || m_WeddingCartInfo.m_HasExchanged || !m_CheckBox.isChecked; }
    }

    void OnCellAdd() { }

    void OnCellCreate(List<object> attachData) {
        // Slot 0 must hold the controller and slot 1 the draggable panel; a wrong type becomes
        // null through as.
        m_WeddingCartCtrl = attachData[0] as UIWeddingCart;
        UIDraggablePanel dragPanel = attachData [ 1 ] as UIDraggablePanel;
        m_DragPanelContent.draggablePanel = dragPanel;
    }

    void OnCellShow(object refreshData) {
        m_WeddingCartInfo = refreshData as WeddingCartInfo;
        InitData();
    }

    void OnCellHide() {
        if (m_ExchangeItemIcon != null)
            m_ExchangeItemIcon.ReleaseIcon();
        if (m_CostItemIcon != null)
            m_CostItemIcon.ReleaseIcon();
    }

    /// <summary>
    /// The event fires before the range check, so buttons compare against the raw index; -1 matches
    /// no button and clears every mask.
    /// </summary>
    public void SelectPrice(int dataIndex) {
        if (m_OnSelectedEvent != null) {
            m_OnSelectedEvent(dataIndex);
        }
        // Any index outside m_nCost, such as -1 from an unticked box, reports a zero cost, a null
        // tier name and index -1 to the controller.
        if (dataIndex < 0 || m_WeddingCartInfo.m_nCost.Count <= dataIndex) {
            UpdateCostNum(0);
            m_WeddingCartCtrl.UpdateSelect(m_WeddingCartInfo.index, 0, null, -1);
        }
        else {
            UpdateCostNum(m_WeddingCartInfo.m_nCost[ dataIndex ]);
            m_WeddingCartCtrl.UpdateSelect(m_WeddingCartInfo.index, m_WeddingCartInfo.m_nCost[ dataIndex ], m_WeddingCartInfo.m_listMature[ dataIndex ], dataIndex);
        }
    }

    /// <summary>
    /// Needs m_WeddingCartCtrl from OnCellCreate and non-null data from OnCellShow.
    /// </summary>
    void InitData() {
        m_nOffset = 0;
        if (m_ExchangeItemIcon != null) {
            m_ExchangeItemIcon.LoadIcon(m_WeddingCartInfo.m_nExchangItemId);
        }

        if (m_CostItemIcon != null) {
            m_CostItemIcon.LoadIcon(m_WeddingCartInfo.m_nCostItemId);
        }

        int currSelected = -1;
        // A saved selection for this entry restores the cost label and the selected tier index;
        // without one the label is left as it was and currSelected stays -1, so no button is
        // masked.
        SelectCartInfo cartInfo = m_WeddingCartCtrl.GetSelectIndex(m_WeddingCartInfo.index);
        if (cartInfo != null) {
            UpdateCostNum(cartInfo.m_nCostNum);
            currSelected = cartInfo.m_nSelectMatureIndex;
        }

        int nIndex = 0;
        if (m_PriceBtnArr != null) {
            int nListLen = m_PriceBtnArr.Length;
            WeddingCartPriceBtn btn = null;
            // i walks data tiers while nIndex walks button slots, so slots fill in order but each
            // button keeps its data index as its id; with costs [0, 50, 80] and three buttons,
            // tier 0 is skipped, button 0 gets id 1, button 1 gets id 2, and button 2 is hidden.
            for (int i = 0; i < m_WeddingCartInfo.m_nCost.Count; ++i) {
                if (nIndex >= nListLen) {
                    break;
                }

                btn = m_PriceBtnArr[ nIndex ];

                if (btn == null) {
                    ++m_nOffset;
                }
                else if (m_WeddingCartInfo.m_nCost[ i ] == 0) { // 锁定的判断
                    ++m_nOffset;
                }
                else {
                    btn.UpdateBtnName(m_WeddingCartInfo.m_listMature[ i ]);
                    btn.OnShow(currSelected, i);
                    ++nIndex;

                    // 如果后面的阶段都是空的跳过后面的空阶段
                    if (m_WeddingCartInfo.NextIsAllEmpty(i + 1))
                        break;
                }
            }

            // 没有的隐藏
            for (int i = nIndex; i < m_PriceBtnArr.Length; ++i) {
                m_PriceBtnArr[ i ].OnHide();
            }
        }

        // The checkbox is shown only for unexchanged entries and the exchanged sign only for
        // exchanged ones.
        UIUtils.SetActive(m_CheckBox, !m_WeddingCartInfo.m_HasExchanged);
        UIUtils.SetActive(m_ExchangedSign, m_WeddingCartInfo.m_HasExchanged);

        if (!m_WeddingCartInfo.m_HasExchanged) {
            // Ticks the box exactly when a tier index was saved for this entry.
            m_CheckBox.CheckedWithoutSendMsg = currSelected != -1;
        }
    }

    /// <param name="isCheck"> 是否是点击了checkbox的状态 </param>
    void OnClickCheck(bool isCheck) {
        // Ticking an unexchanged entry picks its default tier; unticking sends -1, which clears
        // the selection.
        int defaultIndex = m_WeddingCartInfo.GetDefaultCostIndex;
        if (isCheck && !m_WeddingCartInfo.m_HasExchanged) {
            SelectPrice(defaultIndex);
        }
        else {
            SelectPrice(-1);            
        }
    }

    /// <summary>
    /// Shows the exchange item's intro text, except that in a New package an item without the new
    /// flag gets a yes/no prompt instead, whose yes starts the package download.
    /// </summary>
    void OnClickEvent() {
        if (m_WeddingCartInfo != null) {
            CItemInfo itemInfo = ItemDataMgr.GetByID(m_WeddingCartInfo.m_nExchangItemId);
            if (itemInfo != null) {
                if (CommonValue.s_PackageType == Package_Type.New && !itemInfo.m_bIsNew) {   // 新资源不显示
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize), OnDownPackageCallBk, null);
                }
                else {
                    TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro, null);
                }
            }
        }
    }

    void OnDownPackageCallBk() {
        PAutoUpdateLogic.DownloadPackage();
    }

    void UpdateCostNum(int num) {
        UIUtils.LabelShow(m_LblCostNum, "WeddingDress_ExchangeConsumeCinfig", num);
    }

    /// <summary>
    /// Gives each non-null button its back-reference, which its event subscription and click
    /// handling depend on.
    /// </summary>
    void Awake() {
        if (m_PriceBtnArr != null) {
            for (int i = 0; i < m_PriceBtnArr.Length; ++i) {
                if(m_PriceBtnArr[ i ]!=null)
                    m_PriceBtnArr[ i ].OnAwake(this);
            }
        }
    }

    /// <summary>
    /// Icons are released when the cell is disabled as well as when it is hidden.
    /// </summary>
    void OnDisable() {
        OnCellHide();
    }
}
