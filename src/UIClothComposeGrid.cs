/*
 * Runs the exchange tab of the decompose window. The list it shows comes from
 * ClothDecomposeData.Compose and is rebound each time the server's store-info sync arrives.
 * Refreshing the grid resets the countdown display and requests store info, asking for config only
 * when none is held yet. While enabled, two per-second callbacks drive the refresh countdown,
 * which closes the window when it runs out, and a ten-second swap between the countdown and the
 * remaining-count hint. Exchanges and refreshes pass through confirm boxes before a message is
 * sent.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

/// <summary> 奇遇衣柜兑换区 </summary>
public class UIClothComposeGrid : UIClothDecomposeGridBase
{
    [SerializeField]
    private CreatePrefab m_PrefabExchangeDetial;
    [SerializeField]
    private UILabel m_LblCD;
    [SerializeField]
    private UILabel m_LblRefreshCount;
    [SerializeField]
    private UILabel m_NumberTipsLbl;
    [SerializeField]
    private GameObject m_CDObj;
    private ShopExchangeDetial m_ExchangeDetail;
    /// <summary>
    /// Counts ticks since the last tips swap and goes back to 0 on every tenth tick.
    /// </summary>
    private UInt32 m_NumberCD = 0;
    /// <summary>
    /// True while the countdown object shows and the count tip is hidden; ShowTipsByTime flips it.
    /// </summary>
    private bool m_IsShowCD = false;

    public override ESerchUIUseAddress SerchUIUseAddress { get { return ESerchUIUseAddress.MysticalStore; } }

    /// <summary> 每页大小、分页控件 </summary>
    protected override IItemFilter ItemFilter
    {
        get
        {
            return TempItemFilter;
        }
    }
    /// <summary>兑换物品确认界面</summary>
    private ShopExchangeDetial ExchangeDetail
    {
        get
        {
            // The panel is created lazily on first use; if creation fails, the prefab holder is
            // released and null is returned, so a later access tries again.
            if (m_ExchangeDetail == null && m_PrefabExchangeDetial != null)
            {
                m_ExchangeDetail = m_PrefabExchangeDetial.CreateItemPrefab<ShopExchangeDetial>();
                // The confirm callback is wired once, on creation, so every confirmed exchange
                // goes through OnConfirmExchange.
                if (m_ExchangeDetail != null)
                    m_ExchangeDetail.ConfirmExchangeCB = OnConfirmExchange;
                else
                {
                    m_PrefabExchangeDetial.ReleaseItem();
                    Debug.LogError("UIClothComposeGrid.ExchangeDetail m_PrefabExchangeDetial create prefab fail");
                }
            }
            return m_ExchangeDetail;
        }
    }
    /// <summary> 每页大小、分页控件 </summary>
    private ItemFilter<CMysteriousShopConfig> TempItemFilter
    {
        get
        {
            return ClothDecomposeData.Compose;
        }
    }
    #region Unity的Hook函数
    void Start()
    {
        // The network handlers are added once in Start, while the per-second callbacks below
        // follow OnEnable and OnDisable.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeMysticalItemResult, OnExchangeMysticalItemResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMysticalStoreInfo, OnSyncMysticalStoreInfo);
    }
    #endregion
    #region UIWindow Hook函数
    protected override void OnEnable()
    {
        base.OnEnable();
        // Both timers tick only while the grid is enabled; OnDisable removes the same pair.
        UpdateMgr.Instance.RegisterUpdatePerSecond(OnCD);
        UpdateMgr.Instance.RegisterUpdatePerSecond(OnRefreshTextCD);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UpdateMgr.Instance.UnRegisterUpdatePerSecond(OnCD);
        UpdateMgr.Instance.UnRegisterUpdatePerSecond(OnRefreshTextCD);
    }
    #endregion
    #region 外部可调用的函数
    /// <summary>
    /// A reused time formatter for the countdown label; RefreshGrid sets it to zero until store
    /// info arrives.
    /// </summary>
    private GameTime m_GT = new GameTime();
    // 刷新时间
    private void OnCD(uint unixTime)
    {
        if (ClothDecomposeData.HasComposeConfig)
        {
            // The >= check keeps the unsigned subtraction from wrapping; for example,
            // NextRefreshTime 1000 and unixTime 940 give 60 seconds left, and equal times give
            // zero.
            if (ClothDecomposeData.NextRefreshTime >= unixTime)
            {
                m_GT.UpdateTime(ClothDecomposeData.NextRefreshTime - unixTime);
                UIUtils.LabelShow(m_LblCD, m_GT.ToString());
            }
            else
            {
                // 自动刷新
                UpdateMgr.Instance.UnRegisterUpdatePerSecond(OnCD);
                // OnCD is removed before the box shows, so the box appears once per expiry instead
                // of every second until OnEnable registers it again.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothCompose_AutoRefresh"), () =>
                {
                    if(m_MainCtrl != null)
                        m_MainCtrl.PreWndID = UIFlag.none;
                    UIMgr.CloseUI(m_MainCtrl);
                });
            }
        }
    }
    private void OnRefreshTextCD(uint unixTime)
    {
        m_NumberCD++;
        // Ticks 1 to 9 only count; on tick 10 the tip swaps if RateLeftCount is positive, and the
        // counter then restarts from 0.
        if(m_NumberCD % 10 == 0)
        {
            if (ClothDecomposeData.RateLeftCount > 0)
                ShowTipsByTime();
            m_NumberCD = 0;
        }
    }
    private void ShowTipsByTime()
    {
        // Each call flips which of the two is visible; RefreshGrid sets the flag to false first,
        // so its call ends with the countdown showing.
        m_IsShowCD = !m_IsShowCD;
        UIUtils.SetActive(m_CDObj, m_IsShowCD);
        UIUtils.SetActive(m_NumberTipsLbl, !m_IsShowCD);
    }
    public override void CloseGrid()
    {
        // This uses the field, not the ExchangeDetail property, so closing never creates the
        // panel.
        UIUtils.SetActive(m_ExchangeDetail, false);
        ClothDecomposeData.ClearOldComposeList();
        base.CloseGrid();
    }
    public override void RefreshGrid()
    {
        // The label shows zero until a sync arrives and OnCD takes over.
        m_GT.UpdateTime(0);
        UIUtils.LabelShow(m_LblCD, m_GT.ToString());
        m_IsShowCD = false;
        ShowTipsByTime();
        // Config is requested only while ClothDecomposeData holds none.
        SendGetMysticalStoreInfoMsg(!ClothDecomposeData.HasComposeConfig);
    }
    public override void RefreshState()
    {
        if (m_Grid != null)
            m_Grid.RefreshState();
    }
    #endregion
    #region UIClothDecomposeGridBase 的抽象方法
    protected override void OnDataChanged()
    {
        // Called on each store-info sync: it updates the refresh count and rebinds the grid to the
        // filter's current list, passing this grid as the controller object.
        UIUtils.LabelShow(m_LblRefreshCount, ClothDecomposeData.LeftRefreshCount);
        if (m_Grid != null)
        {
            m_Grid.RefreshGrid(TempItemFilter.CurrentList, this);
        }
    }
    #endregion
    #region 子项回调
    public void OnExchangeIntm(CMysteriousShopConfig config)
    {
        ShopExchangeDetial detail = ExchangeDetail;
        if (detail != null && config != null)
        {
            detail.gameObject.SetActive(true);
            // The second and third arguments are 0 and MallType.Max. The tip is built only when
            // the config limits exchanges; for example, 1 already exchanged of 3 fills the tip
            // with 1 and 3, while a limit of 0 passes null.
            detail.InitExchangeDetial(
                config,
                0,
                MallType.Max,
                config.m_nExchangeCount > 0 ? SystemTips.GetTipsContent("ClothCompose_ExchangeTips", config.m_nAlreadyExchangeCount, config.m_nExchangeCount) : null);
        }
        else
        {
            Debug.LogError("UIClothComposeGrid.OnExchangeIntm config or detail can not be null");
        }
    }
    #endregion
    #region 消息接收
    private void OnSyncMysticalStoreInfo(GameMsgBase Msg)
    {
        // Store data is read from ClothDecomposeData, not from the message; when no config is
        // held, only a warning is logged.
        if (ClothDecomposeData.HasComposeConfig)
        {
            OnDataChanged();
            UIUtils.LabelShow(m_NumberTipsLbl, "ClothCompose_RefreshNumber", ClothDecomposeData.RateLeftCount);
        }
        else
        {
            Debug.LogWarning("UIClothComposeGrid.OnSyncMysticalStoreInfo cloth compose get data fail");
        }
    }
    private void OnExchangeMysticalItemResult(GameMsgBase Msg)
    {
        GameMsg_S2C_ExchangeMysticalItemResult msg = Msg as GameMsg_S2C_ExchangeMysticalItemResult;
        if (msg != null)
        {
            // The tip key is built from the error code; for example, code 2 reads
            // ClothCompose_ExchangeRes_2.
            TipsBoxMgr.ShowOKTipsBox(
                SystemTips.GetTipsContent("ClothCompose_ExchangeRes_" + (int)msg.m_nError), () =>
                {
                    // After the box is confirmed, store info is fetched without config and the
                    // detail panel is hidden.
                    SendGetMysticalStoreInfoMsg(false);
                    UIUtils.SetActive(m_ExchangeDetail, false);
                });
        }
    }
    #endregion
    #region 按钮事件
    private void OnClickRefreshButton()
    {
        // With no refreshes left, the flow stops here with a tip.
        if (ClothDecomposeData.LeftRefreshCount <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothCompose_RefreshFail_NoEnoughCount"), null);
        }
        else
        {
            Money_Type type = Money_Type.None;
            Int32 cost = 0;
            ClothDecomposeData.ComputeNextRefreshCost(out type, out cost);
            // A negative cost or a money type outside the range from Free up to Max counts as a
            // config error.
            if (cost < 0 || type < Money_Type.Free || type >= Money_Type.Max)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothCompose_RefreshFail_ConfigError"), null);
            }
            else
            {
                // A free refresh shows this confirm box and skips the money check below.
                if (type == Money_Type.Free)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("ClothCompose_RefreshFree"), OnConfirmRefresh);
                    return;
                }
                PlayerBase player = CommonLogicData.MainPlayer;
                if(player != null && player.RoleAttr != null)
                {
                    // Passes the cost as unsigned, plus two callbacks (RequestRecharge and a
                    // lambda asking to confirm the formatted price) and two tip keys; which
                    // callback runs is decided inside PayUtility.
                    PayUtility.CheckMoneyNoTranslate((Byte)type, player.RoleAttr, CommonFunc.Int2UInt(cost), 
                        RequestRecharge,
                        () =>
                        {
                            TipsBoxMgr.ShowYesNoTipsBox(
                                SystemTips.GetTipsContent(
                                    "ClothCompose_RefreshCost",
                                    PayUtility.GetPayShowTips(type, cost)), OnConfirmRefresh);
                        },
                        "ClothCompose_RefreshFail_NoEnoughBindMB",
                        "ClothCompose_RefreshFail_NoEnoughMoney");
                }
            }
        }
    }
    private void RequestRecharge()
    {
        // Recharge is offered only when both the function switch and the channel allow it;
        // otherwise a plain not-enough tip shows.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) &&        //充值开关开启
            SystemSetting.IsOpenCharge())          //渠道允许充值
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("ClothCompose_RefreshFail_NoEnoughMBRecharge"), SystemTips.GetTipsContent("Goods_Recharge"), MainLogic.RequestRecharge);
        else
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothCompose_RefreshFail_NoEnoughMB"), null);
    }

    private void OnConfirmRefresh()
    {
        // The refresh request has no fields to fill, so null is passed as the setup callback.
        MsgSender.SendMsg<GameMsg_C2S_RefreshMysticalStore>(null, GameMsgType.MSG_S2C_RefreshMysticalStoreResult);
    }

    private void OnConfirmExchange(UInt32 index)
    {
        MsgSender.SendMsg<GameMsg_C2S_ExchangeMysticalItem>(
            (req) =>
            {
                // The index chosen in the detail panel is cast to int for m_nStoreIndex.
                if (req != null)
                    req.m_nStoreIndex = (int)index;
            },
            GameMsgType.MSG_S2C_ExchangeMysticalItemResult
        );
    }

    private void SendGetMysticalStoreInfoMsg(bool needConfig)
    {
        MsgSender.SendMsg<GameMsg_C2S_GetMysticalStoreInfo>(
            (req) =>
            {
                if (req != null)
                    req.m_State = (byte)(needConfig ? 0 : 1);
            },
            GameMsgType.MSG_S2C_SyncMysticalStoreInfo
            );
    }
    #endregion
}
