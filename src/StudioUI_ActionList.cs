/*
 * Fills the studio action grid with the group actions of one theme. Awake attaches the interior
 * controller first and the drag panel second, which matches StudioUI_ActionItem reading the
 * controller from attachData[0].
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Studio;
using static PrideLor.Client.Data.StaticData;

using UnityEngine;

public class StudioUI_ActionList : MonoBehaviour
{
	[SerializeField] private StudioUI_InteriorCtrl m_StudioUIInteriorCtrl;
	[SerializeField] private UIDraggableGrid m_ItemGrid;
	[SerializeField] private UIDraggablePanel m_DraggablePanel;
	[SerializeField] private Vector3 m_Shifting = Vector3.zero;

    private void Awake()
    {
        m_ItemGrid.InitOffset(m_Shifting);
        m_ItemGrid.AttachData(m_StudioUIInteriorCtrl);
        m_ItemGrid.AttachData(m_DraggablePanel);
    }

	public void InitActionList(StudioType type)
    {
        List<CStudioGroupActionInfo> actionList = null;

        actionList = StudioInfoMgr.GetThemeGroupActionList(type);

        // Clears the grid, refreshes it and resets the scroll position before adding items, so
        // entries from a previous theme do not remain.
        m_ItemGrid.ClearData();
        m_ItemGrid.RefreshGrid();
        m_DraggablePanel.ResetPosition();

        for (int i = 0; i < actionList.Count; i++)
        {
            StudioActionItem actionItem = new StudioActionItem();
			// IDs are 1-based display numbers, e.g. the first action shows as 01; clicks send the
			// action's own m_ID, not this number.
			actionItem.ID = i + 1;
			actionItem.StudioGroupActionInfo = actionList[i];
           
            m_ItemGrid.AddData(actionItem);
        }
        m_ItemGrid.RefreshGrid();
    }
}

/// <summary>
/// Pairs a display position with the action's data.
/// </summary>
public class StudioActionItem
{
    public int ID;
    public CStudioGroupActionInfo StudioGroupActionInfo;
}
