/*
 * Window for the one-yuan purchase offer, driven by server messages. Showing or refreshing it
 * starts loading the preview role, sets the title and asks the server for the current offer; the
 * info reply fills the description, reward pages and buy button, and loads the role again. Buying
 * runs a money check, a confirmation box, then a buy request; a successful reply shows the rewards
 * that were on display and either requests the next offer or closes the window, depending on the
 * type. A loading indicator stays up while the role loads and blocks the zoom view.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.OneYuan;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.OneYuan;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class OneYuanPurchaseUI : UIMenuWnd
{
    public override UIFlag UIID
    {
        get { return UIFlag.ui_oneyuan; }
    }
    
    [SerializeField]
    private UISprite m_spTitle_one = null;
    [SerializeField]
    private UISprite m_spTitle_three = null;
    [SerializeField]
    private UILabel m_lbDes = null;
    [SerializeField]
    private OneYuanUIRole m_Role = null;
    [SerializeField]
    private OneYuanPages m_pages = null;
    [SerializeField]
    private OneYuanRoleSmall m_smallRoleShow = null;
    [SerializeField]
    private OneYuanRoleBig m_bigRoleShow = null;
    [SerializeField]
    private GameObject m_goLoading = null;
    [SerializeField]
    private GameObject m_buyBtn = null;

    /// <summary>
    /// Rewards on display when the buy request was sent, shown in the reward window once the server
    /// accepts.
    /// </summary>
    private RewardItemAndMoney m_lastItems = null;

    void Start()
    {
        // Handlers are registered once here; OnShowWnd does not register them again.
        RegisterMsg();
    }

    public override void OnShowWnd(WndData wndData)
    {
        Init();

        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        Init();
        base.OnRefreshWnd();
    }

    public override void OnHideWnd()
    { 
        if (null != m_Role)
        {
            m_Role.Unload();
        }

        base.OnHideWnd();
    }

    #region Init
    private void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnitaryBuyStatus, OnUnitaryBuyStatus);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetUnitaryBuyInfoRes, OnGetUnitaryBuyInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnitaryBuy_BuyRes, OnUnitaryBuy_BuyRes);
    }

    private void Init()
    {
        RefreshRole();
        RefreshTitle();
        SendMsgToGetItemList();
    }
    #endregion

    #region UI
    private void ShowLoading(bool b)
    {
        UIUtils.SetActive(m_goLoading, b);
    }

    private bool IsShowLoading()
    {
        if (m_goLoading == null)
        {
            return false;
        }

        // The zoom button uses this to wait until the role finishes loading.
        return m_goLoading.activeInHierarchy;
    }
    #endregion

    #region Logic
    private void SendMsgToGetItemList()
    { 
        GameMsg_C2S_GetUnitaryBuyInfo msg = new GameMsg_C2S_GetUnitaryBuyInfo(OneYuanData.OneYuanType);
        NetworkMgr.SendMsg(msg);
    }

    private void SendBuyMsg()
    {
        // Captured before sending so the success reply can list what was bought.
        m_lastItems = OneYuanData.GetCurOneYuanShowItems();

        GameMsg_C2S_UnitaryBuy_Buy msg = new GameMsg_C2S_UnitaryBuy_Buy(OneYuanData.OneYuanType);
        NetworkMgr.SendMsg(msg); 
    }
    #endregion

    #region Refresh
    private void RefeshItems()
    {
        RefreshTitle();

        // Type None means nothing is left to buy: the finish text shows and the buy button is
        // hidden below.
        if (OneYuanData.OneYuanType == EUnitaryType.eUnitaryType_None)
        {
            UIUtils.LabelShow(m_lbDes, "OneYuanFinish");
        }
        else
        {
            // The tip key ends with the type's numeric value, e.g. a value of 1 gives
            // OneYuanNeed_1, filled with the price and money type text.
            UIUtils.LabelShow(m_lbDes, "OneYuanNeed_" + (byte)OneYuanData.OneYuanType, OneYuanData.MoneyValue.ToString(), OneYuanData.MoeyTypeStr);
        }

        if (null != m_pages)
        {
            m_pages.Pages = OneYuanData.GetCurOneYuanItems();
            m_pages.Refresh();
        }

        UIUtils.SetActive(m_buyBtn, OneYuanData.OneYuanType != EUnitaryType.eUnitaryType_None);
    }

    private void RefreshTitle()
    {
        UIUtils.SetActive<UISprite>(m_spTitle_one, OneYuanData.OneYuanType == EUnitaryType.eUnitaryType_One);
        UIUtils.SetActive<UISprite>(m_spTitle_three, OneYuanData.OneYuanType == EUnitaryType.eUnitaryType_Three);
    }

    private void RefreshRole()
    {
        // Loading stays visible until OnFinishLoadRole hides it, which needs the role and both
        // views to be set.
        ShowLoading(true);

        if (m_Role != null)
        {
            m_Role.Cloth = OneYuanData.GetOneYuanCurCloths();
            // Set before Load so completion is reported even if Load finishes synchronously.
            m_Role.OnFinishLoad = OnFinishLoadRole;
            m_Role.Load();
        }
    }
    #endregion

    #region Net
    private void OnUnitaryBuyStatus(GameMsgBase msg)
    {
        GameMsg_S2C_UnitaryBuyStatus realMsg = msg as GameMsg_S2C_UnitaryBuyStatus;

        string err = string.Empty;
        // A missing message or a type outside None..Three by byte value counts as a failure;
        // otherwise the offer is fetched again.
        if (realMsg == null || (byte)realMsg.m_nUnitaryType < (byte)EUnitaryType.eUnitaryType_None
            || (byte)realMsg.m_nUnitaryType > (byte)EUnitaryType.eUnitaryType_Three)
        {
            err = SystemTips.GetTipsContent("OneYuanSystemFailed");
        }
        if (!TryShowNotice(err))
        {
            SendMsgToGetItemList();
        } 
    }

    void OnGetUnitaryBuyInfoRes(GameMsgBase msg)
    {
        GameMsg_S2C_GetUnitaryBuyInfoRes realMsg = msg as GameMsg_S2C_GetUnitaryBuyInfoRes;

        string err = string.Empty;
        if (realMsg == null)
        {
            err = SystemTips.GetTipsContent("OneYuanSystemFailed");
        }
        else if (realMsg.m_nResult != 0)
        {
            // The result code is cast to the enum and its name used as the tip key; a code with no
            // named member gives its digits as the key.
            err = SystemTips.GetTipsContent(((EUnitaryBuyInfoRes)realMsg.m_nResult).ToString());
        }
        else
        {
            RefeshItems();
            // The role is loaded again with the clothes of the offer just received.
            RefreshRole();
        }

        TryShowNotice(err);
    }

    void OnUnitaryBuy_BuyRes(GameMsgBase msg)
    {
        GameMsg_S2C_UnitaryBuy_BuyRes realMsg = msg as GameMsg_S2C_UnitaryBuy_BuyRes;

        string err = string.Empty;
        if (realMsg == null)
        {
            err = SystemTips.GetTipsContent("OneYuanSystemFailed");
        }
        else if (realMsg.m_nResult != 0)
        {
            err = SystemTips.GetTipsContent(((EUnitaryBuy_BuyRes)realMsg.m_nResult).ToString());
        }
        else
        {
            string title = SystemTips.GetTipsContent("OneYuanTitle");
            string des = SystemTips.GetTipsContent("OneYuanBuySucNotice");
            byte timer = 8;
            RewardWithVipWndParam par = new RewardWithVipWndParam(title, des, timer);
            par.SetReward(new List<RewardItemAndMoney>() { m_lastItems });
            UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, par);

            // One and Three offers ask for the following offer; other types close the window.
            if (realMsg.m_type == EUnitaryType.eUnitaryType_One
                || realMsg.m_type == EUnitaryType.eUnitaryType_Three)
            {
                SendMsgToGetItemList();
            }
            else
            {
                HideUI();
            }
        }

        TryShowNotice(err);
    }
    #endregion

    #region Click
    void OnClickBuyBtn()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            // Too little money runs RequestRecharge and enough runs OnBeingSureToBuy; the two keys
            // are tip names passed for the shortage cases.
            PayUtility.CheckMoney(OneYuanData.MoneyType, player.RoleAttr, (uint)OneYuanData.MoneyValue, RequestRecharge, OnBeingSureToBuy, "OneYuanNotEnoughMBbind", "OneYuanNotEnoughGlodCoin");
        }
    }

    void OnBeingSureToBuy()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("OneYuanMakeSureToBuy", OneYuanData.MoneyValue.ToString(), OneYuanData.MoeyTypeStr), SendBuyMsg);
    }

    void RequestRecharge()
    {
        string str = string.Empty;
        // With recharge switched on the player is offered a recharge; otherwise only a notice is
        // shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge))
        {
            str = SystemTips.GetTipsContent("OneYuan_NotEnoughMB");
            string title = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(str, title, DoRecharge);
        }
        else
        {
            str = SystemTips.GetTipsContent("OneYuan_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    void OnClickBackBtn()
    {
        HideUI();
    }

    void OnClickZoomBtn()
    {
        // Ignored while the role loads, since the model is not ready to hand over.
        if (IsShowLoading())
        {
            return;
        }

        if (null != m_bigRoleShow && m_Role != null)
        {
            // The big view takes the same model; closing it refreshes the small view through
            // OnCloseBigShow.
            m_bigRoleShow.PlayerModel = m_Role.PlayerModel;
            m_bigRoleShow.OnClose = OnCloseBigShow;
            m_bigRoleShow.Refresh();
        }
    }
    #endregion

    void OnCloseBigShow()
    {
        if (null != m_smallRoleShow)
        {
            m_smallRoleShow.Refresh();
        }
    }

    void OnFinishLoadRole()
    {
        if (null != m_Role && null != m_bigRoleShow && null != m_smallRoleShow)
        {
            // A finished load goes to whichever view is visible, so an open zoom view shows the
            // new model.
            if (m_bigRoleShow.IsShowing)
            {
                m_bigRoleShow.PlayerModel = m_Role.PlayerModel;
                m_bigRoleShow.OnClose = OnCloseBigShow;
                m_bigRoleShow.Refresh();
            }
            else
            {
                m_smallRoleShow.PlayerModel = m_Role.PlayerModel;
                m_smallRoleShow.Refresh();
            }

            ShowLoading(false);
        }
    }

    #region Tool
    private void HideUI()
    {
        if (null != m_Role)
        {
            // Unloads the role model before closing, as OnHideWnd does.
            m_Role.Unload();
        }

        UIMgr.CloseUI(this);
    }

    private bool TryShowNotice(string err)
    {
        // Returns true when a notice was shown, letting OnUnitaryBuyStatus skip the refetch on
        // error.
        if (!string.IsNullOrEmpty(err))
        {
            TipsBoxMgr.ShowOKTipsBox(err);
            return true;
        }

        return false;
    }
    #endregion
}
