/*
 * Fills a drag panel with one pooled tab item per ranking-type entry, then shows or hides
 * previous/next indicator objects from the panel's scroll position. InitData creates the item
 * cache on its first call, resets it, occupies one item per entry, shifts and re-bounds the panel,
 * and hands the count to OnCreated, which wires each item and checks only the first. Start picks
 * the vertical or horizontal scroll bar of the panel. Until it has one, RefreshBtn does nothing;
 * after that, Update calls it every frame.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankingTabItemList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UISimpleGrid m_DragGrid;
    [SerializeField]
    private UIRankingDetailControl m_RankingCtrl;
    [SerializeField]
    private UnityEngine.GameObject m_Prefab;
    [SerializeField]
    private UnityEngine.Vector3 m_ShiftOffset = UnityEngine.Vector3.zero;
    [SerializeField]
    private UnityEngine.GameObject m_PrevGo;
    [SerializeField]
    private UnityEngine.GameObject m_NextGo;
    [SerializeField]
    private bool isVertical = true;
    /// <summary>
    /// Previous shows above this value and next shows below m_ScrollMaxValue, so at 0.5 both show
    /// and at 0 only next does.
    /// </summary>
    [SerializeField]
    private float m_ScrollMinValue = 0.02f;
    [SerializeField]
    private float m_ScrollMaxValue = 0.98f;

    private UIScrollBar m_ScrollBar;
    private DragpanelItemCache<RankingTabItem> m_TabCache;

    public void InitData(List<CRankingTypeInfo> datas)
    {
        if (m_TabCache == null)
        {
            m_TabCache = new DragpanelItemCache<RankingTabItem>(m_Prefab, m_DragGrid);
        }

        // Reset runs even when datas is null, so a null list leaves the grid emptied without
        // moving the panel.
        this.m_TabCache.ResetCache();

        if (datas != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                RankingTabItem item = this.m_TabCache.OccupyItem();
                if (item != null)
                {
                    item.OnCellShow(i, datas[i]);
                }
            }

            // The panel is moved by m_ShiftOffset with the spring off, then pulled back inside its
            // bounds at once.
            this.m_DragPanel.DisableSpring();
            this.m_DragPanel.MoveRelative(m_ShiftOffset, true);
            this.m_DragPanel.RestrictWithinBounds(true);

            OnCreated(datas.Count);
        }
    }


    void OnCreated(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            // Reads ItemList at the same positions 0..count-1 that InitData just filled, so it
            // expects the occupied items in that order.
            RankingTabItem m_Btn = this.m_TabCache.ItemList[i];
            if (m_Btn != null)
            {
                m_Btn.OnCellCreate(this.m_DragPanel, m_RankingCtrl,this.transform );
                m_Btn.SetChecked(i == 0);
            }
            RefreshBtn();
        }

        if (m_ScrollBar != null)
        {
            // Puts the scroll back to the start, where with the default thresholds only the next
            // indicator stays visible.
            m_ScrollBar.scrollValue = 0;
        }
    }

    private void Start()
    {
        if (m_DragPanel != null )
        {
            if (isVertical)
            {
                m_ScrollBar = m_DragPanel.verticalScrollBar;
            }
            else
            {
                m_ScrollBar = m_DragPanel.horizontalScrollBar;
            }

            RefreshBtn();
        }
        else
        {
            UnityEngine.Debug.LogError("DragableButtonShow.Strat m_DraggablePanel can not be null");
        }
    }

    private void Update()
    {
        RefreshBtn();
    }


    private void RefreshBtn()
    {
        if (m_ScrollBar != null)
        {
            m_PrevGo.SetActive(m_ScrollBar.scrollValue > m_ScrollMinValue);
            m_NextGo.SetActive(m_ScrollBar.scrollValue < m_ScrollMaxValue);
        }
    }
}
