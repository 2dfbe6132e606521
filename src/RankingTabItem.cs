/*
 * A tab cell in the draggable list of ranking types. OnCellCreate wires the drag panel, detail
 * control and radio-button root. OnCellShow caches the type's id, title, column names and flags.
 * When the checkbox becomes checked, those cached values are packed into a RankingParam for the
 * detail control.
 */
using PrideLor.Client.Network.Ranking;
using System.Collections.Generic;
using UnityEngine;

public class RankingTabItem : DragpanelItem
{
    [SerializeField]
    UILabel m_RankName;

    [SerializeField]
    UICheckboxExtern m_CheckBox;

    [SerializeField]
    UIDragPanelContents m_DragPanelContents;

    private UIRankingDetailControl m_DetailCtrl;
    private byte m_nTypeId; // 榜单对应的TAB type
    private bool m_bRankingReady = false;
    private bool m_ActiveOpen;
    List<string> m_ColTitleNames;

    public void OnCellCreate(UIDraggablePanel dragPanel, UIRankingDetailControl detailCtrl, Transform root)
    {
        m_DragPanelContents.draggablePanel = dragPanel;
        m_DetailCtrl = detailCtrl;
        m_CheckBox.radioButtonRoot = root;
    }

    /// <summary>
    /// A null info logs an error and keeps the values cached for the previous type.
    /// </summary>
    public void OnCellShow(int i, CRankingTypeInfo info)
    {
        if (info != null)
        {
            m_bRankingReady = info.IsRankingReady;
            m_nTypeId = info.TypeId;
            m_ActiveOpen = info.ActiveOpen;
            m_RankName.text = info.TitleSprite;
            m_ColTitleNames = info.DetailColNames;
        }
        else
        {
            Debug.LogError("Function InitItem's parameter is null");
        }
    }
    /// <summary>
    /// Acts only on checking. The drag panel's spring is disabled before the detail control is
    /// initialised with the cached values.
    /// </summary>
    void OnActivate(bool isChecked)
    {
        if (isChecked)
        {
            if (m_DragPanelContents.draggablePanel != null)
            {
                m_DragPanelContents.draggablePanel.DisableSpring();
            }

            if (m_DetailCtrl != null)
            {
                RankingParam param = new RankingParam();
                param.m_nTypeId = m_nTypeId;
                param.m_ColTitleNames = m_ColTitleNames;
                param.m_activeOpen = m_ActiveOpen;
                param.m_RankingReady = m_bRankingReady;
                m_DetailCtrl.InitRankingDetail(param);
            }
        }
    }

    /// <summary>
    /// When the box is already checked, the value goes straight to OnActivate, so true reloads the
    /// details; otherwise CheckedInstantly is set on the box.
    /// </summary>
    public void SetChecked(bool isChecked)
    {
        if (m_CheckBox.isChecked)
        {
            OnActivate(isChecked);
        }
        else
        {
            m_CheckBox.CheckedInstantly = isChecked;
        }
    }

    /// <summary>
    /// Gives the DragpanelItem base the drag contents whose panel OnCellCreate assigned.
    /// </summary>
    public override UIDragPanelContents DragPanelContents
    {
        get { return m_DragPanelContents; }
    }
}
