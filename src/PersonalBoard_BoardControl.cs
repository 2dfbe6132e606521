/*
 * Switches a personal board between three panes (person info, dance-group info and a wedding bless
 * card), driven by checkbox handlers, button messages and calls from PersonalBoard_MainControl.
 * Opening one pane clears and deactivates the others, then sets the show control's camera and body
 * view. When the player has no group or couple, the dance-group or wedding checkbox is hidden and
 * a block button is shown in its place. The wedding pane opens only after its big texture loads,
 * falling back to style 1 and then to an error tip. The hide and show buttons enable each other
 * and send matching FSM events.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Wedding;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;

public class PersonalBoard_BoardControl : MonoBehaviour
{
    [SerializeField]
    private PlayMakerFSM m_FsmBoard;
    [SerializeField]
    private PersonalBoard_MainControl m_MainControl;
    [SerializeField]
    private PersonalBoard_PersonInfo m_PersonInfo;
    [SerializeField]
    private PersonalBoard_DanceGroupInfo m_DanceGroupInfo;
    [SerializeField]
    private WeddingBlessCard_Content m_WeddindCardContent;
    [SerializeField]
    private GameObject m_MainInfo;
    [SerializeField]
    private PersonalBoard_ShowControl m_ShowControl;
    [SerializeField]
    private UICheckboxExtern m_CheckboxPersonInfo;
    [SerializeField]
    private UICheckboxExtern m_CheckboxDanceGroup;
    [SerializeField]
    private UICheckboxExtern m_CheckboxWeddingInfo;
    [SerializeField]
    private UIButtonMessage m_BtnMsgDanceGroupBlock;
    [SerializeField]
    private UIButtonMessage m_BtnMsgWeddingInfoBlock;
    [SerializeField]
    private UIImageButton m_BtnShowBoard;
    [SerializeField]
    private UIImageButton m_BtnHideBoard;

    [SerializeField]
    private GameObject m_StyleEditorUI;

    /// <summary>
    /// Set when the wedding or dance-group pane is opened and reset only by ClearBoard; while true,
    /// every later person-info check also calls RefreshUI after InitPersonInfo.
    /// </summary>
    private bool m_bNeedRefreshUI;

    /// <summary>
    /// While the board is on, a change of the main player's constellation (RoleLogic) shows on it.
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener(LogicEvent.CONSTELLATION_CHANGED, RefreshConstellation);
    }

    void OnDisable()
    {
        // Paired with OnEnable so that a disabled board stops receiving constellation events.
        Messenger.RemoveListener(LogicEvent.CONSTELLATION_CHANGED, RefreshConstellation);
    }

    /// <summary>
    /// Delegates to the main control, so the wedding content and the dance-group UI opened from
    /// this board are tagged with the main control's UI flag.
    /// </summary>
    public UIFlag BelongUIID
    {
        get
        {
            return m_MainControl.BelongUIID;
        }
    }

    /// <summary>
    /// Calls OnCheckPersonInfo directly only when the person-info box is already checked; otherwise
    /// it sets CheckedInstantly on the box instead of calling the handler.
    /// </summary>
    public void InitBoard()
    {
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }

        // The tab rows are arranged after the pane is chosen, so the dance-group and wedding tabs
        // match the current group and couple state.
        ArrangeDanceGroupBtn();
        ArrangeWeddingInfoBtn();
    }

    /// <summary>
    /// This method and each Refresh* person method below forward to the person-info pane only while
    /// its GameObject is active, so updates that arrive while another pane is shown are not applied
    /// to it.
    /// </summary>
    public void RefreshBoard()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshUI();
        }
    }

    /// <summary>
    /// Resets the refresh flag and clears the person and dance-group panes; the wedding card is
    /// cleared separately through ClearWeddingBoard.
    /// </summary>
    public void ClearBoard()
    {
        m_bNeedRefreshUI = false;
        m_PersonInfo.ClearPersonInfo();
        m_DanceGroupInfo.ClearDanceGroupInfo();
    }

    public void ClearWeddingBoard()
    {
        m_WeddindCardContent.ClearBlessCardContentData();
    }

    /// <summary>
    /// Public entry to the back-button path; the dance-group pane calls it before opening its own
    /// UI.
    /// </summary>
    public void HideBoard()
    {
        OnClickBackBtn();
    }

    /// <summary>
    /// Returns to person info in the same way as InitBoard, but rearranges only the dance-group
    /// tab.
    /// </summary>
    public void HideDanceGroupInfo()
    {
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }

        ArrangeDanceGroupBtn();
    }

    /// <summary>
    /// Does not move the camera, unlike the person and wedding paths; OnCheckDanceGroup calls
    /// RefreshCameraPos(false) before reaching here. The person and wedding panes are cleared only
    /// if they are active, and the dance-group pane is then rebuilt from MyDanceGroupData.
    /// </summary>
    public void ShowDanceGroupInfo()
    {
        ArrangeDanceGroupBtn();
        m_MainInfo.gameObject.SetActive(true);
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.ClearPersonInfo();
            m_PersonInfo.gameObject.SetActive(false);
        }

        if (m_WeddindCardContent.gameObject.activeSelf)
        {
            m_WeddindCardContent.ClearBlessCardContentData();
            m_WeddindCardContent.gameObject.SetActive(false);
        }

        m_DanceGroupInfo.gameObject.SetActive(true);
        m_DanceGroupInfo.InitDanceGroupInfo();
        m_ShowControl.ShowAllBody();
    }

    public void HideWeddingInfo()
    {
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }

        ArrangeWeddingInfoBtn();
    }

    /// <summary>
    /// Only updates the wedding tab's visibility; the wedding pane itself opens through
    /// CheckOpenWeddingInfo and the texture callbacks.
    /// </summary>
    public void ShowWeddingInfo()
    {
        ArrangeWeddingInfoBtn();
    }

    public void RefreshName()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshName();
        }
    }

    public void RefreshSignature()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshSignature();
        }
    }

    public void RefreshLevel()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshLevel();
        }
    }

    public void RefreshColliect()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshCollect();
        }
    }

    public void RefreshBrilliant()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshBrilliant();
        }
    }

    public void RefreshGene()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshGene();
        }
    }

    public void RefreshConstellation()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshConstellation();
        }
    }

    public void RefreshPhoto()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshPhoto();
        }
    }

    /// <summary>
    /// The tab is rearranged even while the pane is hidden, so that joining or leaving a group
    /// shows in the tab row at once; the pane is rebuilt only if it is showing.
    /// </summary>
    public void RefreshDanceGroupInfo()
    {
        ArrangeDanceGroupBtn();
        if (m_DanceGroupInfo.gameObject.activeSelf)
        {
            m_DanceGroupInfo.InitDanceGroupInfo();
        }
    }

    public void RefreshDanceGroupProfile()
    {
        if (m_DanceGroupInfo.gameObject.activeSelf)
        {
            m_DanceGroupInfo.RefreshProfile();
        }
    }

    /// <summary>
    /// Unlike the other refreshes, this one forwards even when the person-info pane is inactive.
    /// </summary>
    public void RefreshBuffInfo(bool isShowLWStarBuff)//是否显示恋舞星
    {
        m_PersonInfo.RefreshBuffInfo(isShowLWStarBuff);
    }

    /// <summary>
    /// Does nothing when no bless card info is held. If the card's style id has no style info, no
    /// load starts and the pane stays closed; otherwise the pane opens from LoadTextureFinish once
    /// the big texture is available.
    /// </summary>
    public void CheckOpenWeddingInfo()
    {
        WeddingBlessCardInfo info = BlessCardData.m_BlessCardInfo;
        if (info != null)
        {
            BlessCardStyleInfo tempCardInfo = BlessCardData.GetStyleInfoByID(info.m_StyleId);

            if (m_WeddindCardContent != null)
            {
                m_WeddindCardContent.ShowCardContent(false);
            }
            if (tempCardInfo != null)
            {
               ExtraLoader.LoadExtraTextureAsync(tempCardInfo.m_BigTextureName, LoadTextureFinish);
            }
        }
    }

    public void CloseWeddingInfo()
    {
        if (m_WeddindCardContent != null)
        {
            m_WeddindCardContent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// When the card's own texture is missing, it loads style 1's texture and routes that result to
    /// LoadAsyncFinish instead of back here, so the fallback is tried once rather than in a loop.
    /// </summary>
    void LoadTextureFinish(string strKey)
    {
        Texture tempTex = ExtraLoader.GetExtraTexture(strKey);
        if (tempTex != null)
        {
            OpenWeddindInfo();
        }
        else
        {
            BlessCardStyleInfo tempCardInfo = BlessCardData.GetStyleInfoByID(1);

            if (tempCardInfo != null)
            {
                ExtraLoader.LoadExtraTextureAsync(tempCardInfo.m_BigTextureName, LoadAsyncFinish);
            }
        }
    }

    void LoadAsyncFinish(string strKey)
    {
        Texture tempTex = ExtraLoader.GetExtraTexture(strKey);
        if (tempTex != null)
        {
            OpenWeddindInfo();
        }
        else
        {
            // Both the card's style texture and the fallback failed, so the pane stays closed and
            // an OK tip is shown instead.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("GetBlessStyle_Error"));
        }
    }

    /// <summary>
    /// Sets the refresh flag so the next person-info check refreshes fully, moves the camera with
    /// RefreshCameraPos(true), hides the main info and both other panes, and shows the card content
    /// tagged with this board's UI flag.
    /// </summary>
    public void OpenWeddindInfo()
    {
        m_bNeedRefreshUI = true;
        m_ShowControl.RefreshCameraPos(true);
        m_PersonInfo.ClearPersonInfo();
        m_PersonInfo.gameObject.SetActive(false);
        m_DanceGroupInfo.ClearDanceGroupInfo();
        m_DanceGroupInfo.gameObject.SetActive(false);
        m_MainInfo.gameObject.SetActive(false);
        m_WeddindCardContent.gameObject.SetActive(true);
        if (m_StyleEditorUI != null)
        {
            m_StyleEditorUI.SetActive(true);
        }
        m_WeddindCardContent.BelongToID = BelongUIID;
        m_WeddindCardContent.InitBlessCardContentInfo(BlessCardData.m_BlessCardInfo);
    }

    public void CloseNewTips()
    {
        m_MainControl.HideMedalTips();
    }

    /// <summary>
    /// Without a group, the checkbox is hidden and the block button shown; its click,
    /// OnClickDanceGroupBlock, offers a trip to the dance-group hall.
    /// </summary>
    void ArrangeDanceGroupBtn()
    {
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_BtnMsgDanceGroupBlock.gameObject.SetActive(false);
            m_CheckboxDanceGroup.gameObject.SetActive(true);
        }
        else
        {
            m_BtnMsgDanceGroupBlock.gameObject.SetActive(true);
            m_CheckboxDanceGroup.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Without a couple, the wedding checkbox is swapped for a block button whose click offers a
    /// purchase through GoToBuyLoveLetter.
    /// </summary>
    void ArrangeWeddingInfoBtn()
    {
        if (CoupleData.m_HasCouple)
        {
            m_BtnMsgWeddingInfoBlock.gameObject.SetActive(false);
            m_CheckboxWeddingInfo.gameObject.SetActive(true);
        }
        else
        {
            m_BtnMsgWeddingInfoBlock.gameObject.SetActive(true);
            m_CheckboxWeddingInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only the checked transition acts. Opening person info restores the main info, resets the
    /// camera with RefreshCameraPos(false) and clears both other panes before initialising itself.
    /// </summary>
    void OnCheckPersonInfo(bool isChecked)
    {
        if (isChecked)
        {
            m_MainInfo.gameObject.SetActive(true);
            m_ShowControl.RefreshCameraPos(false);
            m_DanceGroupInfo.ClearDanceGroupInfo();
            m_DanceGroupInfo.gameObject.SetActive(false);
            m_WeddindCardContent.ClearBlessCardContentData();
            m_WeddindCardContent.gameObject.SetActive(false);
            m_PersonInfo.gameObject.SetActive(true);
            m_PersonInfo.InitPersonInfo();
            // True after the wedding or dance-group pane has been opened, so here InitPersonInfo
            // is followed by a full RefreshUI.
            if (m_bNeedRefreshUI)
            {
                m_PersonInfo.RefreshUI();
            }
            m_ShowControl.ShowAllBody();
            // The business card is shown for person and dance-group info; OnCheckWeddingInfo hides
            // it with false.
            m_MainControl.ShowBusinessCard(true);
        }
    }

    /// <summary>
    /// Turning ShowPlayer off and then on shows the displayed player afresh; this is skipped when
    /// no show control is assigned.
    /// </summary>
    public void ReCreateBoard()
    {
        if (m_ShowControl != null)
        {
            m_ShowControl.ShowPlayer(false);
            m_ShowControl.ShowPlayer(true);
        }
    }

    /// <summary>
    /// If group info is already loaded (LoadOverMyDanceInfo &gt; 0), the pane shows at once.
    /// Otherwise a request with m_ClickPlace 1 is sent and a wait starts on the matching response,
    /// and the pane is not shown here.
    /// </summary>
    void OnCheckDanceGroup(bool isChecked)
    {
        if (isChecked && MyDanceGroupData.HasDanceGroup)
        {
            m_ShowControl.RefreshCameraPos(false);
            m_bNeedRefreshUI = true;
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                ShowDanceGroupInfo();
            }
            else
            {
                GameMsg_C2S_RequestMyDanceGroup tempPara = new GameMsg_C2S_RequestMyDanceGroup();
                tempPara.m_ClickPlace = 1;
                NetworkMgr.SendMsg(tempPara);
                MsgWaitMgr.StartWaiting(GameMsgType.ID_S2C_ResponseMyDanceGroup);
            }
            m_MainControl.ShowBusinessCard(true);
        }
    }

    /// <summary>
    /// Continues a pending guide step first, then requests couple info for the pair id and hides
    /// the business card; the wedding pane itself is not opened here.
    /// </summary>
    void OnCheckWeddingInfo(bool isChecked)
    {
        if (isChecked)
        {
            if(m_MainControl != null && m_MainControl.NeedShowWeddingInfoGuide())
            {
                m_MainControl.ContinueGuide();
            }
            BlessCardLogic.RequestCoupleInfo(CoupleData.m_pairId);
            m_MainControl.ShowBusinessCard(false);
        }
    }

    void OnClickDanceGroupBlock()
    {
        string tempTip = SystemTips.GetTipsContent("PersonalBoard_DanceGroupTips");
        TipsBoxMgr.ShowYesNoTipsBox(tempTip, SystemTips.GetTipsContent("PersonalBoard_GoTo"), GoToDanceGroupHall, null);
    }

    void GoToDanceGroupHall()
    {
        OnClickBackBtn();
        UIMgr.ShowUISync(UIFlag.ui_dancegrouphall);
    }

    void OnClickWeddingInfoBlock()
    {
        string tempTip = SystemTips.GetTipsContent("PersonalBoard_WeddingTips");
        TipsBoxMgr.ShowYesNoTipsBox(tempTip, SystemTips.GetTipsContent("PersonalBoard_Okay"), GoToBuyLoveLetter, null);
    }

    /// <summary>
    /// Opens the mall cart in package-prop mode with a single fixed item id.
    /// </summary>
    void GoToBuyLoveLetter()
    {
        CartControl.CallMallCart(CartControl.CartType.PackageProp, new System.Collections.Generic.List<uint> { 31017 });
    }

    /// <summary>
    /// Swaps the enabled hide and show buttons so that only the opposite action is available. It
    /// then clears the panes, hides the style editor, and lets the main control and the FSM hide
    /// the board, with the FSM event sent last.
    /// </summary>
    void OnClickBackBtn()
    {
        m_BtnHideBoard.isEnabled = false;
        m_BtnShowBoard.isEnabled = true;
        ClearBoard();
        
        if (m_StyleEditorUI != null)
        {
            m_StyleEditorUI.SetActive(false);
        }

        m_MainControl.HideBigBoard();
        m_FsmBoard.SendEvent("OnHideBoard");
    }

    /// <summary>
    /// Mirrors OnClickBackBtn, but does not reinitialise any pane.
    /// </summary>
    void OnClickShowBtn()
    {
        m_BtnShowBoard.isEnabled = false;
        m_BtnHideBoard.isEnabled = true;
        m_MainControl.ShowBigBoard();
        m_FsmBoard.SendEvent("OnShowBoard");
    }

    /// <summary>
    /// Bag, mail, activity and setting only call HideBigBoard with their target UI, while social,
    /// VIP, library and separate run the full back-button path first.
    /// </summary>
    void OnClickBagBtn()
    {
        if (m_MainControl != null)
        {
            m_MainControl.HideBigBoard(UIFlag.ui_itembag);
            m_MainControl.OnShowItemBag();
        }
    }

    void OnClickMailBtn()
    {
        m_MainControl.HideMailTips();          //隐藏邮件Tips
        m_MainControl.HideBigBoard(UIFlag.ui_mail);
    }

    void OnClickSocialBtn()
    {
        OnClickBackBtn();
        m_MainControl.HideBigBoard(UIFlag.ui_friend);
    }

    void OnClickActivity()
    {
        m_MainControl.HideActivityTips();
        m_MainControl.HideBigBoard(UIFlag.ui_activity);
    }

    void OnClickVIPBtn()
    {
        OnClickBackBtn();
        m_MainControl.HideBigBoard(UIFlag.ui_vip, true);
    }

    void OnClickLibrary()
    {
        GlobalFunc.SendUmengEventName("tujian_info");
        OnClickBackBtn();
        m_MainControl.HideBigBoard(UIFlag.ui_handbook);
    }

    /// <summary>
    /// Acts only when the couple flag is set and couple info exists; otherwise the click is
    /// ignored.
    /// </summary>
    void OnClickSeparateBtn()
    {
        if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo != null)
        {
            OnClickBackBtn();
            UIMgr.ShowUISync(UIFlag.ui_couple_separate);
        }
    }

    void OnClickTransform()
    {
        m_MainControl.OpenOtherUI(UIFlag.ui_title);
    }

    void OnClickSettingBtn()
    {
        m_MainControl.HideBigBoard(UIFlag.ui_allgamesetting);
    }
}
