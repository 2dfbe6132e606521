using System.Collections.Generic;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// The wedding room's guest list, filled afresh from the room's guests each time the room changes.
/// </summary>
public class WeddingRoomUI_GuestList : MonoBehaviour
{
    [SerializeField]
    private WeddingRoomUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_GuestGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private void Awake()
    {
        // Attach order is read back by WeddingRoomUI_GuestItem.OnCellCreate: control, then panel.
        m_GuestGrid.InitOffset(m_Shifting);
        m_GuestGrid.AttachData(m_Control);
        m_GuestGrid.AttachData(m_DragPanel);
    }

    public void InitGuestList()
    {
        m_GuestGrid.ClearData();
        m_GuestGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        List<WeddingRoomPlayer> guestList = MyWeddingRoomData.m_GuestList;
        for (int i = 0; i < guestList.Count; i++)
        {
            if (guestList[i] != null)
            {
                m_GuestGrid.AddData(guestList[i]);
            }
        }
        m_GuestGrid.RefreshGrid();
    }
}
