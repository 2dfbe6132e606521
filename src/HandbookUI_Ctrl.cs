/*
 * Every way back to the main page, to the cloth effects, or off screen goes through HideSubPanels,
 * which hides the four sub panels, the help panel and any search window. Showing the window first
 * hands the vehicle panel this window and the full-show player, sets up the collection panel, then
 * returns to the main page. The search window is built from its prefab on first use, kept, and
 * given the caller's handler on each SearchItem.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 图鉴: the handbook window. Its main page leads to the cloth library, the cloth effects, the
/// vehicles and the player's collection; each of them comes back to the main page, opens the
/// search over its own list and shows its help text here.
/// </summary>
public class HandbookUI_Ctrl : UIMenuWnd
{
    [SerializeField]
    private GameObject m_MainPanel = null;
    [SerializeField]
    private HandbookUI_ClothCtrl m_ClothCtrl = null;
    [SerializeField]
    private HandbookUI_ClothEffectCtrl m_ClothEffectCtrl = null;
    [SerializeField]
    private HandbookUI_VehicleCtrl m_VehicleCtrl = null;
    [SerializeField]
    private HandbookUI_MyCollectCtrl m_MyCollectCtrl = null;
    [SerializeField]
    private FullScreen_FullShowPlayer m_FullShowPlayer = null;
    [SerializeField]
    private CreatePrefab m_PrefabSearchUI = null;
    [SerializeField]
    private GameObject m_HelpPanel = null;
    [SerializeField]
    private UILabel m_LabelHelp = null;

    /// <summary>
    /// Stays null until the first SearchItem; if the prefab yields none, the next SearchItem tries
    /// again.
    /// </summary>
    private SearchUI m_SearchUI;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_handbook; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Both panels are set up before BackToMainUI, which calls their hide methods.
        m_VehicleCtrl.OnInit(this, m_FullShowPlayer);
        m_MyCollectCtrl.OnInit();
        BackToMainUI();

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        HideSubPanels();

        base.OnHideWnd();
    }

    public void BackToMainUI()
    {
        HideSubPanels();
        m_MainPanel.SetActive(true);
    }

    public void OpenClothEffect()
    {
        HideSubPanels();
        m_MainPanel.SetActive(false);
        m_ClothEffectCtrl.Show(true);
    }

    public void SearchItem(IUISearchHandler handler)
    {
        if (m_SearchUI == null)
        {
            m_SearchUI = m_PrefabSearchUI.CreateItemPrefab<SearchUI>();
        }
        // When creation gave no search window, nothing is shown and the handler is dropped.
        if (m_SearchUI != null)
        {
            m_SearchUI.gameObject.SetActive(true);
            m_SearchUI.SetHandler(handler);
        }
    }

    public void ShowHelp(string help)
    {
        m_LabelHelp.text = help;
        m_HelpPanel.SetActive(true);
    }

    private void HideSubPanels()
    {
        m_ClothCtrl.Show(false);
        m_ClothEffectCtrl.Show(false);
        m_VehicleCtrl.OnHide();
        m_MyCollectCtrl.OnShow(false);
        m_HelpPanel.SetActive(false);
        // The search window is only deactivated, so SearchItem can show it again with a new
        // handler.
        if (m_SearchUI != null)
        {
            m_SearchUI.gameObject.SetActive(false);
        }
    }

    private void OnClickCloth()
    {
        m_MainPanel.SetActive(false);
        m_ClothCtrl.Show(true);
    }

    private void OnClickClothEffect()
    {
        OpenClothEffect();
    }

    private void OnClickVehicle()
    {
        m_MainPanel.SetActive(false);
        m_VehicleCtrl.OnShow();
    }

    /// <summary>
    /// Unlike the other entries, this one leaves the main page active under the collection panel.
    /// </summary>
    private void OnClickMyCollect()
    {
        m_MyCollectCtrl.OnShow(true);
    }

    private void OnClickCloseHelp()
    {
        m_HelpPanel.SetActive(false);
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
