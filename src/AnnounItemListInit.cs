/*
 * Builds the announcement tab's list from pooled entries and picks the entry to show. Each entry
 * gets its one-time radio setup, then its data; the entry whose m_nIndex matches the requested
 * index is checked and its button message is fired by hand as if clicked. An index of 0 shows the
 * first entry and resets the scroll; any other index scrolls the selected entry to the dock's
 * height. The panel is always pulled back inside its bounds at the end.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

public class AnnounItemListInit : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private GameObject m_Preb;
    [SerializeField]
    private UISimpleGrid m_AnnounceGrid;
    [SerializeField]
    private GameObject m_Target;//接收子控件方法的控件
    [SerializeField]
    private Transform m_Dock;

    /// <summary>
    /// Created on the first call and reused, so each rebuild recycles entries instead of creating
    /// new ones.
    /// </summary>
    private DragpanelItemCache<AnnounItem> m_ItemCache;

    /// <summary>
    /// 初始化公告页签item列表
    /// </summary>
    public void InitAnnounceItemList(List<CAnnounceInfo> pList, byte index)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<AnnounItem>(m_Preb, m_AnnounceGrid);
        }

        // All entries go back to the pool before the new list is laid out.
        m_ItemCache.ResetCache();
        Vector3 pItemClickedRelativePos = Vector3.zero;
        for (int i = 0; i < pList.Count; i++)
        {
            AnnounItem obj = m_ItemCache.OccupyItem();
            if (obj != null)
            {
                // A recycled entry keeps its radio group and receiver, so this setup runs only
                // once per pooled entry.
                if (!obj.HasInit())
                {
                    obj.m_ControlReciv = this.gameObject;
                    obj.AnnounceRadio.startsChecked = false;
                    obj.AnnounceRadio.radioButtonRoot = this.transform;
                    obj.m_ControlReciv = m_Target;
                }

                obj.SetItemInfo(pList[i]);

                // The radio is checked at once and the button's own message is sent, giving the
                // same result as a click on the matching entry.
                if (pList[i].m_nIndex == index)
                {
                    obj.AnnounceRadio.CheckedInstantly = true;
                    UIButtonMessage pBtn = obj.AnnounceButton;
                    // Stores the world position of the matching entry, used by the scroll below.
                    pBtn.target.SendMessage(pBtn.functionName, pBtn.gameObject, SendMessageOptions.DontRequireReceiver);

                    pItemClickedRelativePos = obj.transform.position; //记录第一个需要显示位置节点相对窗口坐标
                }
            }
        }

        // Index 0 means the list opens at the top with its first entry shown.
        if (index == 0)
        {
            ShowFirstAnnounce();
            m_ParentPanel.ResetPosition();
        }
        else
        {
            // Both points go into the panel's local space, and the difference in y is how far to
            // scroll. With the dock at -50 and the entry at -300, the panel moves up by 250 so the
            // entry lines up with the dock. With no match the recorded point stays at zero.
            Vector3 pItemHeightOffset = m_ParentPanel.cachedTransform.InverseTransformPoint(pItemClickedRelativePos); ;
            Vector3 pBaseHeightOffset = m_ParentPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
            Vector3 pDragOffset = new Vector3(0, pBaseHeightOffset.y - pItemHeightOffset.y, 0);
            m_ParentPanel.DisableSpring();
            m_ParentPanel.MoveRelative(pDragOffset, true);
        }

        // Pulls the panel back inside its limits when the scroll goes past the end of the list.
        m_ParentPanel.RestrictWithinBounds(true);
    }

    public void ShowFirstAnnounce()
    {
        // Does nothing on an empty list, so it is safe after a rebuild with no announcements.
        if (m_ItemCache.ItemList.Count > 0 && m_ItemCache.ItemList[0] != null)
        {
            m_ItemCache.ItemList[0].AnnounceRadio.CheckedInstantly = true;
            UIButtonMessage pBtn = m_ItemCache.ItemList[0].AnnounceButton;
            pBtn.target.SendMessage(pBtn.functionName, pBtn.gameObject, SendMessageOptions.DontRequireReceiver); //"ShowAnnounce"
        }
    }
}
