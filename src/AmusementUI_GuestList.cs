/*
 * Fills the guest grid from the amusement guest IDs. Awake gives the grid its offset and attaches
 * the control and then the drag panel, which each AmusementUI_GuestItem reads back by index.
 * InitGuestList clears and refreshes the grid, resets the scroll position, adds each guest that
 * resolves to data and logs IDs that don't, then refreshes again.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Amusement;
using System.Collections.Generic;
using UnityEngine;

public class AmusementUI_GuestList : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Control m_Control;
	//Panel
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	//Grid
	[SerializeField]
	private UIDraggableGrid m_GuestGrid;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	private void Awake()
	{
		m_GuestGrid.InitOffset(m_Shifting);
		// Attach order is relied on by AmusementUI_GuestItem.OnCellCreate: control at index 0,
		// drag panel at index 1.
		m_GuestGrid.AttachData(m_Control);
		m_GuestGrid.AttachData(m_DragPanel);
	}

	public void InitGuestList()
	{
		m_GuestGrid.ClearData();
		// Refreshing the emptied grid removes old cells before the scroll position is reset.
		m_GuestGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
		m_GuestGrid.SetCacheLine(20);

		List<uint> guestList = AmusementData.ListIDs;
		for (int i = 0, count = guestList.Count; i < count; i++)
		{
			AmusementPlayer guestInfo = AmusementData.GetAmusementGuestById(guestList[i]);
			if (guestInfo != null)
			{
				m_GuestGrid.AddData(guestInfo);
			}
			else
			{
				Debug.LogError("AmusementUI_GuestList InitGuestList, AmusementData No Player Info : " + guestList[i]);
			}
		}
		// The second refresh displays the data added in the loop.
		m_GuestGrid.RefreshGrid();
	}
}
