/*
 * Runs the activity center window: it asks the server for all activities, lists them, and shows
 * one detail panel per activity type. OnShowWnd stores the window parameter and sends the list
 * request. Start registers every server reply handler, and the success reply builds the list
 * through InitGiftList. Clicking an item hides every panel and shows the one matching its type.
 * Each claim or exchange request sends a message and blocks on its success or failure reply; the
 * handlers show a tip and re-initialise only the panel that is active, plus the list. A lazily
 * created preview player backs the full-size preview and is released when the window hides.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.ObjectPosition;

public class ActivityCenterUI_Control : UIWnd
{
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_activitycenter;
        }
    }
    /// <summary>
    /// Null until the first ShowFullPreview call creates the preview player.
    /// </summary>
    public PlayerBase PlayerPreview
    {
        get { return m_Player; }
    }
    [SerializeField]
    private ActivityItemListInit m_ActList;
    [SerializeField]
    private ActivityUI_ChargeRewardControl m_ChargeReward;
    [SerializeField]
    private ActivityUI_ItemRewardControl m_ItemReward;
    [SerializeField]
    private ActivityUI_HourlyOnlineControl m_HourlyOnline;
    [SerializeField]
    private ActivityUI_PlainTextControl m_PlainText;
    [SerializeField]
    private ActivityUI_OnLineTimeRewardControl m_OnLineTime;
    [SerializeField]
    private ActivityUI_ProprietaryControl m_proprietary;
    [SerializeField]
    private ActivityUI_SpendRewardControl m_SpendReward;
    [SerializeField]
    private ActivityUI_MallShare m_MallShare;
    [SerializeField]
    private ActivityUI_MedalUseMoney m_MedalUseMoney;
    [SerializeField]
    private ActivityUI_MedalBuyPackage m_MedalBuyPackage;
    [SerializeField]
    private ShareUI_StudioRewordControl m_StudioShare;
    
    [SerializeField]
    private ActivityUI_RedEnvelopeControl m_RedEnvelope;
    [SerializeField]
    private ActivityUI_ExpenseAndRechargeControl m_ExpenseAndRecharge;
    /// <summary>
    /// 旧玩家回归详细介绍
    /// </summary>
    [SerializeField]
    private ActivityUI_OldUserReturnControl m_OldUserReturn;
    /// <summary>
    /// 旧玩家邀请有效好友送大礼
    /// </summary>
    [SerializeField]
    private ActivityUI_OldUserShareControl m_OldUserShaerCtrl;
    #region 全尺寸预览
    /// <summary>
    /// Optional: ShowFullPreview and UnloadPreview skip it when null, and then no preview equip is
    /// requested.
    /// </summary>
    [SerializeField]
    private PlayerLoaderHelper m_PreviewCtrl;
    /// <summary>
    /// Optional: OnShowWnd and ShowFullPreview(style) check it for null before use.
    /// </summary>
    [SerializeField]
    private FullScreen_FullShowPlayer m_FullShow;
    /// <summary>
    /// Set only in OnShowWnd when ExData is an ActCenWndParam. OnRefreshWnd and OnGetActiveDataSuc
    /// read its m_ActType without a null check, so the window must first be shown with this
    /// parameter.
    /// </summary>
    private ActCenWndParam m_WndParam;
    /// <summary>
    /// Rebuilt on every InitGiftList so that HideAllContent can switch all detail panels off in one
    /// loop.
    /// </summary>
    private List<GameObject> m_ContentGroup = new List<GameObject>();  
    /// <summary>
    /// The position that RegistModelPosition returned when the preview player was created.
    /// UnloadPreview hands it back to UnRegistModelPosition; it stays zero until a preview is
    /// created.
    /// </summary>
    private Vector3 m_PostionCache = Vector3.zero;
    #endregion

    /// <summary>
    /// Only the online-time case of ShowActDetail reads this flag, and it clears it after use.
    /// OnRefreshWnd also clears it, so the jump happens at most once after each show that carries
    /// parameters.
    /// </summary>
    private bool m_NeedJump;    //是否需要跳转到指定界面? 
    /// <summary>
    /// Created once in ShowFullPreview and reused by later previews.
    /// </summary>
    private PlayerBase m_Player;

    /// <summary>
    /// Only a non-null ExData stores the parameter and starts the server request. The list itself
    /// is built later, when OnGetActiveDataSuc receives the reply. Without ExData, m_WndParam keeps
    /// its previous value.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            if (wndData.ExData != null)
            {
                m_WndParam = wndData.ExData as ActCenWndParam;
                m_NeedJump = true;/*首次进入时跳转到指定界面*/
                RequestActivity();
            }
        }
        if (m_FullShow != null)
        {
            // Runs on every show, whether or not parameters were passed.
            m_FullShow.Init();
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        // Releases the registered model position and unloads the preview player.
        UnloadPreview();
    }

    /// <summary>
    /// Rebuilds the list from the stored type without a new server request. It clears the jump flag
    /// first, so a refresh never repeats the initial jump.
    /// </summary>
    public override void OnRefreshWnd()
    {
        m_NeedJump = false;
        InitGiftList(m_WndParam.m_ActType);

        ReadyShow = true;
    }

    /// <summary>
    /// 向服务器请求当前活动列表
    /// </summary>
    public void RequestActivity()
    {
        // OnGetActiveDataSuc or OnGetActiveDataFail, registered in Start, handles the reply; the
        // wait ends on either message type.
        GameMsg_C2S_GetAllActivitiesInfo msg = new GameMsg_C2S_GetAllActivitiesInfo();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, GameMsgType.MSG_S2C_GetAllActivitiesInfoFail });
    }

    /// <summary>
    /// 请求当前充值活动道具
    /// </summary>
    /// <param name="index"></param>
    public void RequestGetChargeReward(byte index)
    {
        // The index is sent as the reward tier m_nLevel. The reply goes to OnGetChargeRewardSuc or
        // OnGetChargeRewardFail.
        GameMsg_C2S_GetCumulativeRechargeReward msg = new GameMsg_C2S_GetCumulativeRechargeReward() { m_nLevel = index };
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail });
    }

    /// <summary>
    /// 请求当前消费活动道具
    /// </summary>
    /// <param name="index"></param>
    public void RequestGetSpendReward(byte index)
    {
        // Same pattern as the charge reward; the reply goes to OnGetSpendRewardSuc or
        // OnGetSpendRewardFail.
        GameMsg_C2S_GetCumulativeSpendReward msg = new GameMsg_C2S_GetCumulativeSpendReward() { m_nLevel = index };
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail });
    }

    /// <summary>
    /// 请求青春精彩活动道具
    /// </summary>
    /// <param name="index"></param>
    public void RequestGetSpendForMedalReward(byte index)
    {
        GameMsg_C2S_GetCumulativeSpendForMedalReward msg = new GameMsg_C2S_GetCumulativeSpendForMedalReward() { m_nLevel = index };
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail});
    }

    public void RequestBuyItemGotMedalReward(byte index)
    {
        // Unlike the other claim requests, this one sends the index in m_nIndex.
        GameMsg_C2S_RequestBuyItemGotMedalReward msg = new GameMsg_C2S_RequestBuyItemGotMedalReward() { m_nIndex = index };
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail });
    }

    /// <summary>
    /// 请求道具兑换
    /// </summary>
    /// <param name="index"></param>
    public void RequestGetItemReward(byte index)
    {
        // The reply goes to OnGetItemRewardSuc or OnGetItemRewardFail.
        GameMsg_C2S_ExchangeItem msg = new GameMsg_C2S_ExchangeItem() { m_nLevel = index };
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_ExchangeItemSuc, GameMsgType.MSG_S2C_ExchangeItemFail });
    }

    /// <summary>
    /// 请求领取在线奖励
    /// </summary>
    public void RequestGetOnLineTimeReward()
    {
        GameMsg_C2S_GetOnlineReward msg = new GameMsg_C2S_GetOnlineReward();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetOnlineRewardSuc, GameMsgType.MSG_S2C_GetOnlineRewardFail });
    }

    /// <summary>
    /// 领取每日充值或者消费奖励
    /// </summary>
    /// <param name="index">领奖档次</param>
    public void RequestGetDailyRechargeSpendReward(int index)
    {
        // Success and failure arrive in one result message, so only that type is awaited.
        // OnGetRechargeSpendRewardSun reads its m_nError.
        GameMsg_C2S_RequestGetDailyRechargeSpendReward msg = new GameMsg_C2S_RequestGetDailyRechargeSpendReward() { m_nIndex = index};
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult
        });
    }

    /// <summary>
    /// 请求当前专属礼包
    /// </summary>
    public void RequestGetProprietaryReward()
    {
    }


    /// <summary>
    /// 打开全尺寸预览窗体
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <param name="style"></param>
    /// <param name="loadOther"></param>
    public void ShowFullPreview(CItemInfo itemInfo, PlayerStyleType style, CallbackReturn<System.Collections.IEnumerator> loadOther)
    {
        // The preview player copies gender and skin colour from the main player. When there is no
        // main player or no role attributes, it falls back to a boy with skin colour 0.
        if (m_Player == null)
        {
            BriefAttr attr = new BriefAttr();
            attr.m_strRoleName = "PreviewModelActivityCenter";
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleAttr != null)
            {
                attr.m_bIsBoy = mainPlayer.RoleAttr.IsBoy;
                attr.m_nSkinColor = mainPlayer.RoleAttr.SkinColor;
            }
            else
            {
                attr.m_bIsBoy = true;
                attr.m_nSkinColor = 0;
            }
            m_Player = PlayerManager.CreateLogic(attr, true, null, null);
            // The registered position is cached so that UnloadPreview can release exactly the same
            // slot.
            m_Player.cachedTransform.position = m_PostionCache = ObjectPositionData.RegistModelPosition();
        }
        // Without a preview controller the player is still created, but nothing is shown or
        // equipped.
        if (m_PreviewCtrl != null)
        {
            ShowFullPreview(style);
            // The single item is wrapped in a one-element array, and loadOther is passed through
            // to the equip request.
            m_PreviewCtrl.RequestPreviewEquip(m_Player, loadOther, new CItemInfo[] { itemInfo });
        }
    }

    public void ShowFullPreview(PlayerStyleType style)
    {
        if (m_FullShow != null)
        {
            // m_Player is used without a check, so this overload relies on the preview player
            // already existing. Inactive children are included in the search.
            PlayMakerFSM[] pay = m_Player.GetComponentsInChildren<PlayMakerFSM>(true);
            List<PlayMakerFSM> temp = new List<PlayMakerFSM>();
            // GlobalFunc.CollectPlayMaker fills temp from the components using the "_ShowTime"
            // key; the result configures the full-screen show-time area.
            GlobalFunc.CollectPlayMaker(pay, temp, "_ShowTime");
            m_FullShow.InitShowTimeArea(temp);
            AllPlayBase player = new AllPlayBase(m_Player, null);
            // UnloadPreview is handed to the full-screen view as its callback.
            m_FullShow.ShowPlayer(player, UnloadPreview, style, 1);
        }
    }



    /// <summary>
    /// 界面初始化礼品列表
    /// </summary>
    /// <param name="type">刷新列表后自动选中第一项，并且用来在界面UI上显示相关信息</param>
    private void InitGiftList(byte type)
    {
        // Order matters: the group is rebuilt before it is hidden, and only then is the list
        // initialised with the requested type.
        SetContentGroup();
        HideAllContent();
        m_ActList.InitActivityItemList(type);             
    }

    /// <summary>
    /// 只刷新列表
    /// </summary>
    private void RefreshActItemList()
    {
        m_ActList.RefreshActivityItemList();
    }

    /// <summary>
    /// 只刷新充值奖励UI
    /// </summary>
    private void RefreshChargeReward()
    {
        // Each Refresh method re-initialises its panel only while that panel is active. It passes
        // false, where ShowActDetail passes true on first display.
        if (m_ChargeReward.gameObject.activeSelf)
        {
            m_ChargeReward.InitChargeReward(false);
        }
    }

    /// <summary>
    /// 只刷新消费奖励UI
    /// </summary>
    private void RefreshSpendReward()
    {
        if (m_SpendReward.gameObject.activeSelf)
        {
            m_SpendReward.InitSpendReward(false);
        }
    }

    /// <summary>
    /// 只刷新道具兑换UI
    /// </summary>
    private void RefreshItemReward()
    {
        if (m_ItemReward.gameObject.activeSelf)
        {
            m_ItemReward.InitItemReward(false);
        }
    }

    /// <summary>
    /// 只刷新在线奖励UI
    /// </summary>
    private void RefreshOnLineTimeReward()
    {
        if (m_OnLineTime.gameObject.activeSelf)
        {
            m_OnLineTime.InitOnLineReward(false, false);
        }
    }

    /// <summary>
    /// 只刷新消费充值奖励UI
    /// </summary>
    private void RefreshRechargeReward()
    {
        if (m_ExpenseAndRecharge.gameObject.activeSelf)
        {
            m_ExpenseAndRecharge.Init(false);
        }
    }

    void Start()
    {
        // Each server reply this window reacts to is registered here once, in Start.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnGetActiveDataSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoFail, OnGetActiveDataFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, OnGetChargeRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail, OnGetChargeRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCumulativeRechargeNum, OnChangeChargeGroundTotal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeItemSuc, OnGetItemRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeItemFail, OnGetItemRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardFail, OnGetRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetProprietaryRewardResult, OnProprietaryActivityRewardResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, OnGetSpendRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail, OnGetSpendRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult, OnGetRechargeSpendRewardSun);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState, OnSynRechargeSpendRewardState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PlayerReturnShareResult, OnShareSuccess);
    }

    private void SetContentGroup()
    {
        // Clearing first stops repeated InitGiftList calls from adding duplicate entries.
        m_ContentGroup.Clear();
        m_ContentGroup.Add(m_ChargeReward.gameObject);
        m_ContentGroup.Add(m_ItemReward.gameObject);
        m_ContentGroup.Add(m_HourlyOnline.gameObject);
        m_ContentGroup.Add(m_PlainText.gameObject);
        m_ContentGroup.Add(m_OnLineTime.gameObject);
        m_ContentGroup.Add(m_proprietary.gameObject);
        m_ContentGroup.Add(m_SpendReward.gameObject);
        m_ContentGroup.Add(m_MallShare.gameObject);
        m_ContentGroup.Add(m_StudioShare.gameObject);
        m_ContentGroup.Add(m_MedalUseMoney.gameObject);
        m_ContentGroup.Add(m_MedalBuyPackage.gameObject);
        m_ContentGroup.Add(m_RedEnvelope.gameObject);
        m_ContentGroup.Add(m_ExpenseAndRecharge.gameObject);
        m_ContentGroup.Add(m_OldUserReturn.gameObject);
        m_ContentGroup.Add(m_OldUserShaerCtrl.gameObject);
    }

    /// <summary>
    /// 隐藏所有活动界面
    /// </summary>
    private void HideAllContent()
    {
        int count = m_ContentGroup.Count;
        for (int i = 0; i < count; i++)
        {
            // A missing panel reference would throw here, because no entry is null-checked.
            m_ContentGroup[i].SetActive(false);
        }
    }

    private void OnClickActItem(GameObject go)
    {
        if (go != null)
        {
            ActivityItem script = go.GetComponent<ActivityItem>();
            if (script != null)
            {
                // The detail panel is shown whether or not the item was already read.
                ShowActDetail(script.m_ActInfo);
            }
            // Marking as read happens once per item: the flag is set, the icon refreshed, a
            // refresh is broadcast, and the server is told the activity type. A second click skips
            // all of this because m_hasRead is already true.
            if (script != null && !script.m_ActInfo.m_hasRead)
            {
                script.m_ActInfo.m_hasRead = true;
                script.RefreshNotReadIcon();
                PrideLor.Client.Common.Messengers.Messenger.Broadcast("ACTIVITY_CONTROL_UI_REFRESH_ACTIVITY");
                GameMsg_C2S_ReadActivity msg = new GameMsg_C2S_ReadActivity() { m_nType = script.m_ActInfo.m_ActivityType };
                NetworkMgr.SendMsg(msg);
            }
        }
    }

    private void OnClickReturn()
    {
        UIMgr.CloseUI(this);
    }

    private void OnClickRecharge()
    {
        // Recharge needs both the function switch and the charge setting. Otherwise a "not open"
        // tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            // With the first-recharge offer open, a player who has already recharged goes straight
            // to recharge. A player who has not, or a missing main player, gets the first-recharge
            // window instead.
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                if (mainPlayer != null && mainPlayer.RoleAttr.HasFirstReCharge)
                {
                    MainLogic.RequestRecharge();
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.ui_firstrecharge, UIID);
                }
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
    private void OnClickShop()
    {
        if (CSceneBehaviour.Current != null)
        {
            // The mall is reached only from a WorldScene, entering the mall building with the
            // activity windows as return targets. With no current scene behaviour, nothing
            // happens.
            WorldScene worldScene = CSceneBehaviour.Current.CurScene as WorldScene;
            if (worldScene != null)
            {
                worldScene.EnterBuilding(UIFlag.ui_mall, UIFlag.ui_activitycenter, UIFlag.ui_activity);
            }
            else
            {
                Debug.LogError("ActivityCenterUI_Control.OnClickShop worldScene can not be null");
            }
        }
    }

    /// <summary>
    /// 显示各个活动的详细信息
    /// </summary>
    /// <param name="info"></param>
    private void ShowActDetail(AllActivityInfo info)
    {
        // Hiding happens before the null check, so a null info or an unmatched type leaves every
        // panel hidden.
        HideAllContent();
        if (info == null)
        {
            Debug.Log("Show Activity Detail Error: info is null");
            return;
        }
        // The activity type is a byte compared with the ActivityType values cast to byte.
        switch (info.m_ActivityType)
        {
            case (byte)ActivityType.Activity_ChargeReward:
                m_ChargeReward.gameObject.SetActive(true);
                m_ChargeReward.InitChargeReward(true);
                break;
            case (byte)ActivityType.Activity_ItemReward:
                m_ItemReward.gameObject.SetActive(true);
                m_ItemReward.InitItemReward(true);
                break;
            case (byte)ActivityType.Activity_HourlyOnline:
                m_HourlyOnline.gameObject.SetActive(true);
                m_HourlyOnline.InitHourlyOnline(true);
                break;
            case (byte)ActivityType.Activity_PlainText:
                m_PlainText.gameObject.SetActive(true);
                m_PlainText.InitItemReward();
                break;
            case (byte)ActivityType.Activity_OnLineTime:
                m_OnLineTime.gameObject.SetActive(true);
                // The online-time panel receives the pending jump flag, which is then cleared so
                // the jump happens only once.
                m_OnLineTime.InitOnLineReward(true, m_NeedJump);
                m_NeedJump = false;
                break;
            case (byte)ActivityType.Activity_Proprietary:
                m_proprietary.gameObject.SetActive(true);
                m_proprietary.InitActivityInfo();
                break;
            case (byte)ActivityType.Activity_SpendReward:
                m_SpendReward.gameObject.SetActive(true);
                m_SpendReward.InitSpendReward(true);
                break;
            case (byte)ActivityType.Activity_MallShare:
                m_MallShare.gameObject.SetActive(true);
                m_MallShare.InitChargeReward(true);
                break;
            case (byte)ActivityType.Activity_StudioShare:                   /**< 工作室分享好友抱US团 */
                m_StudioShare.gameObject.SetActive(true);
                m_StudioShare.InitChargeReward(true);
                break;
            case (byte)ActivityType.Activity_SpendMedalReward:               /**< 青春的舞动 */
                m_MedalUseMoney.gameObject.SetActive(true);
                m_MedalUseMoney.InitMedalUseMoney();
                break;
            case (byte)ActivityType.Activity_MedalBuyPackage:               /**< 青春的范儿 */
                m_MedalBuyPackage.gameObject.SetActive(true);
                m_MedalBuyPackage.InitMedalBuyPackage();
                break;
            case (byte)ActivityType.Activity_RedEnvelope:                   /**< 幸运红包 */
                m_RedEnvelope.gameObject.SetActive(true);
                m_RedEnvelope.InitRedEnvelope();
                break;
            case (byte)ActivityType.Activity_ExpenseAndRecharge:       /**< 消费充值送装备 */
                m_ExpenseAndRecharge.gameObject.SetActive(true);
                m_ExpenseAndRecharge.Init(true);
                break;
            case (byte)ActivityType.Activity_OldUserReturn:
                m_OldUserReturn.gameObject.SetActive(true);
                // The two old-user panels are fed from data held in AllActivityData, not from the
                // clicked item.
                m_OldUserReturn.InitData(AllActivityData.m_OldUserReturnInfo);
                break;
            case (byte)ActivityType.Activity_InviteShare:
                m_OldUserShaerCtrl.gameObject.SetActive(true);
                m_OldUserShaerCtrl.InitData(AllActivityData.m_OldUserInviteShareInfo);
                break;
            default:
                break;
        }
    }


    private void OnGetActiveDataSuc(GameMsgBase msg)
    {
        // The list is built only after the server returns activity data, using the type stored in
        // OnShowWnd.
        InitGiftList(m_WndParam.m_ActType);
    }

    private void OnGetActiveDataFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetAllActivitiesInfoFail temp = msg as GameMsg_S2C_GetAllActivitiesInfoFail;
        if (temp != null)
        {
            TipsBoxMgr.ShowOKTipsBox(temp.m_strError);
        }
    }


    private void OnGetChargeRewardSuc(GameMsgBase msg)
    {
        string tip = SystemTips.GetTipsContent("ChargeReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(tip);
        // After a claim, the active panel refreshes first and then the list.
        RefreshChargeReward();
        RefreshActItemList();
    }

    private void OnGetChargeRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeRechargeRewardFail temp = msg as GameMsg_S2C_GetCumulativeRechargeRewardFail;
        if (temp != null)
        {
            TipsBoxMgr.ShowOKTipsBox(temp.m_strError);
        }
    }

    private void OnGetSpendRewardSuc(GameMsgBase msg)
    {
        string tip = SystemTips.GetTipsContent("SpendReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(tip);
        RefreshSpendReward();
        RefreshActItemList();
    }

    private void OnGetSpendRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeSpendRewardFail temp = msg as GameMsg_S2C_GetCumulativeSpendRewardFail;
        if (temp != null)
        {
            TipsBoxMgr.ShowOKTipsBox(temp.m_strError);
        }
    }

    /// <summary>
    /// A server push of the new cumulative charge total refreshes only the charge panel.
    /// </summary>
    private void OnChangeChargeGroundTotal(GameMsgBase msg)
    {
        RefreshChargeReward();
    }


    private void OnGetItemRewardSuc(GameMsgBase msg)
    {
        string tip = SystemTips.GetTipsContent("ItemReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(tip);
        RefreshItemReward();
        RefreshActItemList();
    }

    private void OnGetItemRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_ExchangeItemFail temp = msg as GameMsg_S2C_ExchangeItemFail;
        if (temp != null)
        {
            TipsBoxMgr.ShowOKTipsBox(temp.m_strError);
        }
    }

    private void OnGetRewardSuc(GameMsgBase msg)
    {
        RefreshOnLineTimeReward();
        RefreshActItemList();
    }

    private void OnGetRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetOnlineRewardFail script = msg as GameMsg_S2C_GetOnlineRewardFail;
        if (script != null)
        {
            // Here the failure text is used as a tips key, unlike the other failure handlers,
            // which display m_strError directly.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(script.m_strErr));
        }
    }

    private void OnGetRechargeSpendRewardSun(GameMsgBase msg)
    {
        GameMsg_S2C_GetDailyRechargeSpendRewardResult script = msg as GameMsg_S2C_GetDailyRechargeSpendRewardResult;
        // Only m_nError 0 shows a tip and refreshes. Other values are ignored here. The cast
        // result is used without a null check.
        if (script.m_nError == 0)
        {
            string tip = SystemTips.GetTipsContent("DailyRechargeSpendReward_Txt");
            TipsBoxMgr.ShowOKTipsBox(tip);
            RefreshRechargeReward();
            RefreshActItemList();
        }
    }

    private void OnSynRechargeSpendRewardState(GameMsgBase msg)
    {
        GameMsg_S2C_SynDailyRechargeSpendRewardState script = msg as GameMsg_S2C_SynDailyRechargeSpendRewardState;
        if (script != null)
        {
            // A state sync only refreshes the list, not any panel.
            RefreshActItemList();
        }
    }
    /*分享通联消息处理接口*/
    private void OnShareSuccess(GameMsgBase msg)
    {
        GameMsg_S2C_PlayerReturnShareResult script = msg as GameMsg_S2C_PlayerReturnShareResult;
        if (script != null)
        {
            if (script.m_nError == 0)
            {
                // The tips template builds the URL from the main player ID, the platform name
                // "android" (the Android enum value lower-cased), and the last server ID. The URL
                // is then opened outside the game.
                string pt = Phone_OS.Android.ToString().ToLower();
                string pUrl = SystemTips.GetTipsContent("Activity_OldUserUrl", CommonLogicData.MainPlayerID, pt, PlayerSetting.LastServerID);
                Application.OpenURL(pUrl);
            }
            else
            {
                // The error code selects the tip key; for example, m_nError 3 reads
                // "OldUserShareError_3".
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("OldUserShareError_" + script.m_nError));
            }
        }
    }

    private void OnProprietaryActivityRewardResult(GameMsgBase msg)
    {
    }

    #region 屏蔽模型相关

    /// <summary>
    /// 卸载随机预览模型
    /// </summary>
    private void UnloadPreview()
    {
        // Releases the position cached when the preview player was created; it is still zero if no
        // preview was ever created.
        ObjectPositionData.UnRegistModelPosition(m_PostionCache);
        if (m_PreviewCtrl != null)
        {
            m_PreviewCtrl.UnLoadPlayer();
        }
    }

    #endregion
}
