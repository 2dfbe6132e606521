using System.Collections.Generic;
using PrideLor.Client.Logic.Studio;
using UnityEngine;

/// <summary>
/// The studio window's list of the players in the studio, one name label a seat, built when the
/// window opens and refreshed when someone enters or leaves.
/// </summary>
public class StudioUI_PlayerList : MonoBehaviour
{
    [SerializeField]
    private UILabel[] m_LabPlayerNames;

    public void InitSutdioPlayer()
    {
        RefreshStudioPlayer();
    }

    public void RefreshStudioPlayer()
    {
        if (m_LabPlayerNames == null)
        {
            return;
        }
        for (int i = 0; i < m_LabPlayerNames.Length; i++)
        {
            UIUtils.LabelShow(m_LabPlayerNames[i], string.Empty);
        }
        foreach (StudioPlayerInfo info in StudioData.GetStudioPlayers().Values)
        {
            if (info.m_Position < m_LabPlayerNames.Length)
            {
                UIUtils.LabelShow(m_LabPlayerNames[info.m_Position], info.m_strRoleName);
            }
        }
    }
}
