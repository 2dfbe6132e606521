/*
 * Fills the record page list with one button per record page type, each wired to m_Control, and
 * reuses cached rows.
 */
using PrideLor.Client.Logic.Prefab;
using UnityEngine;

public class MyDanceGroupUI_RecordPageItemList : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Record m_Control;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    [SerializeField]
    private UISimpleGrid m_DragGrid;

    [SerializeField]
    private GameObject m_Prefab;

    private DragpanelItemCache<MyDanceGroupUI_RecordPageItem> m_ItemCache;

    public void InitList()
    {
        // The cache is built once and reset on every call, so repeated calls reuse rows instead of
        // adding more.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MyDanceGroupUI_RecordPageItem>(m_Prefab, m_DragGrid, m_DragPanel);
        }
        m_ItemCache.ResetCache();

        // Covers every type from RecordPageType_Tod up to but not including Max.
        // New page types must sit inside that range to appear.
        for (RecordPageType type = RecordPageType.RecordPageType_Tod; type < RecordPageType.Max; type++)
        {
            MyDanceGroupUI_RecordPageItem pageItem = m_ItemCache.OccupyItem();

            if (pageItem != null)
            {
                pageItem.SetName(type);
                pageItem.SetButtonMessage(m_Control);
            }
        }

        // Scrolls back to the start after the list is refilled.
        m_DragPanel.ResetPosition();
    }
}
