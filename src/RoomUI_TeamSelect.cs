/*
 * Team picker that forwards blue, red and free selections to RoomUI_Control as team-mode switch
 * requests, and skips a request when the chosen colour equals the recorded team. SetCurretnTeam
 * records the team as the colour's byte value and makes the SelectButton clickable only for a
 * dancer who is host; every other case shows its disabled state.
 */
using System;
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;

public class RoomUI_TeamSelect : MonoBehaviour
{
    [SerializeField]
    private UISprite m_CurrentTeamBtn = null;
    [SerializeField]
    RoomUI_Control m_RoomUIControl = null;
    [SerializeField]
    private SelectButton m_SelectButton = null;

    // 存放当前队伍的Index，[0,2]
    Int32 m_CurrentTeamIndex = 0;

    private void OnSelectBlue()
    {
        if (IsChangeTeam(RoomTeamColor.BLUE))
        {
            m_RoomUIControl.RequestSwitchRoomTeamMode(RoomDanceMode.TEAM, RoomTeamColor.BLUE);
        }
    }

    private void OnSelectRed()
    {
        if (IsChangeTeam(RoomTeamColor.RED))
        {
            m_RoomUIControl.RequestSwitchRoomTeamMode(RoomDanceMode.TEAM, RoomTeamColor.RED);
        }
    }

    private void OnSelectFree()
    {
        if (IsChangeTeam(RoomTeamColor.NONE))
        {
            // Free selection switches the room to single mode with no team colour.
            m_RoomUIControl.RequestSwitchRoomTeamMode(RoomDanceMode.SINGLE, RoomTeamColor.NONE);
        }
    }

    public void SetCurretnTeam(RoleRoomType type, RoomTeamColor teamType, bool isHost)
    {
        // Converted through byte so the value matches both the SelectButton entry index and the
        // comparison in IsChangeTeam.
        Int32 intTeamType = (Byte)teamType;
        if (type == RoleRoomType.Dancer)
        {
            if (isHost)
            {
                m_SelectButton.SetMethodName(intTeamType);
            }
            else
            {
                m_SelectButton.SetDisable(intTeamType);
            }
        }
        else
        {
            m_SelectButton.SetDisable(intTeamType);
        }

        // 只有在发生队伍切换时再进行赋值
        if (intTeamType != m_CurrentTeamIndex)
        {
            m_CurrentTeamIndex = intTeamType;
        }
    }

    /// <summary>
    /// 是否在切换队伍，如果实际切换队伍传值与当前队伍相同则避免发送网络消息
    /// </summary>
    /// <returns><c>true</c>, if change team was ised, <c>false</c> otherwise.</returns>
    /// <param name="teamColor">Team color.</param>
    bool IsChangeTeam(RoomTeamColor teamColor)
    {
        // Compares with the value from the last SetCurretnTeam call; before any call it is 0, so a
        // colour whose byte value is 0 counts as unchanged.
        if (m_CurrentTeamIndex == (Byte)teamColor)
        {
            return false;
        }
        return true;
    }

    public void SetTeamMode(RoleRoomType type, RoomDanceMode mode, bool isHost)
    {
        // Always uses index 0: single mode resets the button to entry 0 and makes it clickable,
        // and any non-host ends with it disabled and showing entry 0's label.
        Int32 intTeamType = 0;
        if (mode == RoomDanceMode.SINGLE)
        {
            m_SelectButton.SetMethodName(intTeamType);
        }

        if (!isHost)
        {
            if (mode == RoomDanceMode.SINGLE || type != RoleRoomType.Dancer)
            {
                m_SelectButton.SetDisable(intTeamType);
            }
            else if (mode == RoomDanceMode.TEAM)
            {
                m_SelectButton.SetDisable(intTeamType);
            }
        }
    }
}
