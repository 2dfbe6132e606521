using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// 勋章UI, opened from the personal board: two pages, the medals the player wears (MedalUI_MedalEquip,
/// shown first) and the medals still to be got (MedalUI_GettingMedal); each page asks the server
/// for what it shows as it opens, and gives its list's resources back when the window hides.
/// </summary>
public class MedalUI_Control : UIWnd
{
    [SerializeField]
    private MedalUI_MedalEquip m_MedalEquip;
    [SerializeField]
    private MedalUI_GettingMedal m_GettingMedal;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_medal; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        OnClickEquipTab();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_MedalEquip.ClearAllEquipResources();
        m_GettingMedal.ClearAllGettingResources();
        base.OnHideWnd();
    }

    private void OnClickEquipTab()
    {
        m_GettingMedal.gameObject.SetActive(false);
        m_MedalEquip.gameObject.SetActive(true);
        m_MedalEquip.ShowMedalUsingPage();
    }

    private void OnClickGettingTab()
    {
        m_MedalEquip.gameObject.SetActive(false);
        m_GettingMedal.gameObject.SetActive(true);
        m_GettingMedal.ShowMedalGettingPage();
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
}
