/*
 * A single price-tier button inside a WeddingCartItem. It keeps the data index of the tier it
 * shows and listens to the cell's selection event while enabled. It shows its mask when that index
 * is selected and the cell is ticked and unexchanged, and forwards clicks to SelectPrice under the
 * same condition.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;

public class WeddingCartPriceBtn : MonoBehaviour {
    [SerializeField]
    int             m_nIndex;
    [SerializeField]
    UILabel         m_LblBtnName;   // 按钮名字
    [SerializeField]
    UILabel         m_LblBtnName2;   // 按钮名字
    [SerializeField]
    GameObject      m_SelectMask;   // 同禁用

    /// <summary>
    /// Data index assigned by the cell's InitData; it can differ from the slot position because
    /// locked tiers are skipped.
    /// </summary>
    int             m_nDataID;      // 数据中使用的id
    WeddingCartItem m_WeddingCartItem;

    /// <summary>
    /// Subscribes only if OnAwake has already supplied the cell.
    /// </summary>
    void OnEnable() {
        if (m_WeddingCartItem != null) {
            m_WeddingCartItem.m_OnSelectedEvent += OnDelegateSelect;
        }
    }

    void OnDisable() {
        if (m_WeddingCartItem != null) {
            m_WeddingCartItem.m_OnSelectedEvent -= OnDelegateSelect;
        }
    }

    public void OnAwake(WeddingCartItem weddingCartItem) {
        m_WeddingCartItem = weddingCartItem;
    }

    /// <summary>
    /// Refreshes the mask at once against the cell's current selection.
    /// </summary>
    public void OnShow(int selectedDataIndex, int nDataID) {
        m_nDataID = nDataID;
        gameObject.SetActive(true);
        OnDelegateSelect(selectedDataIndex);
    }

    public void OnHide() {
        gameObject.SetActive(false);
    }

    public void UpdateBtnName(string btnName) {
        UIUtils.LabelShow(m_LblBtnName, btnName);
        UIUtils.LabelShow(m_LblBtnName2, btnName);
    }

    void OnDelegateSelect(int selectedDataIndex) {
        UIUtils.SetActive(m_SelectMask, selectedDataIndex == m_nDataID && m_WeddingCartItem != null&&!m_WeddingCartItem.IsCanAddToAll);
    }

    void OnClick() {
        if (m_WeddingCartItem != null && !m_WeddingCartItem.IsCanAddToAll) {
            m_WeddingCartItem.SelectPrice(m_nDataID);
        }
    }
}
