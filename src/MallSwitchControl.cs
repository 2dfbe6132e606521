/*
 * Drives the tab strip shared by the shop windows. InitMallSwitch records the owning window and
 * its UIFlag, ticks the matching tab and shows the shop's title. A tab click stores the target in
 * m_NextFlag, fires the menu FSM event and consumes any registered tip callback. When the current
 * window is the main mall, the click only broadcasts "MallSwitch_CloseMainMall", so a listener
 * must call OpenNextMall later; from any other shop, OpenNextMall runs at once. Every next window
 * opens with this window's previous-window id and current flag, and the special mall is also gated
 * by package type and a function switch.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

public class MallSwitchControl : MonoBehaviour
{
    [SerializeField] UILabel m_MallName;
    [SerializeField] UISprite m_LoadingSprite;
    [SerializeField] PlayMakerFSM m_BtnMenuFSM;
    [SerializeField] GameObject m_Blocking;
    [SerializeField] MallTypeBtn[] m_ChkArray;
    private UIFlag m_UIFlag;
    private UIWnd mUIWnd;
    /// <summary>
    /// Target chosen by the last tab click and read later by OpenNextMall.
    /// </summary>
    private UIFlag m_NextFlag;
    /// <summary>
    /// One-shot callback; it is cleared after its first call.
    /// </summary>
    private Callback m_CancelTips;
    private string m_ClickMenuEvents = "OnClickBtn";

    public void InitMallSwitch(UIWnd wnd)
    {
        mUIWnd = wnd;
        m_UIFlag = wnd.UIID;
        MallTypeBtn temp = null;       
        for (int i = 0; i < m_ChkArray.Length; i++)
        {
            temp = m_ChkArray[i];
            if(temp != null)
            {
                // Only the tab whose flag equals the owning window's flag is shown as checked.
                temp.SetChkState(temp.Flag == m_UIFlag);    //如果是当前ui就显示选中
            }            
        }
        SetMallName();
    }
    public void LoadingAni(bool isLoading)
    {
        // The blocking object appears along with the spinner, so input is covered while loading.
        m_LoadingSprite.gameObject.SetActive(isLoading);
        m_Blocking.SetActive(isLoading);
    }
    public void Register(Callback cancelTip)
    {
        m_CancelTips = cancelTip;
    }

    void CancelTips()
    {
        if (m_CancelTips != null)
        {
            m_CancelTips();
            m_CancelTips = null;
        }
    }
    void SetMallName()
    {        
        m_MallName.text = GetMallName();
    }

    /// <summary>
    /// 打开下一个ui，有可能打开比较耗时ui
    /// </summary>
    public void OpenNextMall()
    {
        // Flags without a case here do nothing.
        switch (m_NextFlag)
        {
            case UIFlag.ui_mall:
                UIMgr.ShowUISync(UIFlag.ui_mall, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            case UIFlag.ui_specialmall:
                SwitchToSpecialMall();
                break;
            case UIFlag.ui_dancegroupshop:
                UIMgr.ShowUISync(UIFlag.ui_dancegroupshop, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            case UIFlag.ui_lanternshop:
                UIMgr.ShowUISync(UIFlag.ui_lanternshop, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            case UIFlag.ui_starshow_mall:
                UIMgr.ShowUISync(UIFlag.ui_starshow_mall, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            case UIFlag.ui_clothdecompose:
                UIMgr.ShowUISync(UIFlag.ui_clothdecompose, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            default:
                break;
        }
    }

    #region UI事件
    void OnClickMainMallBtn()
    {
        SwitchSelectMall(UIFlag.ui_mall);
    }
    void OnClickSpecialMallBtn()
    {
        // A New package type cannot open the special mall; it shows the full-package download
        // prompt instead.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }
        SwitchSpecial();
    }
    void OnClickDanceGroupMallBtn()
    {
        SwitchSelectMall(UIFlag.ui_dancegroupshop);
    }
    void OnClickLanternMallBtn()
    {
        SwitchSelectMall(UIFlag.ui_lanternshop);
    }
    void OnClickStarShowMall()
    {
        SwitchSelectMall(UIFlag.ui_starshow_mall);
    }
    void OnClickMysteriousShop()
    {
        SwitchSelectMall(UIFlag.ui_clothdecompose);
    }
    #endregion

    void SwitchSpecial()
    {
        SwitchSelectMall(UIFlag.ui_specialmall);
    }

    void SwitchSelectMall(UIFlag tempFlag)       //优化播放动画
    {
        // Clicking the tab of the current shop does nothing.
        if (m_UIFlag != tempFlag)
        {
            m_NextFlag = tempFlag;
            OnClickMenuBtn();
            // Leaving the main mall waits for its close handling; the next shop is opened from
            // OpenNextMall afterwards.
            if (m_UIFlag == UIFlag.ui_mall)
            {
                Messenger.Broadcast("MallSwitch_CloseMainMall", MessengerMode.DONT_REQUIRE_LISTENER);
            }
            else
            {
                OpenNextMall();
            }
        }
        
    }
    /// <summary>
    /// 播放动画并回到列表选中menu
    /// </summary>
    void SwitchToSelectMall()
    {
        OnClickMenuBtn();
    }
    void OnClickMenuBtn()
    {
        m_BtnMenuFSM.SendEvent(m_ClickMenuEvents);
        CancelTips();
    }

    void ShowDownWholeTips()
    {
        // Yes/no box showing the package size; choosing yes runs PAutoUpdateLogic.DownloadPackage.
        TipsBoxMgr.ShowYesNoTipsBox(
            SystemTips.GetTipsContent("UpdateResource_DownWholeTips", string.Empty, CommonValue.PackageSize),
            PAutoUpdateLogic.DownloadPackage);
    }

    /// <summary>
    /// 获取相应的Name
    /// </summary>
    string GetMallName()
    {
        string result = null;
        if (m_UIFlag == UIFlag.ui_mall)
        {
            result = SystemTips.GetTipsContent("Switch_LianwuMall");
        }
        else if (m_UIFlag == UIFlag.ui_specialmall)
        {
            result = SystemTips.GetTipsContent("Switch_SpecialMall");
        }
        else if (m_UIFlag == UIFlag.ui_dancegroupshop)
        {
            result = SystemTips.GetTipsContent("Switch_DanceGroupMall");
        }
        else if (m_UIFlag == UIFlag.ui_lanternshop)
        {
            result = SystemTips.GetTipsContent("Switch_LanternMall");
        }
        else if (m_UIFlag == UIFlag.ui_clothdecompose)
        {
            result = SystemTips.GetTipsContent("Switch_DecomposeMall");
        }
        else
        {
            // Any flag not matched above, including ui_starshow_mall, gets the star-show title.
            result = SystemTips.GetTipsContent("Switch_StarShowMall");
        }

        return result;
    }

    /// <summary>
    /// 切换到活动商城
    /// </summary>
    void SwitchToSpecialMall()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        // Opens only when the SpecialMall function switch is on, otherwise an OK tip explains that
        // it is not open.
        bool isOpen = PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.SpecialMall);
        if (isOpen)
        {
            UIMgr.ShowUISync(UIFlag.ui_specialmall, mUIWnd.PreWndID, null, m_UIFlag);
        }
        else
        {
            string content=SystemTips.GetTipsContent("SpecialMall_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }


    /// <summary>
    /// Serializable so each tab's checkbox and target flag can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public class MallTypeBtn
    {
        [SerializeField] UICheckboxExtern m_Chk;
        [SerializeField] UIFlag m_UIFlag;

        public UIFlag Flag
        {
            get { return m_UIFlag; }
        }

        public void SetChkState(bool state)
        {
            if(m_Chk != null)
            {
                // Sets the checked state gradually rather than instantly; a missing checkbox is
                // skipped.
                m_Chk.CheckedGradually = state;
            }
        }
    }
}
