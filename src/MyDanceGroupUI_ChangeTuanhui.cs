using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;

/// <summary>
/// Picks the group's badge (page 1) and badge effect (page 2) among those the group unlocked, and
/// unlocks or saves them through the my-dance-group window.
/// </summary>
public class MyDanceGroupUI_ChangeTuanhui : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control = null;
    [SerializeField]
    private GameObject m_GoBadgePage = null;
    [SerializeField]
    private GameObject m_GoEffectPage = null;
    [SerializeField]
    private UILabel m_LabelUnlocked = null;

    public ushort m_selectBadgeId = 0;
    public ushort m_selectEffectId = 0;

    /// <summary>
    /// Shows a page with the ids unlocked for it (the unlock type 1 badges, 2 effects); bInit
    /// starts the choice over from the group's badge and effect.
    /// </summary>
    public void ShowTuanhuiInfo(int page, bool bInit)
    {
        if (bInit)
        {
            m_selectBadgeId = MyDanceGroupData.m_MyGroupInfo.m_nBadge;
            m_selectEffectId = MyDanceGroupData.m_MyGroupInfo.m_nEffect;
        }
        m_GoBadgePage.SetActive(page == 1);
        m_GoEffectPage.SetActive(page != 1);
        List<ushort> unlockList = null;
        MyDanceGroupData.m_TuanhuiUnlockMap.TryGetValue((ushort)page, out unlockList);
        m_LabelUnlocked.text = unlockList != null ? string.Join(",", unlockList) : string.Empty;
    }

    public void SelectBadge(ushort badgeId)
    {
        m_selectBadgeId = badgeId;
    }

    public void SelectEffect(ushort effectId)
    {
        m_selectEffectId = effectId;
    }

    private void OnClickUnlockBtn()
    {
        m_Control.RequestUnlockDanceGroupTuanhui(m_selectEffectId);
    }

    private void OnClickSaveBtn()
    {
        m_Control.RequestSaveDanceGroupTuanhui(null);
        gameObject.SetActive(false);
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
