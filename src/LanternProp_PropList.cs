/*
 * Fills the lantern help-prop list with one recycled row per nonzero item ID in
 * LanternData.m_StageHelpPropList, in list order. Each row is passed the shared control, and the
 * scroll panel is reset afterwards.
 */
using UnityEngine;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;

public class LanternProp_PropList : MonoBehaviour
{
    [SerializeField] private LanternPropUI_Control m_Control;
    [SerializeField] private UIDraggablePanel m_ParentPanel;
    [SerializeField] private GameObject m_Prefab;
    [SerializeField] private UISimpleGrid m_PropGrid;

    private DragpanelItemCache<LanternProp_PropItem> m_ItemCache;

    public void InitPropList()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternProp_PropItem>(m_Prefab, m_PropGrid);
        }
        m_ItemCache.ResetCache();

        for (int i = 0; i < LanternData.m_StageHelpPropList.Count; i++)
        {
            // An ID of 0 gets no row. For example, the list [101, 0, 205] yields two rows.
            if(LanternData.m_StageHelpPropList[i] != 0)
            {
                LanternProp_PropItem item = m_ItemCache.OccupyItem();
                if(item != null)
                {
                    item.SetPropInfo(LanternData.m_StageHelpPropList[i], m_Control);
                }
            }
        }
        m_ParentPanel.ResetPosition();
    }
}
