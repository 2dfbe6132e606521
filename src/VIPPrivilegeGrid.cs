/*
 * Lays out VIP privilege rows in a draggable grid, one pooled VIPPrivlilegeLabel per dictionary
 * entry, and pushes each row down by the extra lines of the rows before it so multi-line
 * descriptions do not overlap.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.VIP;

public class VIPPrivilegeGrid : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Prefab;
    [SerializeField]
    private UISimpleGrid m_DragGrid;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;
    [SerializeField]
    private int m_HorizontalOffset;

    private DragpanelItemCache<VIPPrivlilegeLabel> m_LabelCache;
    private Vector3 m_NextOffset = Vector3.zero;
    private int m_OffsetNum = 0;

    public void InitData(Dictionary<string, string> datas)
    {
        if (m_LabelCache == null)
        {
            m_LabelCache = new DragpanelItemCache<VIPPrivlilegeLabel>(m_Prefab,
                                                    m_DragGrid, m_DraggablePanel);
        }
        m_LabelCache.ResetCache();
        m_NextOffset = Vector3.zero;
        m_OffsetNum = 0;
        int tmpOffset = 0;
        int itemCount = 1;
        if (datas != null)
        {
            foreach (KeyValuePair<string, string> item in datas)
            {
                VIPPrivlilegeLabel tmpLabel = m_LabelCache.OccupyItem();
                if (tmpLabel != null)
                {
                    tmpOffset = tmpLabel.InitData(item.Key, item.Value, m_NextOffset);
                    // Each label returns its description line count, and only lines beyond the
                    // first accumulate. Example: if the first row wraps to 3 lines, m_OffsetNum
                    // becomes 2 and the second row moves two cell heights below its grid slot; a
                    // one-line row adds 0.
                    m_OffsetNum += tmpOffset - 1;
                    m_NextOffset = m_OffsetNum * Vector3.down * m_DragGrid.CellHeight;
                }
                itemCount++;
            }
        }
    }
}
