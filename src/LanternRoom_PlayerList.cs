/*
 * Keeps the lantern room's seat widgets in step with RoomData, using a dancer tab and an observer
 * tab of four seats each. Redrawing a tab asks RoomData for the player at each position. An
 * occupied seat goes to SetPlayerInfo and an empty one to SetOffOn, and the player count is then
 * refreshed. Single-seat changes go through SetReadyState and SetOffOn without a full redraw. Each
 * seat reads the popup offsets configured here to place its menu.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Lantern;


public class LanternRoom_PlayerList : MonoBehaviour
{
    [SerializeField]
    private LanternRoom_PlayerInfo[] m_DancersInfo = null;
    [SerializeField]
    private LanternRoom_PlayerInfo[] m_ObserversInfo = null;
    [SerializeField]
    private UILabel m_PlayerPercent = null;
    [SerializeField]
    private UILabel m_PlayerRefPercent = null;
    [SerializeField]
    private GameObject m_DancersRoot = null;
    [SerializeField]
    private GameObject m_ObserversRoot = null;
    [SerializeField]
    private Vector3 m_vPopupMenuOffset = Vector3.zero;
    [SerializeField]
    private Vector3 m_vPopupArrowOffset = Vector3.zero;

    /// <summary>
    /// Remembers the tab last chosen through ShowDancers, and ShowPlayerTab uses it to redraw that
    /// tab. Only ShowDancers writes it.
    /// </summary>
    private bool m_DancerTabChecked = true;

    public Vector3 PopupMenuOffset {
        get{
            return m_vPopupMenuOffset;
        }
    }

    public Vector3 PopupArrowOffset {
        get{
            return m_vPopupArrowOffset;
        }
    }

    /// <summary>
    /// Does nothing outside lantern rooms, not even recording the tab. Passing false only records
    /// that the dancer tab is unchecked.
    /// </summary>
    private void ShowDancers(bool isChecked)
    {
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            m_DancerTabChecked = isChecked;
            if (isChecked)
            {
                m_DancersRoot.SetActive(true);
                m_ObserversRoot.SetActive(false);
                // Positions 0 to 3 are read, so m_DancersInfo needs at least four entries.
                for (int i = 0; i < 4; i++)
                {
                    RoomPlayer pInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                    if (pInfo != null)
                    {
                        // A player without lantern info is logged, and the seat keeps whatever it
                        // showed before.
                        if (pInfo.m_LanternInfo != null)
                            m_DancersInfo[i].SetPlayerInfo(pInfo, this);
                        else
                            Debug.LogError("Player NO Lantern Info !");
                    }
                    else
                    {
                        RoomPosState state = RoomData.GetRoomPosState(RoleRoomType.Dancer, i);
                        m_DancersInfo[i].SetOffOn(i, state, RoleRoomType.Dancer);

                    }
                }
                RefreshPlayerCount();
            }
        }
    }

    /// <summary>
    /// Unlike ShowDancers, this neither checks the room type nor updates m_DancerTabChecked;
    /// passing false does nothing.
    /// </summary>
    private void ShowObservers(bool isChecked)
    {
        if (isChecked)
        {
            m_DancersRoot.SetActive(false);
            m_ObserversRoot.SetActive(true);

            // Positions 0 to 3 are read, so m_ObserversInfo needs at least four entries.
            for (int i = 0; i < 4; i++)
            {
                RoomPlayer pInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Audience, i);
                RoomPosState state = RoomData.GetRoomPosState(RoleRoomType.Audience, i);
                if (pInfo != null)
                {
                    if (pInfo.m_LanternInfo != null)
                        m_ObserversInfo[i].SetPlayerInfo(pInfo, this);
                    else
                        Debug.LogError("Player NO Lantern Info !");
                }
                else
                {
                    m_ObserversInfo[i].SetOffOn(i, state, RoleRoomType.Audience);
                }

            }
            RefreshPlayerCount();
        }
    }

    /// <summary>
    /// Both labels get the same player-count-over-capacity text.
    /// </summary>
    public void RefreshPlayerCount()
    {
        UIUtils.LabelShow(m_PlayerPercent, "All_Progress", RoomData.PlayerCount, RoomData.MaxCapacity);

        UIUtils.LabelShow(m_PlayerRefPercent, "All_Progress", RoomData.PlayerCount, RoomData.MaxCapacity);
    }

    public void ShowPlayerTab()
    {
        if (m_DancerTabChecked)
        {
            ShowDancers(true);
        }
        else
        {
            ShowObservers(true);
        }
    }

    /// <summary>
    /// Only dancer seats show ready marks, so other role types are ignored. pos must be a valid
    /// index into the dancer seats.
    /// </summary>
    public void SetReadyState(int pos, byte roleType)
    {
        switch ((RoleRoomType)roleType)
        {
            case RoleRoomType.Dancer:
                m_DancersInfo[pos].SetReady();
                break;
        }
    }

    public void SetOffOn(int pos, byte roleType, byte state)
    {
        switch ((RoleRoomType)roleType)
        {
            // Any role type other than Audience is routed to the dancer seats.
            default:
                m_DancersInfo[pos].SetOffOnState(state);
                break;
            case RoleRoomType.Audience:
                m_ObserversInfo[pos].SetOffOnState(state);
                break;
        }

    }
}
