using System.Collections.Generic;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// One guest of the wedding room's guest list; its button reports the click to the wedding room
/// window, which reads the guest from m_GuestInfo.
/// </summary>
public class WeddingRoomUI_GuestItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Guest;
    [SerializeField]
    private UIButtonMessage m_Button;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    public WeddingRoomPlayer m_GuestInfo;

    private void OnCellCreate(List<object> attachData)
    {
        WeddingRoomUI_Control control = (WeddingRoomUI_Control)attachData[0];
        if (m_Button != null && control != null)
        {
            m_Button.target = control.gameObject;
        }
        if (m_DragContent != null)
        {
            m_DragContent.draggablePanel = (UIDraggablePanel)attachData[1];
        }
    }

    private void OnCellShow(object refreshData)
    {
        m_GuestInfo = (WeddingRoomPlayer)refreshData;
        UIUtils.LabelShow(m_Guest, m_GuestInfo != null ? m_GuestInfo.m_RoleName : string.Empty);
    }
}
