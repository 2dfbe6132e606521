using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using UnityEngine;

/// <summary>
/// The sweep part of the stage window (LanternZone_StageInfo). It shows only when the server has
/// sweeping switched on and the stage is not chosen for a multi-player room, with the count of
/// sweep tickets the player holds.
/// </summary>
public class LanternZone_StageSweep : MonoBehaviour
{
    [SerializeField]
    private GameObject m_GoSweep;
    [SerializeField]
    private UILabel m_LabelTicketCount;

    public void InitStageSweep(UIFlag fromUI)
    {
        bool show = LanternData.m_SweepSwitch && fromUI != UIFlag.ui_lantern_multi_choose;
        UIUtils.SetActive(m_GoSweep, show);
        if (show && m_LabelTicketCount != null)
        {
            m_LabelTicketCount.text = LanternData.m_SweepTicketCount.ToString();
        }
    }
}
