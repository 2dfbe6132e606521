using UnityEngine;

/// <summary>
/// 排队界面: the team list, filled from the first page when it opens.
/// </summary>
public class DanceGroupFairyLobby : MonoBehaviour
{
    [SerializeField]
    private DanceGroupFairyCtrl m_FairyCtrl = null;
    [SerializeField]
    private DanceGroupFairyLobbyUnit m_RoomUnit = null;

    public void Init()
    {
        if (m_FairyCtrl != null && m_RoomUnit != null)
        {
            m_RoomUnit.RoomPage = 0;
            m_FairyCtrl.RequestLobby(m_RoomUnit);
        }
    }
}
