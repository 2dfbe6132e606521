/*
 * Drives the window for a card-flip activity: it shows the active time window, the day's reward
 * preview, progress toward a super reward and a cumulative reward, and the costs of flipping and
 * refreshing cards. Most state lives in the static LuckyToFlipData. ShowActTime fills
 * m_DurationIndex and m_DayIndex, and SetBottomReward, ShowPreview and FlipCoupnFunNum read them,
 * so OnShowWnd resets the indices and calls ShowActTime before the other two. Refreshing runs
 * OnClickRefresh, then DoConfirmRefresh, then an optional money check, then DoConfirm, which sends
 * the request; the server reply reaches OnRerefreshCardRes, which clears the cached cards and
 * redraws. Flipping goes through OnClickFlip, which either calls the caller's confirm callback or
 * offers to buy the flip item.
 */
using UnityEngine;
using System;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using System.Collections;
using PrideLor.Client.Network.LuckyToFlip;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Tips;

public class LuckyToFlip_Control : UIWnd
{
    #region 石头积累
    /// <summary>
    /// 最高高度倍率
    /// </summary>
    [SerializeField]
    private float m_MaxHeightScale = 130f;
    /// <summary>
    /// Endpoints of the path for the second-top particle's parent. SetBottomReward lerps between
    /// them by the score fraction while the last color layer is active.
    /// </summary>
    [SerializeField]
    private UnityEngine.Vector3 m_PoolParticleMinPos = UnityEngine.Vector3.zero;
    [SerializeField]
    private UnityEngine.Vector3 m_PoolParticleMaxPos = UnityEngine.Vector3.zero;

    //第二段最高区间
    [SerializeField]
    private float m_SecondHeight = 100f;
    #endregion

    #region 界面
    //帮助界面
    [SerializeField]
    private GameObject m_HelperPanel;
    //预览的显示Grid
    [SerializeField]
    private OverlappedGrid m_PreviewGridRewardList;
    [SerializeField]
    private Transform m_PreviewItemParent;
    //活动时间的容器
    [SerializeField]
    private UIAutoMovePanel m_MovePanel;
    #endregion

    #region 面板显示
    [SerializeField]
    private GameObject m_FlipPanel;
    [SerializeField]
    private GameObject m_MainPanel;
    #endregion

    #region 主界面控件
    //显示时间的控件
    [SerializeField]
    private UILabel m_ActivityTimeLabel;
    #endregion

    #region 翻牌界面上的耗费
    [SerializeField]
    private UILabel m_ConsumeLabel;
    [SerializeField]
    private UISprite m_ConsumeCoin;

    [SerializeField]
    private UILabel m_ConsumeLabel2;
    [SerializeField]
    private UISprite m_ConsumeCoin2;
    #endregion

    #region 按钮
    [SerializeField]
    private UIImageButton m_RefreshNode;
    [SerializeField]
    private UIImageButton m_RefreshNode2;
    [SerializeField]
    private GameObject m_ConsumeNode;

    [SerializeField]
    private GameObject m_ConsumeNode2;
    [SerializeField]
    private GameObject m_FreeConsumeNode;

    [SerializeField]
    private GameObject m_FreeConsumeNode2;

    [SerializeField]
    private UIImageButton m_OneKeyBtnNode;
    [SerializeField]
    private GameObject m_OneKeyConsumeNode;

    [SerializeField]
    private GameObject m_OneKeyConsumeNode2;
    [SerializeField]
    private UILabel m_OneKeyConsumeLabel;

    [SerializeField]
    private UILabel m_OneKeyConsumeLabel2;

    [SerializeField]
    private UILabel m_OneKeyExpConsumeLabel2;

    [SerializeField]
    private UILabel m_NextFlipCardConsumeLbl;

    [SerializeField]
    private UILabel m_NextFlipCardExpConsumeLbl;

    [SerializeField]
    private GameObject m_NextFlipCardConsumeNode;

    [SerializeField]
    private GameObject m_NextFlipJoyNode;

    [SerializeField]
    private GameObject m_NextFlipCouponNode;

    #endregion

    #region 模型预览
    [SerializeField]
    private PlayerLoaderHelper m_PreviewCtrl;
    [SerializeField]
    private FullScreen_FullShowPlayer m_FullShow;
    #endregion

    #region 显示格式化字符串
    [SerializeField]
    private string m_TimeFormat;
    [SerializeField]
    private string m_Duration;
    [SerializeField]
    private string[] m_MoneySpriteNames;
    /// <summary>
    /// Not read or written by any method here.
    /// </summary>
    private int m_CurFlipCount;
    #endregion

    #region 翻牌的Fsm
    [SerializeField]
    private LuckyToFlipCardFSMCtrl m_FlipCardFSMCtrl;
    #endregion

    #region 翻牌的Tips
    [SerializeField]
    private LuckyToFlipTipsFSMCtrl m_FlipTipsFSMCtrl;
    #endregion

    #region 积分显示
    [SerializeField]
    private ColorLayer[] m_ColorLayer;   

    [SerializeField]
    private string m_SuperFormat;
    [SerializeField]
    private UILabel m_SuperLabel;
    [SerializeField]
    private UILabel m_SuperTitleLabel;
    [SerializeField]
    private UILabel m_SuperNeedLabel;
    [SerializeField]
    private UISprite m_SuperSpr;

    private ParticleSystem m_TopPaticle;
    private ParticleSystem m_SecondTopPaticle;
    #endregion

    #region 累计奖励
    [SerializeField]
    private string m_AggregateFormat;
    [SerializeField]
    private UILabel m_AggregateLable;

    [SerializeField]
    private string m_AggregateDescFormat;
    [SerializeField]
    private UILabel m_AggregateDescLabel;
    #endregion

    #region 特效显示
    [SerializeField]
    private CreatePrefab m_PaticlePrefab;

    [SerializeField]
    private CreatePrefab m_TopPaticlePrefab;

    [SerializeField]
    private CreatePrefab m_SecondTopPaticlePrefab;

    [SerializeField]
    private CreatePrefab m_SuperFlipItemPrefab;

    [SerializeField]
    private CreatePrefab m_AggregateFlipItemPrefab;

    [SerializeField]
    private GameObject m_GetSuperObject;

    [SerializeField]
    private GameObject m_NotGetSuperObject;
    #endregion

    #region 留下印记
    [SerializeField]
    private UILabel m_LeaveJoyStamp;
    #endregion

    private LuckyToFlip_PreviewItem m_SuperFlipItem;
    private LuckyToFlip_PreviewItem m_AggregateFlipItem;

    public override UIFlag UIID { get { return UIFlag.ui_luckytoflip; } }

    //外观数据
    private PlayerBase m_Player = null;

    //帮助按钮的点击阈值大小
    [SerializeField]
    private UnityEngine.Vector3 m_MaxHelpPanelScale = UnityEngine.Vector3.one;
    [SerializeField]
    private UnityEngine.Vector3 m_MinHelpPanelScale = UnityEngine.Vector3.one;

    [SerializeField]
    private float m_TweenTime = 0.2f;

    /// <summary>
    /// Coupon cost per flip. It is shown on the cost labels, and FlipCoupnExpNum returns it when
    /// the player holds at least one experience item.
    /// </summary>
    [SerializeField]
    private int m_FlipCoupnCost = 1;

    //数据索引
    private int m_DurationIndex = -1;
    /// <summary>
    /// Day offset inside the active window, wrapped by the DayList count. It stays -1, as
    /// m_DurationIndex does, when no activity window contains the current time stamp.
    /// </summary>
    private int m_DayIndex = -1;

    /// <summary>
    /// The model position registered in CreatePlayer, kept so UnloadPreview can hand the same
    /// position back.
    /// </summary>
    private UnityEngine.Vector3 m_PostionCache = UnityEngine.Vector3.zero;

    /// <summary>
    /// Binds three server replies to their handlers: the refresh reply redraws the cards, and the
    /// item refresh updates the stamp count label.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LuckyPlayerInfo, new NetMsgProcessor(OnReceivePlayerListInfo));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshCard, new NetMsgProcessor(OnRerefreshCardRes));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, new NetMsgProcessor(RefreshJoyStamp));
    }

    /// <summary>
    /// Only logs the size of the received list. The list that ShowPreview displays is read from
    /// LuckyToFlipData, not from this message.
    /// </summary>
    private void OnReceivePlayerListInfo(GameMsgBase Msg)
    {
        GameMsg_S2C_GetLuckyPlayerList res = Msg as GameMsg_S2C_GetLuckyPlayerList;

        Debug.Log(res.m_LuckyPlayerInfoList.Count);
    }

    //刷新卡片返回结果
    private void OnRerefreshCardRes(GameMsgBase Msg)
    {
        // The 'as' cast yields null for any other message type. In that case the error-code tips
        // are skipped, but the clearing, redraw and button updates below still run.
        GameMsg_S2C_RefreshCard res = Msg as GameMsg_S2C_RefreshCard;

        //清空数据
        LuckyToFlipData.FlipCardRewardInfoDic.Clear();
        // Both caches are emptied before OnRefresh, so ContainsKey is false for every id and every
        // card is redrawn closed.
        LuckyToFlipData.CardIdDict.Clear();

        OnRefresh();

        // True while the refresh count is below the last config entry's m_MaxNumIndex. For
        // example, with a last entry of 5 and HasRefreshNum 5, it is false and the buttons are
        // hidden. RefreshCardConfig must not be empty, or the Count - 1 index throws.
        bool showRefresh = LuckyToFlipData.HasRefreshNum < LuckyToFlipData.RefreshCardConfig[LuckyToFlipData.RefreshCardConfig.Count - 1].m_MaxNumIndex;

        if (showRefresh && res != null)
        {
            // Code 0 is success and updates the price of the next refresh. Codes 1 to 3 show their
            // tip boxes, and any other code is ignored.
            switch (res.m_ErrorCode)
            {
                case 0:
                    SetRefreshShows();
                    break;
                case 1:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LuckyToFlip_Refresh_ConfigError"), null);
                    break;
                case 2:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LuckyToFlip_Refresh_CoinNotEnough"), null);
                    break;
                case 3:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LuckyToFlip_Refresh_NotInDuration"), null);
                    break;
                default:
                    break;
            }
        }

        //按钮是否需要显示(次数已用完就不显示按钮了)
        m_ConsumeNode.SetActive(showRefresh);
        m_RefreshNode.isEnabled = showRefresh;

        m_ConsumeNode2.SetActive(showRefresh);
        m_RefreshNode2.isEnabled = showRefresh;

        // Runs last, so its rules decide the final state of the consume nodes and the refresh
        // buttons. CardIdDict was just cleared, so its count is 0: the consume nodes end hidden
        // and the refresh buttons disabled.
        ShowFlipCardConsume();
    }

    /// <summary>
    /// Copies the next refresh price to both label-and-coin pairs and does nothing when no next
    /// refresh exists. m_MoneyType is used as an index into m_MoneySpriteNames, so that array must
    /// cover every money type the config uses.
    /// </summary>
    private void SetRefreshShows()
    {
        //刷新按钮的消耗显示
        RefreshCardInfo refreshInfo = LuckyToFlipData.GetNextRefreshCardInfo();

        if (refreshInfo != null)
        {
            //刷新金额
            {
                //文本左边数字和sprite(类型对应的平常的货币类型)
                {
                    m_ConsumeLabel.text = refreshInfo.m_Money.ToString();
                    m_ConsumeCoin.spriteName = m_MoneySpriteNames[refreshInfo.m_MoneyType];
                    // The second pair mirrors the first pair exactly, so both panels show the same
                    // price.
                    m_ConsumeLabel2.text = m_ConsumeLabel.text;
                    m_ConsumeCoin2.spriteName = m_ConsumeCoin.spriteName;
                }
            }
        }
    }

    //显示底部的奖励
    private void SetBottomReward()
    {
        // Depends on the indices that ShowActTime sets. With m_DurationIndex at -1, the whole
        // super-reward block is skipped, and with m_DayIndex at -1, the cumulative item is
        // skipped.
        bool isMale = IsMainMale;
        //超级大奖显示
        {
            if (m_DurationIndex >= 0 && m_DurationIndex < LuckyToFlipData.SuperRewardConfig.Count)
            {
                //物品显示
                {
                    if (m_SuperFlipItem != null)
                    {
                        // Gives the item preview its context, which is this window, the player's
                        // gender and the parent transform for preview items, the same context that
                        // ShowPreview passes to its grid.
                        m_SuperFlipItem.SetOverlappedItemCtrl(new object[] { this, isMale, m_PreviewItemParent }, null);
                        m_SuperFlipItem.InitItem(LuckyToFlipData.SuperRewardConfig[m_DurationIndex]);
                    }
                }

                //积分显示
                {
                    //数量显示(标签显示)
                    {
                        if (m_SuperLabel != null)
                        {
                            // m_SuperFormat receives {0} as the current total score and {1} as the
                            // score the super reward needs.
                            m_SuperLabel.text = string.Format(m_SuperFormat, LuckyToFlipData.TotalScore, LuckyToFlipData.SuperRewardConfig[m_DurationIndex].m_Score);
                        }
                    }

                    //显示某些特效
                    {
                        if (m_SuperSpr != null)
                        {
                            //高度缩放
                            UnityEngine.Vector3 localScale = m_SuperSpr.cachedTransform.localScale;

                            // Each color layer is a band of the score fraction with its own bar
                            // color and label colors. With no layers, the bar and labels are left
                            // as they were.
                            int layerCount = m_ColorLayer.Length;

                            bool isNotSetColor = true;

                            if(layerCount > 0)
                            {
                                float superScore = LuckyToFlipData.SuperRewardConfig[m_DurationIndex].m_Score;
                                float maxFactor = 0;
                                float minFactor = 0;
                                // InverseLerp clamps its result to the range 0 to 1. With a needed
                                // score of 200, a total of 50 gives 0.25 and a total of 300 gives
                                // 1. If the needed score is 0, Unity returns 0.
                                float factorOfDis = UnityEngine.Mathf.InverseLerp(0, superScore, LuckyToFlipData.TotalScore);//适合的缩放系数

                                for (int i = 0; i < layerCount; ++i)
                                {
                                    minFactor = m_ColorLayer[i].m_MinFactor;
                                    maxFactor = m_ColorLayer[i].m_MaxFactor;

                                    // Bands are half-open ranges [min, max). With bands [0, 0.5)
                                    // and [0.5, 1), a fraction of 0.25 picks band 0 and a bar
                                    // height of 0.25 * 130 = 32.5. A fraction of exactly 1 matches
                                    // no band unless some band's maximum is above 1.
                                    if (factorOfDis >= minFactor && factorOfDis < maxFactor)
                                    {
                                        //颜色设置
                                        {
                                            m_SuperSpr.color = m_ColorLayer[i].m_Color;
                                            localScale.y = factorOfDis * m_MaxHeightScale;

                                            // A zero score would give a height of 0, so the height
                                            // is kept at a small positive value instead.
                                            localScale.y = localScale.y > 0 ? localScale.y : 0.01f;

                                            m_SuperSpr.cachedTransform.localScale = localScale;

                                            isNotSetColor = false;

                                            // The second-top particle shows only in the last band,
                                            // and the top particle is switched off in every band
                                            // case.
                                            UIUtils.SetActive(m_SecondTopPaticle, i == layerCount - 1);
                                            UIUtils.SetActive(m_TopPaticle, false);
                                            if (i == layerCount - 1)
                                            {
                                                // The code uses m_SecondTopPaticle directly here, so
                                                // CreatePrefab must have created it. A fraction of
                                                // 0.75 places the parent three quarters of the way
                                                // from the min position to the max position.
                                                m_SecondTopPaticle.transform.parent.localPosition = UnityEngine.Vector3.Lerp(m_PoolParticleMinPos, m_PoolParticleMaxPos, factorOfDis);
                                            }

                                            m_SuperLabel.color = m_ColorLayer[i].m_LabelColor;
                                            m_SuperTitleLabel.color = m_ColorLayer[i].m_LabelColor;
                                            m_SuperNeedLabel.color = m_ColorLayer[i].m_LabelColor;
                                            m_SuperLabel.effectColor = m_ColorLayer[i].m_LabelOutlineColor;
                                            m_SuperTitleLabel.effectColor = m_ColorLayer[i].m_LabelOutlineColor;
                                            m_SuperNeedLabel.effectColor = m_ColorLayer[i].m_LabelOutlineColor;
                                        }
                                        break;
                                    }
                                }

                                // Fallback for when no band matched, either a full score or a
                                // fraction that falls in a gap between bands. The labels take the
                                // last layer's colors, and the top particle shows only when the
                                // fraction is at least 1.
                                if (isNotSetColor)
                                {
                                    //满的时候不需要显示带有次级效果的石头特效
                                    {
                                        if (m_TopPaticle != null)
                                        {
                                            m_TopPaticle.gameObject.SetActive(factorOfDis >= 1);
                                        }
                                        UIUtils.SetActive(m_SecondTopPaticle, false);
                                    }
                                    m_SuperLabel.color = m_ColorLayer[layerCount - 1].m_LabelColor;
                                    m_SuperTitleLabel.color = m_ColorLayer[layerCount - 1].m_LabelColor;
                                    m_SuperNeedLabel.color = m_ColorLayer[layerCount - 1].m_LabelColor;

                                    m_SuperLabel.effectColor = m_ColorLayer[layerCount - 1].m_LabelOutlineColor;
                                    m_SuperTitleLabel.effectColor = m_ColorLayer[layerCount - 1].m_LabelOutlineColor;
                                    m_SuperNeedLabel.effectColor = m_ColorLayer[layerCount - 1].m_LabelOutlineColor;

                                    // Only a full score forces the last color and full height. A
                                    // fraction that falls in a gap leaves the bar's previous color
                                    // and scale unchanged.
                                    if (factorOfDis >= 1)
                                    {
                                        m_SuperSpr.color = m_ColorLayer[layerCount - 1].m_Color;
                                        localScale.y = m_MaxHeightScale;

                                        m_SuperSpr.cachedTransform.localScale = localScale;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //累计奖励显示
        {
            //物品显示
            {
                // The cumulative reward is chosen by day offset, not by activity window, so it
                // changes from day to day within one window.
                if (m_AggregateFlipItem != null && m_DayIndex >= 0 && m_DayIndex < LuckyToFlipData.AggregateRewardConfig.Count)
                {
                    m_AggregateFlipItem.SetOverlappedItemCtrl(new object[] { this, isMale, m_PreviewItemParent }, null);
                    m_AggregateFlipItem.InitItem(LuckyToFlipData.AggregateRewardConfig[m_DayIndex]);
                }
            }
            //日期描述
            {
                if (m_AggregateDescLabel != null)
                {
                    // {0} is the number of flips needed for the cumulative reward.
                    m_AggregateDescLabel.text = string.Format(m_AggregateDescFormat, LuckyToFlipData.ExtraConfig.m_FlipCardRewardNeedNum);
                }
            }

            //标签
            {
                if (m_AggregateLable != null)
                {
                    // {0} is the flips made so far and {1} is the number needed. For example, a
                    // format of "{0}/{1}" shows "3/10".
                    m_AggregateLable.text = string.Format(m_AggregateFormat, LuckyToFlipData.TotalNum, LuckyToFlipData.ExtraConfig.m_FlipCardRewardNeedNum);
                }
            }
        }

        //根据不同状态显示不同的显示
        {
            // The two objects are always toggled in opposite states, depending on whether the
            // super reward has been claimed.
            UIUtils.SetActive(m_GetSuperObject, LuckyToFlipData.IsGetSuperReward);
            UIUtils.SetActive(m_NotGetSuperObject, !LuckyToFlipData.IsGetSuperReward);
        }
    }

    /// <summary>
    /// The order matters here. The indices are reset, then ShowActTime fills them, and only then do
    /// ShowPreview and SetBottomReward read them.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);

        // Without this reset, indices left from an earlier opening would stay in use when no
        // activity window is active now.
        m_DurationIndex = -1;
        m_DayIndex = -1;

        // Child cameras clear only depth, so they draw on top of what is already rendered instead
        // of wiping it.
        Camera[] camera = GetComponentsInChildren<Camera>();
        for(int i = 0;i < camera.Length;i ++)
        {
            camera[i].clearFlags = CameraClearFlags.Depth;
        }
        //默认关掉帮助界面
        OnClickHideHelp();

        //创建一些特效
        CreatePrefab();

        UIUtils.SetActive(m_FlipPanel, false);
        UIUtils.SetActive(m_MainPanel, true);

        // Must run before ShowPreview and SetBottomReward, because both read m_DurationIndex and
        // m_DayIndex.
        ShowActTime();

        ShowPreview();

        SetRefreshShows();

		ShowFlipCardConsume();

        //下方积分显示
        {
            SetBottomReward();
        }

        //关掉开启翻转的区域
        if (m_FlipCardFSMCtrl != null)
        {
            // Removes the blocking that the card controller uses while a flip is pending.
            m_FlipCardFSMCtrl.OnHideFlipBlocking();
        }

        //初始化翻牌状态提示信息
        {
            if (m_FlipTipsFSMCtrl != null)
            {
                m_FlipTipsFSMCtrl.InitData();
            }
        }

        //初始化全屏展示
        {
            if (m_FullShow != null)
            {
                m_FullShow.Init();
            }
        }
    }

    /// <summary>
    /// Frees the preview model's registered position, unloads the previewed player, and clears the
    /// cached handbook pose animations if any were loaded.
    /// </summary>
    public override void OnHideWnd()
    {
        base.OnHideWnd();
        UnloadPreview();

        //清除Handbook动作缓存
        if (AnimationLoader.HandbookAniExist)
        {
            AnimationLoader.ClearHandbookPoseAnimation();
        }
    }
    /// <summary>
    /// Called from OnShowWnd. It keeps the returned components so SetBottomReward can drive the
    /// particles and fill the two reward items.
    /// </summary>
    private void CreatePrefab()
    {
        if (m_TopPaticlePrefab != null)
        {
            m_TopPaticle = m_TopPaticlePrefab.CreateItemPrefab<ParticleSystem>();
        }

        if (m_SecondTopPaticlePrefab != null)
        {
            m_SecondTopPaticle = m_SecondTopPaticlePrefab.CreateItemPrefab<ParticleSystem>();
        }

        if (m_PaticlePrefab != null)
        {
            // The general effect is created, but no reference to it is kept.
            m_PaticlePrefab.CreateItemPrefab();
        }

        if (m_SuperFlipItemPrefab != null)
        {
            m_SuperFlipItem = m_SuperFlipItemPrefab.CreateItemPrefab<LuckyToFlip_PreviewItem>();
        }

        if (m_AggregateFlipItemPrefab != null)
        {
            m_AggregateFlipItem = m_AggregateFlipItemPrefab.CreateItemPrefab<LuckyToFlip_PreviewItem>();
        }
    }

    private void OnClick_Close()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Returns from the flip panel to the main panel and redraws the preview and the bottom rewards
    /// from the current LuckyToFlipData.
    /// </summary>
    private void OnClick_FlipClose()
    {
        UIUtils.SetActive(m_FlipPanel, false);
        UIUtils.SetActive(m_MainPanel, true);
        ShowPreview();
        SetBottomReward();
    }

    //显示活动时间
    private void ShowActTime()
    {
        // Does nothing without the label or without any time config, which leaves both indices at
        // -1.
        if(m_ActivityTimeLabel != null && LuckyToFlipData.ActTimeConfig != null && LuckyToFlipData.ActTimeConfig.Count > 0)
        {
            uint curTime = LuckyToFlipData.TimeStamp;
            LuckyCardActTimeInfo actInfo = null;

            for(int i = 0;i < LuckyToFlipData.ActTimeConfig.Count;i ++)
            {
                actInfo = LuckyToFlipData.ActTimeConfig[i];

                // Each window is [start, end), and the first window that contains the current time
                // stamp wins.
                if (actInfo.m_StartTime <= curTime && actInfo.m_EndTime > curTime)
                {
                    m_DurationIndex = i;
                    // The cast applies before the division. For a start of 1000 and a current time
                    // of 1000 + 2*86400 + 5, the day is 2, and with 2 entries in DayList it wraps
                    // to 0. DayList must not be empty.
                    m_DayIndex = (int)(curTime - actInfo.m_StartTime) / (24 * 60 * 60);
                    m_DayIndex %= LuckyToFlipData.DayList.Count;
                    break;
                }
            }

            //有符合条件的区间才有显示
            if (m_DurationIndex >= 0)
            {
                // actInfo still refers to the matched entry because the loop broke there. This
                // relies on the reset in OnShowWnd, which stops a stale index from reaching this
                // branch.
                string startTime = CommonFunc.ConvertSecondToDateTime(actInfo.m_StartTime).ToString(m_TimeFormat);
                string endTime = CommonFunc.ConvertSecondToDateTime(actInfo.m_EndTime).ToString(m_TimeFormat);

                // m_Duration receives {0} as the start and {1} as the end, each formatted with
                // m_TimeFormat.
                m_ActivityTimeLabel.text = string.Format(m_Duration, startTime, endTime);
            }
        }
    }

	//======================== 显示预览模型 =======================
    private void CreatePlayer()
    {
        // Creates the preview model lazily, once per window instance. It copies the main player's
        // gender and skin color, or uses male with skin 0 when there is no main player.
        if (m_Player == null)
        {
            BriefAttr attr = new BriefAttr();

            attr.m_strRoleName = "PreviewModel_LuckyToFlip";

            PlayerBase main = CommonLogicData.MainPlayer;
            if (main != null && main.RoleAttr != null)
            {
                attr.m_bIsBoy = main.RoleAttr.IsBoy;
                attr.m_nSkinColor = main.RoleAttr.SkinColor;
            }
            else
            {
                attr.m_bIsBoy = true;
                attr.m_nSkinColor = 0;
            }

            m_Player = PlayerManager.CreateLogic(attr);
            // The registered position is cached so UnloadPreview can release it.
            m_Player.cachedTransform.position = m_PostionCache = ObjectPositionData.RegistModelPosition();
        }
    }

    /// <summary>
    /// Needs m_Player, so CreatePlayer must run first. It collects the model's FSMs tagged
    /// "_ShowTime" for the show area and passes UnloadPreview as the callback for when the full
    /// show ends.
    /// </summary>
    private void ShowFullPreview(PlayerStyleType style)
    {
        if (m_FullShow != null)
        {
            PlayMakerFSM[] fsms = m_Player.GetComponentsInChildren<PlayMakerFSM>(true);
            List<PlayMakerFSM> showTimeFSM = new List<PlayMakerFSM>();
            GlobalFunc.CollectPlayMaker(fsms, showTimeFSM, "_ShowTime");

            m_FullShow.InitShowTimeArea(showTimeFSM);
            AllPlayBase allPlayer = new AllPlayBase(m_Player);
            m_FullShow.ShowPlayer(allPlayer, UnloadPreview, style, 1);
        }
    }

    /// <summary>
    /// Steps the loader's enumerator one frame at a time, then reopens the full show in Handbook
    /// style once the pose animations are loaded.
    /// </summary>
    private IEnumerator LoadHandBookAnimation()
    {
        if (m_FullShow == null) yield break;

        IEnumerator itor = AnimationLoader.LoadHandbookPoseAnimation(CommonLogic.GetMainPlayerSexType() == Sex_Type.Male);
        while (itor.MoveNext())
            yield return null;

        ShowFullPreview(PlayerStyleType.Handbook);
    }

	//卸载模型
    private void UnloadPreview()
    {
        ObjectPositionData.UnRegistModelPosition(m_PostionCache);
        if (m_PreviewCtrl != null)
            m_PreviewCtrl.UnLoadPlayer();
    }

	//显示预览
    public void OnClickShowPreview(CItemInfo[] itemInfoArray)
    {
        // First the model is built and shown in World style, then the equipment request is made
        // with LoadHandBookAnimation as its completion callback.
        CreatePlayer();
        ShowFullPreview(PlayerStyleType.World);
        
		if (m_PreviewCtrl != null)
            m_PreviewCtrl.RequestPreviewEquip(m_Player, LoadHandBookAnimation, itemInfoArray);
    }
    #region 点击翻牌

    /// <summary>
    /// Where:
    /// confirmCB返回值为data
    /// data为FlipCardRewardInfo对应的数组
    /// </summary>
    public void OnClickFlip(CallBKWithData confirmCB, object data, bool isOneKey)
    {
        // Checks resources and then either calls confirmCB(data) or offers a purchase. A one-key
        // flip needs enough flip items for OneKeyFlipCost. A single flip passes on a first-flip
        // coupon, or else needs info.Count flip items.
        if (confirmCB == null)
        {
            UnityEngine.Debug.LogError("LuckyToFlip_Control.OnOneKeyClick confirmCB can not be null");
            return;
        }
           
        FlipCardPriceInfo info = LuckyToFlipData.GetFlipCardPriceInfoById();
        
        if (info != null)
        {
            //是否够消耗的货币
            int tempNum = 0;
            //瞬回体验优先
            if (isOneKey)
            {
                // The one-key check uses the summed cost of the remaining cards, not the price of
                // a single card.
                tempNum = OneKeyFlipCost;
                if (CommonLogic.CheckItemCountEnough(info.ItemId, tempNum))
                {
                    confirmCB(data);
                    return;
                }
            }
            else
            {
                // This is nonzero only on the first flip while an experience item is held, and
                // then no flip items are needed at all.
                tempNum = FlipCoupnExpNum;
                if (tempNum > 0)
                {
                    confirmCB(data);
                    return;
                }
                else if(CommonLogic.CheckItemCountEnough(info.ItemId, info.Count))
                {
                    confirmCB(data);
                    return;
                }
            }
            
            // A Yes goes to DoYesBuy and a No goes to DoNoBuy, with the price info passed as data.
            // Both paths end by removing the flip blocking.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LuckyToFlip_ItemNotEnough"), DoYesBuy, info, DoNoBuy, null);
        }
    }

    //购买
    private void DoYesBuy(object data)
    {
        FlipCardPriceInfo info = data as FlipCardPriceInfo;

        if (info != null)
        {
            // Opens the normal mall cart holding only the flip item.
            CartControl.CallMallCart(CartControl.CartType.Normal, new List<uint>() { info.ItemId });
        }

        // Buying also removes the blocking, so the cards can be used again after the cart opens.
        DoNoBuy(data);
    }

    //退出购买
    private void DoNoBuy(object data)
    {
        //取消翻转遮罩
        if (m_FlipCardFSMCtrl != null)
        {
            m_FlipCardFSMCtrl.OnHideFlipBlocking();
        }
    }
    #endregion

    #region 显示面板
    /// <summary>
    /// Switches to the flip panel, then recalculates the costs and redraws the cards from the
    /// cached flip state.
    /// </summary>
    private void OnShowFlipPanel()
    {
        UIUtils.SetActive(m_FlipPanel, true);
        UIUtils.SetActive(m_MainPanel, false);
		ShowFlipCardConsume();
		OnRefresh();
    }


    /// <summary>
    /// Each id in AllCardIdList is marked open only if CardIdDict holds it, and then it is
    /// re-initialised. After a refresh reply clears the dictionary, every card is closed.
    /// </summary>
    private void OnRefresh()
    {
        if (m_FlipCardFSMCtrl != null && LuckyToFlipData.CardIdDict != null)
        {
            //先全部设置为Close的状态
            {
                byte tempCardId = 0;
                for (int i = 0; i < LuckyToFlipData.AllCardIdList.Count; ++i)
                {
                    tempCardId = LuckyToFlipData.AllCardIdList[i];
                    m_FlipCardFSMCtrl.UpdateCardOpenState(tempCardId, LuckyToFlipData.CardIdDict.ContainsKey(tempCardId));

                    m_FlipCardFSMCtrl.InitCard(tempCardId);
                }
            }
        }
    }

    #endregion

    #region 点击刷新按钮
    private void OnClickRefresh()
    {
        //是否消耗的提示信息
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LuckyToFlip_DoRefresh"), DoConfirmRefresh, null);
    }

    /// <summary>
    /// A refresh is free once all 9 cards are flipped, so the money check is skipped. Otherwise
    /// PayUtility calls DoConfirm when the money is enough and RequestRecharge when it is not. The
    /// value 9 matches isFree in ShowFlipCardConsume.
    /// </summary>
    private void DoConfirmRefresh()
    {
        RefreshCardInfo info = LuckyToFlipData.GetNextRefreshCardInfo();

        if (info != null)
        {
            PlayerBase main = CommonLogicData.MainPlayer;
            if (main != null && main.RoleAttr != null)
            {
                bool showRefresh = LuckyToFlipData.CardIdDict.Count == 9;
                if (showRefresh)
                {
                    DoConfirm();
                }
                else
                {
                    PayUtility.CheckMoneyNoTranslate(info.m_MoneyType, main.RoleAttr, info.m_Money,
                    RequestRecharge, DoConfirm, "LuckyToFlip_NotEnoughMBbind", "LuckyToFlip_NotEnoughGlodCoin");
                }
            }
        }
    }

    /// <summary>
    /// Offers a jump to recharge only when both the function switch and the system setting allow
    /// charging. Otherwise it shows a plain notice.
    /// </summary>
    private void RequestRecharge()
    {
        string strTip = String.Empty;
        // 如果开启了充值
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            strTip = SystemTips.GetTipsContent("LuckyToFlip_NotEnoughMB");
            string strBtn = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(strTip, strBtn, DoRecharge);
        }
        else
        {
            strTip = SystemTips.GetTipsContent("LuckyToFlip_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(strTip);
        }
    }

    private void DoRecharge()
    {
        //跳转到充值界面
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// The request carries no fields. The wait lasts until MSG_S2C_RefreshCard arrives, which is
    /// handled by OnRerefreshCardRes.
    /// </summary>
    private void DoConfirm()
    {
        GameMsg_C2S_RefreshCard msg = new GameMsg_C2S_RefreshCard();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RefreshCard);
    }

    #endregion

    #region 帮助界面显示与隐藏的回调
    //点击打开帮助界面
    private void OnClickShowHelp()
    {
        if (m_HelperPanel != null)
        {
            m_HelperPanel.SetActive(true);

            // The panel grows from the small scale set in OnClickHideHelp up to the maximum scale,
            // over m_TweenTime seconds.
            iTween.ScaleTo(m_HelperPanel, m_MaxHelpPanelScale, m_TweenTime);
        }
    }

    //点击隐藏帮助界面
    private void OnClickHideHelp()
    {
        if (m_HelperPanel != null)
        {
            m_HelperPanel.SetActive(false);

            // Resetting the scale makes the next open tween from the small size again.
            m_HelperPanel.transform.localScale = m_MinHelpPanelScale;
        }
    }
    #endregion
    
    //够您消耗的代币券的数量 0为没有
    private int FlipCoupnExpNum
    {
        // Returns m_FlipCoupnCost, 1 by default, only on the first flip while the player holds at
        // least one experience item, and returns 0 in every other case.
        get
        {
            //做判定的 
            int num = 0;

            PlayerBase main = CommonLogicData.MainPlayer;
            if (main != null && main.RoleItem != null && LuckyToFlipData.IsFirstFlipCard)
            {
                uint couponNum = main.RoleItem.GetAllItemTotalCount(LuckyToFlipData.ExtraConfig.m_ExperienceItemID);

                if (couponNum > 0)
                {
                    num = m_FlipCoupnCost;
                }
            }

            return num;
        }
    }

    //翻牌消耗物品(留下印记)的拥有数量
    private uint FlipCoupnFunNum
    {
        // The count of the current window's flip item held by the player. It is 0 when there is no
        // main player or no active window.
        get
        {
            uint num = 0;

            PlayerBase main = CommonLogicData.MainPlayer;
            if (main != null && main.RoleItem != null 
                && m_DurationIndex >= 0 && LuckyToFlipData.FlipCardConfig != null 
                && m_DurationIndex < LuckyToFlipData.FlipCardConfig.Count)
            {
                num = main.RoleItem.GetAllItemTotalCount(LuckyToFlipData.FlipCardConfig[m_DurationIndex].m_TypeId);
            }

            return num;
        }
    }

    //翻牌界面 用瞬回体验 一次翻完剩余卡牌的利用体验积分的消耗
    private ushort OneKeyFlipCost
    {
        get
        {
            // The dictionary is created when missing so that its Count can be read below.
            if (LuckyToFlipData.CardIdDict == null)
            {
                LuckyToFlipData.CardIdDict = new Dictionary<byte, FlipedCardRewardInfo>();
            }

            ushort num = 0;

            int expNum = FlipCoupnExpNum;

            //根据已翻开的卡牌的数量  得知下一张翻的是第几张 来读表获取消耗信息
            int index = (expNum > 0 && LuckyToFlipData.IsFirstFlipCard) ? expNum : LuckyToFlipData.CardIdDict.Count;

            for (int i = index; i < LuckyToFlipData.FlipCardConfig.Count; ++i)
            {
                num += LuckyToFlipData.FlipCardConfig[i].m_Num;
            }

            return num;
        }
    }

    #region 性别
    //主角是否为男性(如果为空则不是)
    public bool IsMainMale
    {
        // Returns false when there is no main player, so a missing player is treated as female.
        get
        {
            bool ret = false;

            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null)
            {
                ret = player.RoleAttr.IsBoy;
            }

            return ret;
        }
    }
    #endregion

    /// <summary>
    /// 刷新留下印记的数量显示
    /// </summary>
    /// <param name="Msg"></param>
    private void RefreshJoyStamp(GameMsgBase Msg)
    {
        // Shows the current count of the flip item held whenever the server reports an item
        // refresh.
        UIUtils.LabelShow(m_LeaveJoyStamp, FlipCoupnFunNum.ToString());
    }

    public void ShowFlipCardConsume()
    {
        //预处理第一关判断
        int expNum = FlipCoupnExpNum;//次数

        //一键翻牌消耗
        ushort tempNum = OneKeyFlipCost;//消耗

        // Coupon mode means a first flip with an experience item held. It decides which next-flip
        // node shows and which label gets the price.
        bool isUseCoupon = (LuckyToFlipData.IsFirstFlipCard && expNum > 0);
        bool isNotUseCoupon = !isUseCoupon;

        uint funNum = FlipCoupnFunNum;

        UIUtils.SetActive(m_NextFlipJoyNode, isNotUseCoupon);
        UIUtils.SetActive(m_NextFlipCouponNode, isUseCoupon);

        if (isUseCoupon)
        {
            if (m_NextFlipCardExpConsumeLbl != null)
            {
                m_NextFlipCardExpConsumeLbl.text = m_FlipCoupnCost.ToString();
            }
        }
        else
        {
            if (m_NextFlipCardConsumeLbl != null)
            {
                // Starts as the coupon cost and is then replaced by the config price of the next
                // card. With 2 cards flipped, it shows FlipCardConfig[2].m_Num. When every
                // configured card is flipped, the default stays.
                m_NextFlipCardConsumeLbl.text = m_FlipCoupnCost.ToString();

                if (LuckyToFlipData.CardIdDict.Count < LuckyToFlipData.FlipCardConfig.Count)
                {
                    m_NextFlipCardConsumeLbl.text = LuckyToFlipData.FlipCardConfig[LuckyToFlipData.CardIdDict.Count].m_Num.ToString();
                }
            }
        }

        // 9 flipped cards means the board is done and the next refresh is free. A refresh costs
        // money only for 1 to 8 flipped cards, and the refresh buttons stay disabled until at
        // least one card is flipped.
        bool isFree = LuckyToFlipData.CardIdDict.Count == 9;
        bool haveFlip = LuckyToFlipData.CardIdDict.Count > 0;
        bool isCost = (LuckyToFlipData.CardIdDict.Count > 0 && LuckyToFlipData.CardIdDict.Count < 9);

        //翻转一张牌的消耗
        if (m_NextFlipCardConsumeNode != null)
        {
            m_NextFlipCardConsumeNode.SetActive(isFree == false);//是否显示消耗
        }

        //刷新的消耗
        if (m_ConsumeNode != null)//是否显示消耗
        {
            m_ConsumeNode.SetActive(isCost);
        }

        if (m_FreeConsumeNode != null)//是否显示免费
        {
            m_FreeConsumeNode.SetActive(isFree);
        }

        if (m_ConsumeNode2 != null)
        {
            m_ConsumeNode2.SetActive(isCost);
        }

        if (m_FreeConsumeNode2 != null)
        {
            m_FreeConsumeNode2.SetActive(isFree);
        }

        if (m_OneKeyBtnNode != null)
        {
            m_OneKeyBtnNode.isEnabled = !isFree;
        }

        if (m_RefreshNode != null)
        {
            m_RefreshNode.isEnabled = haveFlip;
        }

        if (m_RefreshNode2 != null)
        {
            m_RefreshNode2.isEnabled = haveFlip;
        }

        // Equals isUseCoupon and selects which of the two one-key cost nodes to show.
        bool isFirstFilp = LuckyToFlipData.IsFirstFlipCard && expNum > 0;

        if (isFree)
        {
            if (m_OneKeyConsumeNode != null)
            {
                m_OneKeyConsumeNode.SetActive(false);
            }

            if (m_OneKeyConsumeNode2 != null)
            {
                m_OneKeyConsumeNode2.SetActive(false);
            }
        }
        else
        {
            if (m_OneKeyConsumeNode != null)
            {
                // When not every card is flipped, exactly one of the two one-key cost nodes shows:
                // the coupon variant on a coupon-backed first flip, the plain one otherwise.
                m_OneKeyConsumeNode.SetActive(!isFirstFilp);
            }

            if (m_OneKeyConsumeNode2 != null)
            {
                m_OneKeyConsumeNode2.SetActive(isFirstFilp);
            }
        }

        if (m_OneKeyConsumeLabel != null)
        {
            m_OneKeyConsumeLabel.text = tempNum.ToString();
        }

        if (m_OneKeyConsumeLabel2 != null)
        {
            m_OneKeyConsumeLabel2.text = tempNum.ToString();
        }

        if (m_OneKeyExpConsumeLabel2 != null)
        {
            // The coupon variant also shows the experience amount, which is the coupon cost or 0.
            m_OneKeyExpConsumeLabel2.text = expNum.ToString();
        }

        UIUtils.LabelShow(m_LeaveJoyStamp, funNum.ToString());
    }

    #region 更新预览按钮
    /// <summary>
    /// Keeps the ViewConfig entries whose day equals m_DayIndex + 1, since config days start at 1.
    /// Item rewards need a nonzero item id for the player's gender, and other rewards need a
    /// nonzero money amount. With m_DayIndex at -1, only day-0 entries match.
    /// </summary>
    public void ShowPreview()
    {
        List<PreviewInfo> previewInfoList = new List<PreviewInfo>();
        PreviewInfo previewInfo = null;
        for (int i = 0; i < LuckyToFlipData.ViewConfig.Count; ++i)
        {
            previewInfo = LuckyToFlipData.ViewConfig[i];
            if (previewInfo != null && previewInfo.m_DayIndex == m_DayIndex + 1)
            {
                if (previewInfo.m_MoneyType == Money_Type.Item)
                {
                    //根据性别判定需要显示的物品
                    RewardItemElem item = previewInfo.GetRewardItemElem(IsMainMale);

                    if (item != null && item.ItemId != 0)
                    {
                        previewInfoList.Add(previewInfo);
                    }
                }
                else if (previewInfo.m_Money != 0)
                {
                    previewInfoList.Add(previewInfo);
                }
            }
        }

        m_PreviewGridRewardList.RefreshGrid(previewInfoList, new object[] { this, IsMainMale, m_PreviewItemParent });
        
        if (m_MovePanel != null)
        {
            // Fills the scrolling panel with the stored lucky player list, converted to an array.
            m_MovePanel.InitData(LuckyToFlipData.LuckyPlayerInfoList.ToArray());
        }
    }
    #endregion
}


#region 颜色分层的相关数据

#endregion
