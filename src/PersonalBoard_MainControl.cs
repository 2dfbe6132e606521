using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.WeddingBlessCard;

/// <summary>
/// The personal board a main screen (world, lobby, amusement room, wedding room) carries: the big
/// board of the player's info, the business card beside it, the new-medal, new-mail, activity and
/// item marks, and the bless-card guide steps shown on it. Screens the board opens go over the
/// screen that carries it, and go back to it.
/// </summary>
public class PersonalBoard_MainControl : MonoBehaviour
{
    [SerializeField]
    private PersonalBoard_BoardControl m_BoardControl;
    [SerializeField]
    private BusinessCardMain m_BusinessCardCtrl;
    [SerializeField]
    private BlessCardGuideMgr m_GuideMgr;
    [SerializeField]
    private GameObject m_MedalTips;
    [SerializeField]
    private GameObject m_MailTips;
    [SerializeField]
    private GameObject m_ActivityTips;
    [SerializeField]
    private GameObject m_ItemBagTips;

    private UIWnd m_BelongUI;

    public BusinessCardMain BusinessCardCtrl
    {
        get { return m_BusinessCardCtrl; }
    }

    public UIFlag BelongUIID
    {
        get { return m_BelongUI != null ? m_BelongUI.UIID : UIFlag.None; }
    }

    void Awake()
    {
        if (m_GuideMgr != null)
        {
            m_GuideMgr.BuildeDic();
        }
    }

    public void SetBelongUI(UIWnd belongUI)
    {
        m_BelongUI = belongUI;
    }

    /// <summary>
    /// The board's own cameras, off while the screen that carries it takes a photo.
    /// </summary>
    public void SetCamera(bool enable)
    {
        Camera[] cameras = GetComponentsInChildren<Camera>(true);
        for (int i = 0; i < cameras.Length; ++i)
        {
            cameras[i].enabled = enable;
        }
    }

    public void ShowBusinessCard(bool show)
    {
        if (m_BusinessCardCtrl != null)
        {
            m_BusinessCardCtrl.Show(show);
        }
    }

    public void ShowBigBoard()
    {
        m_BoardControl.InitBoard();
    }

    /// <summary>
    /// The board has closed: the business card goes with it.
    /// </summary>
    public void HideBigBoard()
    {
        ShowBusinessCard(false);
    }

    /// <summary>
    /// Opens nextUI in place of the screen that carries the board; closing it comes back there.
    /// </summary>
    public void HideBigBoard(UIFlag nextUI, object exData = null)
    {
        UIMgr.ShowUISync(nextUI, BelongUIID, exData, BelongUIID);
    }

    /// <summary>
    /// Opens another screen over the one that carries the board, which stays.
    /// </summary>
    public void OpenOtherUI(UIFlag flag)
    {
        UIMgr.ShowUISync(flag, BelongUIID, null);
    }

    public void OnShowItemBag()
    {
        HideTips(m_ItemBagTips);
    }

    public void HideMedalTips()
    {
        HideTips(m_MedalTips);
    }

    public void HideMailTips()
    {
        HideTips(m_MailTips);
    }

    public void HideActivityTips()
    {
        HideTips(m_ActivityTips);
    }

    public bool NeedShowWeddingInfoGuide()
    {
        return BlessCardData.IsWeddingInfoGuide();
    }

    public void ContinueGuide()
    {
        if (m_GuideMgr != null)
        {
            m_GuideMgr.OnGuideContinue();
        }
    }

    private void HideTips(GameObject tips)
    {
        if (tips != null)
        {
            tips.SetActive(false);
        }
    }
}
