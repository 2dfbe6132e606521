using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SystemSetting;

/// <summary>
/// The activity and announcement window: the gift-code panel, the announcement tab with its links
/// to the mall and to top-up, and the way into the activity center. A gift code's reply shows its
/// reward, or the server's error.
/// </summary>
public class ActivityUI_Control : UIWnd
{
    [SerializeField]
    private AnnounTab m_AnnounTab;
    [SerializeField]
    private GiftExchange m_GiftExchange;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_activity; }
    }

    /// <summary>
    /// Opens on the gift-code panel with the code info the server sent at login; the announcement
    /// tab stays closed until it is asked for.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        m_AnnounTab.gameObject.SetActive(false);
        m_GiftExchange.InitActivityInfo();
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ItemAwardSuc, OnItemAwardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ItemAwardFail, OnItemAwardFail);
    }

    private void OnItemAwardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ItemAwardSuc res = msg as GameMsg_S2C_ItemAwardSuc;
        if (res != null)
        {
            RewardWndParam param = new RewardWndParam();
            if (res.m_nItemID > 0)
            {
                RewardItemElem item = new RewardItemElem();
                item.m_nItemID = (uint)res.m_nItemID;
                item.m_nCount = (ushort)res.m_nItemCount;
                param.m_ListRewardElem.Add(item);
            }
            if (res.m_nMoney > 0)
            {
                param.AddMoney(Money_Type.GoldCoin, (uint)res.m_nMoney);
            }
            if (res.m_nBindMoney > 0)
            {
                param.AddMoney(Money_Type.MBbind, (uint)res.m_nBindMoney);
            }
            UIMgr.ShowUISync(UIFlag.ui_reward, UIID, param);
        }
    }

    private void OnItemAwardFail(GameMsgBase msg)
    {
        GameMsg_S2C_ItemAwardFail res = msg as GameMsg_S2C_ItemAwardFail;
        if (res != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError));
        }
    }

    /// <summary>
    /// 打开公告页签
    /// </summary>
    private void OnClickAnnounce()
    {
        m_AnnounTab.gameObject.SetActive(true);
        m_AnnounTab.InitAnnounceList(0);
    }

    /// <summary>
    /// Opens the activity center on the first activity of the list; closing it comes back here.
    /// </summary>
    private void OnClickActivityCenter()
    {
        ActCenWndParam param = new ActCenWndParam();
        if (AllActivityData.m_AllActList.Count > 0 && AllActivityData.m_AllActList[0] != null)
        {
            param.m_ActType = AllActivityData.m_AllActList[0].m_ActivityType;
        }
        UIMgr.ShowUISync(UIFlag.ui_activitycenter, UIID, param, UIID);
    }

    /// <summary>
    /// The announcement's mall link: the mall opens through the world scene's building entry.
    /// </summary>
    private void OnClickHyperMall()
    {
        WorldScene worldScene = CSceneBehaviour.Current != null ? CSceneBehaviour.Current.CurScene as WorldScene : null;
        if (worldScene != null)
        {
            worldScene.EnterBuilding(UIFlag.ui_mall, UIID);
        }
        else
        {
            Debug.LogError("ActivityUI_Control.OnClickHyperMall worldScene can not be null");
        }
    }

    /// <summary>
    /// The announcement's top-up link: the first top-up window while the player has not topped up
    /// and it is on, else the top-up itself; both need top-up to be open.
    /// </summary>
    private void OnClickHyperRecharge()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (SystemManager.SysMgr.m_FirstRechargeOpen && (mainPlayer == null || !mainPlayer.RoleAttr.HasFirstReCharge))
            {
                UIMgr.ShowUISync(UIFlag.ui_firstrecharge, UIID);
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    private void OnClickReturn()
    {
        UIMgr.CloseUI(this);
    }
}
