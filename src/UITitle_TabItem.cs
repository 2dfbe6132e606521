using UnityEngine;
using PrideLor.Client.Data.Title;

/// <summary>
/// Drives one tab button in the title window's overlapped grid. It shows the tab's description and,
/// when checked, asks the controller to list that tab's titles.
/// </summary>
public class UITitle_TabItem : OverlappedItemBase
{
    #region 变量

    /// <summary>
    /// 标签按钮
    /// </summary>
    [SerializeField]
    UILabel m_labelBtnContext = null;
    /// <summary>
    /// 按钮选中状态
    /// </summary>
    [SerializeField]
    UICheckboxExtern m_checkBoxExtern = null;

    /// <summary>
    /// 控制器
    /// </summary>
    UITitleCtrl m_Control = null;
    CTabInfo m_TabInfo = null;
    #endregion
    #region overlayItemBase
    public override void InitItem(object data)
    {
        m_TabInfo = (CTabInfo)data;
        RefreshItem();
    }
    public override void RefreshItem()
    {
        if (m_TabInfo != null)
        {
            m_labelBtnContext.text = m_TabInfo.TabDescription;
            // Only checks a tab, never unchecks; the radio group rooted at the grid clears the
            // other tabs.
            if (m_Control != null && m_Control.CurrentTabID == m_TabInfo.ID)
            {
                m_checkBoxExtern.CheckedInstantly = true;
            }
        }

    }
    public override void DestroyItem()
    {
        m_TabInfo = null;
    }
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_Control = (UITitleCtrl)ctrl;
        if (m_checkBoxExtern != null && grid != null)
        {
            // Check events go to this object, and all checkboxes under the grid act as one radio
            // group.
            m_checkBoxExtern.eventReceiver = gameObject;
            m_checkBoxExtern.radioButtonRoot = grid.transform;


        }
        else
        {
            Debug.LogError("grid should not be null, please chect!");
        }
    }

    #endregion

    #region 响应函数

    private void OnClickItemBtn(bool isCheck)
    {
        // Reacts only to becoming checked, so switching tabs rebuilds the list once rather than
        // also on the uncheck.
        if (isCheck && m_Control != null && m_TabInfo != null)
        {
            //同步页签ID
            m_Control.ShowTitleListByTabID(m_TabInfo.ID);
        }
    }
    #endregion
}
