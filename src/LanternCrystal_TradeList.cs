/*
 * Fills a draggable grid with the crystal trade offers held in LanternData.m_CrystalTradeList.
 * LanternCrystalUI_Control calls InitTypeList once the server's VIP info reply arrives. Awake
 * attaches shared data that every cell receives on creation.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

public class LanternCrystal_TradeList : MonoBehaviour 
    {
	
	[SerializeField]
	private LanternCrystalUI_Control m_Control;

	[SerializeField]
	private UIDraggablePanel m_DragPanel;

	[SerializeField]
	private UIDraggableGrid m_TradeGrid;

	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	private void Awake()
    {
		m_TradeGrid.InitOffset(m_Shifting);

		// The attach order matters: the control sits at index 0 and the drag panel at index 1, and
		// LanternCrystal_TradeItem.OnCellCreate reads index 1.
		m_TradeGrid.AttachData(m_Control);
		m_TradeGrid.AttachData(m_DragPanel);
	}

	public void InitTypeList()
    {
        // Old cells are cleared and the scroll position is reset before adding. After adding, the
        // grid refreshes and resets again so the new cells lay out from the reset position.
        m_TradeGrid.ClearData();
		m_TradeGrid.RefreshGrid();
		m_DragPanel.ResetPosition();

        List<LanternCrystalTradeInfo> tradeList = LanternData.m_CrystalTradeList;

		for(int i = 0; i < tradeList.Count; i ++)
        {
        	m_TradeGrid.AddData(tradeList[i]);
        }

        m_TradeGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
	}

    private void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}
