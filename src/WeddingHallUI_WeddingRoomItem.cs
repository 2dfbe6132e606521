using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// One wedding room of a hall page, showing the room's name and couple; its button reports to the
/// hall window, which reads the room from it.
/// </summary>
public class WeddingHallUI_WeddingRoomItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabRoomName;
    [SerializeField]
    private UILabel m_LabGroom;
    [SerializeField]
    private UILabel m_LabBride;
    [SerializeField]
    private UIButtonMessage m_Button;

    private WeddingRoomBriefInfo m_RoomInfo;

    public WeddingRoomBriefInfo RoomInfo
    {
        get { return m_RoomInfo; }
    }

    public void UpdateRoom(WeddingRoomBriefInfo info)
    {
        m_RoomInfo = info;
        UIUtils.LabelShow(m_LabRoomName, info.m_strRoomName);
        UIUtils.LabelShow(m_LabGroom, info.m_strGroomName);
        UIUtils.LabelShow(m_LabBride, info.m_strBrideName);
    }

    public void ClearRoom()
    {
        m_RoomInfo = null;
        UIUtils.LabelShow(m_LabRoomName, string.Empty);
        UIUtils.LabelShow(m_LabGroom, string.Empty);
        UIUtils.LabelShow(m_LabBride, string.Empty);
    }

    public void SetButtonTarget(WeddingHallUI_Wedding target)
    {
        if (m_Button != null && target != null)
        {
            m_Button.target = target.gameObject;
            m_Button.functionName = "OnClickRoom";
        }
    }
}
