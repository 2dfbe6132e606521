/*
 * Drives the settings window with three tabs (environment, guide, download), each tied to a
 * checkbox and a child panel. Awake maps each SettingType to a handler that shows or hides that
 * tab's panel and records it as the current tab. On show, InitWnd sets up the buttons, selects the
 * requested tab and subscribes to the "Feedback" message; OnHideWnd removes that subscription and
 * resets the tab to Env. The remaining click handlers close the window and pass control to the
 * feedback, account, exit or player-switch logic.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.ExtraRes;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Setting;

/// <summary>
/// 游戏设置的代码
/// </summary>
public class AllSettingUI_Control : UIWnd
{
    [SerializeField]
    private UIViewGuide_Ctrl m_ViewGuid;
    [SerializeField]
    private UIGameSetting_Control m_GameSetting;
    [SerializeField]
    private UIDownload_Ctrl m_DownloadCtrl;
    [SerializeField]
    private UICheckboxExtern m_GameEnvirementChk;
    [SerializeField]
    private UICheckboxExtern m_GameGuideChk;
    [SerializeField]
    private UICheckboxExtern m_GameDownChk;
    [SerializeField]
    private GameObject m_btnAccountMgr;
    [SerializeField]
    private GameObject m_btnFeedback;
    [SerializeField]
    private UISprite m_FeedBack;
    [SerializeField]
    private Transform m_NewGuideModeDock;
    [SerializeField]
    private Transform m_NewGuideArrowCloseDock;
    [SerializeField]
    private GameObject m_btnSwitchPlayer;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_allgamesetting; }
    }

    public SettingType CurrentType
    {
        get { return m_CurrentType; }
    }


    private SettingType m_CurrentType = SettingType.Env;
    /// <summary>
    /// Filled once in Awake and read only through GetByType.
    /// </summary>
    private IDictionary<SettingType, OnGameCheckDelegate> m_DicGameMethod = new Dictionary<SettingType, OnGameCheckDelegate>();

    private delegate void OnGameCheckDelegate(bool isCheck);

    protected override void Awake()
    {
        base.Awake();
        m_DicGameMethod.Add(SettingType.Env, OnGameSetting);
        m_DicGameMethod.Add(SettingType.Guide, OnViewGuid);
        m_DicGameMethod.Add(SettingType.Down, OnDownLoad);
    }

    /// <summary>
    /// Linear scan over the entries added in Awake; returns null for any type that has no entry.
    /// </summary>
    private OnGameCheckDelegate GetByType(SettingType settingType)
    {
        foreach(var item in m_DicGameMethod)
        {
            if(settingType == item.Key)
            {
                return item.Value;
            }
        }
        return null;
    }

    public override void OnShowWnd(WndData wndData)
    {
        InitWnd(wndData);
    }

    private void InitWnd(WndData wndData)
    {
            InitBtn();
            InitSetting(wndData);
            // Paired with the RemoveListener in OnHideWnd, so each show and hide cycle adds and
            // removes one subscription.
            Messenger<bool>.AddListener("Feedback", ShowFeedbackMark);
            m_FeedBack.gameObject.SetActive(GameSettingData.IsShowFeedback);
            ReadyShow = true;
    }

    private void InitBtn()
    {
        // The feedback and account buttons start hidden each time the window opens, and nothing
        // here shows them again.
        m_btnFeedback.SetActive(false);
        m_btnAccountMgr.SetActive(false);
        if (m_GameDownChk != null)
        {
            // The download tab is visible only when extra downloads are switched on and the
            // HideForIos function switch is off.
            m_GameDownChk.gameObject.SetActive(SystemSetting.IsExtraDownLoadOpened() 
                && !SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos));
        }
    }

    public override void OnHideWnd()
    {
        // Resets the tab so the next opening starts from Env unless ExData asks for another tab.
        m_CurrentType = SettingType.Env;
        base.StopCoroutine("InitWnd");
        Messenger.Broadcast("UI_AllGameSetting_UnloadAtlas");
        Messenger<bool>.RemoveListener("Feedback", ShowFeedbackMark);
    }

    private void InitSetting(WndData wndData)
    {
        SettingType setType = SettingType.Env;
        if (wndData != null && wndData.ExData != null)
            setType = (SettingType)(byte)wndData.ExData;

        var checkbox = GetCheckExtern(setType);
        // If the tab's checkbox is already checked, its handler is called directly with true to
        // show the panel; otherwise the checkbox is set checked instantly instead.
        if (checkbox.isChecked)
        {
            OnGameCheckDelegate onCheck = GetByType(setType);
            if (onCheck != null)
                onCheck(true);
        }
        else
            checkbox.CheckedInstantly = true;
    }

    private UICheckboxExtern GetCheckExtern(SettingType settingType)
    {
        switch (settingType)
        {
            case SettingType.Env:
                return m_GameEnvirementChk;
            case SettingType.Guide:
                return m_GameGuideChk;
            case SettingType.Down:
                return m_GameDownChk;
        }
        // Any type outside the three cases falls back to the environment checkbox.
        return m_GameEnvirementChk;
    }

    private void OnGameSetting(bool isChecked)
    {
        m_GameSetting.ShowGameSetting(isChecked);
        SetCurrentType(isChecked, SettingType.Env);
    }
    private void OnViewGuid(bool isChecked)
    {
        m_ViewGuid.ShowViewGuide(isChecked);
        SetCurrentType(isChecked, SettingType.Guide);
    }
    private void OnDownLoad(bool isChecked)
    {
        m_DownloadCtrl.ShowDownload(isChecked);
        SetCurrentType(isChecked, SettingType.Down);
    }

    /// <summary>
    /// Only a checked call updates the type, so unchecking leaves it as it was. For example,
    /// checking Guide and then unchecking Env keeps CurrentType at Guide.
    /// </summary>
    public void SetCurrentType(bool isChecked, SettingType settingType)
    {
        if (isChecked)
            m_CurrentType = settingType;
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
        // Broadcast after the window closes, so listeners can show the new-guide arrow again.
        Messenger.Broadcast("NewGuide_ShowGuideArrow");
    }

    private void OnClick_ExitGame()
    {
        MainLogic.OnPressEsc();
        UIMgr.CloseUI(this);
    }

    private void OnClick_Feedback()
    {
        PFeedbackLogic.ShowFeedback(ThirdData.m_AccountId, ThirdData.m_ServerId);
        // Clears the stored feedback flag before the window closes.
        GameSettingData.SetShowData(false);
        UIMgr.CloseUI(this);
    }

    private void OnClick_AccountMgr()
    {
        PUserLogic.ShowAccountMgr(ThirdPlatformFlag.s_PUID, CommonLogicData.MainPlayerID);
        UIMgr.CloseUI(this);
    }

    private void ShowFeedbackMark(bool isShow)
    {
        m_FeedBack.gameObject.SetActive(isShow);
    }

    private void OnClick_SwitchPlayer()
    {
        string str = SystemTips.GetTipsContent("All_SwitchPlayer");
        // The switch happens only after the player confirms; the "no" choice has no callback.
        TipsBoxControl.ShowYesNoTipsBox(str,
            new CallBKNoData(OnSwitchPlayer), null);
    }

    private void OnSwitchPlayer()
    {
        // The flag is set before the logout message is sent, so code reacting to the logout can
        // tell that a player switch is in progress.
        ThirdPlatformFlag.s_bSwitchPlayer = true;
        GameMsg_C2S_PlayerLogout msgLogout = new GameMsg_C2S_PlayerLogout();
        NetworkMgr.SendMsg(msgLogout);
        Debug.Log("============Message 6");
        PCommonLogic.SendPlatformMessage(PEventMessage.SwitchAccount);
    }

    private void OnClick_AccountInfo()
    {
        PCommonLogic.SendPlatformMessage(PEventMessage.UserCenter);
    }
}
