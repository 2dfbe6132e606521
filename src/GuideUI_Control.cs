using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;

/// <summary>
/// The traditional mode's tutorial window: the drum tutorial's rounds (GuideMatch) play on it,
/// beside the guide NPC, while it shows. Skipping it goes back to the world, which is told the
/// screen the guide was opened from.
/// </summary>
public class GuideUI_Control : UIWnd
{
    [SerializeField]
    private GuideMatch m_Match;

    private GuideSwitchInfo m_SecondFlagData;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_guide; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
        m_Match.gameObject.SetActive(true);
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_Match.gameObject.SetActive(false);
        base.OnHideWnd();
    }

    /// <summary>
    /// The NPC is let go before the switch, as the other guides do.
    /// </summary>
    private void OnClickSkip()
    {
        if (CommonLogicData.NpcPlayer != null)
        {
            PlayerBase npc = CommonLogicData.NpcPlayer;
            CommonLogicData.NpcPlayer = null;
            MainCoroutine.mainCoroutine.StartCoroutine(npc.DestroyPlayer());
        }

        BackToWorldData switchData = new BackToWorldData();
        switchData.m_SecondFlagToWorld = m_SecondFlagData;
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, switchData));
    }
}
