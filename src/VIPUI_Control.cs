/*
 * Shows the player's VIP window. Opening it reports the stored open-source list to the server,
 * reads an optional bool from the window data to choose which mall widgets show, fills the level
 * pager, and draws the VIP badge, growth bar and expiry text from VIPData.Instance.VIPInfo. Two
 * server handlers are registered once in Start. A VIP info update redraws only the player's own
 * section, and a daily reward success opens the reward window. While VIP is valid, Update
 * refreshes the expiry text every tenth frame. Drawing sends a claim request by itself whenever
 * the info says growth can be collected.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;
using UnityEngine;

public class VIPUI_Control : UIMenuWnd
{
    public override UIFlag UIID
    {
        get { return UIFlag.ui_vip; }
    }

    /// <summary>
    /// Lowest progress ratio used for the growth bar. It is also the default when no next level
    /// exists, and any progress at or below it hides the bar.
    /// </summary>
    private const float MIN_SCALE_GROWTH_PROGRESS = 0.0001f;

    [SerializeField]
    private UISprite m_spriteVIPLevel;

    [SerializeField]
    private UILabel m_lblTimeValue;

    [SerializeField]
    private UILabel m_lblGrowthValue;

    [SerializeField]
    private UILabel m_lblMaxValue;

    [SerializeField]
    private UISprite m_spriteGrowthValue;

    [SerializeField]
    private UILabel m_lblBuyVIP;

    [SerializeField]
    private VIPUI_InfoList m_UIInfoList;

    [SerializeField]
    private UIImageButton m_btnGetGrowth;

    [SerializeField]
    private VIPUI_BuyCard m_UIBuyCard;

    [SerializeField]
    private GameObject m_progressGrowth;

    [SerializeField]
    private UILabel m_LablePrompt;

    [SerializeField]
    private GameObject m_VIPRecharge;

    [SerializeField]
    private GameObject m_VIPBuyArea;

    [SerializeField]
    private GameObject[] m_showMallGroup;

    [SerializeField]
    private GameObject[] m_hideMallGroup;

    /// <summary>
    /// Reset on every OnShowWnd from the window's ExData. It decides whether m_showMallGroup or
    /// m_hideMallGroup is active.
    /// </summary>
    private bool m_bShowMallBtn = false;

    #region 系统函数

    private void Start()
    {
        RegisterMsg();
    }

    private void Update()
    {
        // The text is refreshed only on frames divisible by 10 and only for a valid VIP. Expired
        // and non-VIP texts are set once during drawing instead.
        if (Time.frameCount % 10 == 0)
        {
            if (VIPData.Instance.VIPInfo.m_bValid)
            {
                _InitWnd_SelfVIPInfo_Time();
            }
        }
    }

    #endregion

    #region 消息接收与处理

    private void RegisterMsg()
    {
        // Handlers are keyed by message type: a VIP info update redraws the own-info section, and
        // a reward success shows rewards.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVIPExpRewardSuc, OnGetVIPExpRewardSuc);
    }

    #endregion

    #region 窗口打开与关闭

    /// <summary>
    /// The server gets VIPData.Instance.ListRewardFrom before drawing. When ExData is present it
    /// must be a boxed bool, or the cast throws.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        //记录打开界面的来源
        NetworkMgr.SendMsg(new GameMsg_C2S_SendOpenVipFrom()
        {
            m_ListOpenVipFrom = VIPData.Instance.ListRewardFrom
        });

        // With no window data or no ExData, the mall buttons stay hidden.
        if (wndData != null && wndData.ExData != null)
        {
            m_bShowMallBtn = (bool)wndData.ExData;
        }
        else
        {
            m_bShowMallBtn = false;
        }

        InitVIPUI();
    }

    public override void OnRefreshWnd()
    {
        InitVIPUI();
    }

    public override void OnHideWnd()
    {
        // The flag is flipped only on the first hide, so the broadcast happens at most once while
        // HasOpenVIP stays true.
        if (!VIPData.HasOpenVIP)
        {
            VIPData.HasOpenVIP = true;
            Messenger.Broadcast("FIRST_OPEN_VIP");
        }

        base.OnHideWnd();
    }

    /// <summary>
    /// Clears the previous-window id that OnClickOpenMall and OnClick_VIPRecharge pass on to the
    /// windows they open.
    /// </summary>
    public void DoNotReturnLastUI()
    {
        PreWndID = UIFlag.none;
    }

    private void InitVIPUI()
    {
        _InitWnd();
    }
    #endregion

    #region 内部逻辑

    private void _InitWnd()
    {
        // The pager is filled before the own-info section. Both read
        // VIPData.Instance.VIPInfo.m_nLevel.
        m_UIInfoList.InitVIPInfoList();
        _InitWnd_SelfVIPInfo();

        // Both objects must be assigned, otherwise neither is toggled. Players who have ever
        // become VIP see the buy area, and others see the recharge area.
        if (m_VIPRecharge != null && m_VIPBuyArea != null)
        {
            if (VIPData.Instance.HasBecomeVip())
            {
                m_VIPBuyArea.SetActive(true);
                m_VIPRecharge.SetActive(false);
            }
            else
            {
                m_VIPBuyArea.SetActive(false);
                m_VIPRecharge.SetActive(true);
            }
        }
        if (m_showMallGroup != null)
        {
            for (int i = 0; i < m_showMallGroup.Length; i++)
            {
                UIUtils.SetActive(m_showMallGroup[i], m_bShowMallBtn);
            }
        }
        if (m_hideMallGroup != null)
        {
            for (int i = 0; i < m_hideMallGroup.Length; i++)
            {
                UIUtils.SetActive(m_hideMallGroup[i], !m_bShowMallBtn);
            }
        }
        // Set only after every widget is filled.
        ReadyShow = true;
    }

    private void _InitWnd_SelfVIPInfo()
    {
        m_LablePrompt.text = SystemTips.GetTipsContent("VIP_Prompt", string.Empty,
                                                            VIPData.Instance.ConsumedPtExpBounsRate.ToString());
        var vipInfo = VIPData.Instance.VIPInfo;

        string strSpriteName = VIPData.GetVIPSpriteName(vipInfo.m_bValid, vipInfo.m_nLevel);
        m_spriteVIPLevel.spriteName = strSpriteName;

        // MoveOffset is the new badge x-scale minus the old one. For example, going from 60 to 80
        // gives 20, and the time label is shifted 20 to the right further down. Only a positive
        // offset moves it.
        var spriteScale = GlobalFunc.SpriteScale(m_spriteVIPLevel.atlas, strSpriteName);
        var MoveOffset = spriteScale.x - m_spriteVIPLevel.cachedTransform.localScale.x;
        UIUtils.SetLocalScale(m_spriteVIPLevel.cachedTransform, spriteScale);

        int nExp = 0;
        // The growth target is the exp of the privilege entry one level above the current one. If
        // no such entry exists, nExp stays 0.
        ushort nextLevel = vipInfo.m_nLevel;
        nextLevel++;
        var nextVIPPrivilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nextLevel);
        if (nextVIPPrivilegeInfo != null)
            nExp = nextVIPPrivilegeInfo.m_nExp;

        string strExp = vipInfo.m_nExp.ToString();
        // Example: exp 150 with a target of 300 shows "150 / 300" and progress 0.5. Exp 400 is
        // clamped to 300, giving 1.0. With a target of 0 the label shows only the exp and progress
        // stays at the floor.
        float progress = MIN_SCALE_GROWTH_PROGRESS;
        if (nExp > 0)
        {
            strExp = strExp + " / " + nExp.ToString();
            float fixedExp = vipInfo.m_nExp;
            if (fixedExp > nExp)
                fixedExp = nExp;

            progress = fixedExp / nExp;
        }

        m_lblGrowthValue.text = strExp;
        // Both labels get the same text. The max-level check below decides which one is visible.
        m_lblMaxValue.text = strExp;
        if (vipInfo.m_nLevel > 0)
        {
            // A CompareTo result of 0 or less means progress is not above the floor. For example,
            // exp 0 gives progress 0, which hides the bar.
            if (0 >= progress.CompareTo(MIN_SCALE_GROWTH_PROGRESS))
            {
                m_spriteGrowthValue.gameObject.SetActive(false);
            }
            else
            {
                m_spriteGrowthValue.gameObject.SetActive(true);
                var scale = m_spriteGrowthValue.cachedTransform.localScale;
                // 190 is the full bar width in local scale, so progress 0.5 gives an x-scale of
                // 95.
                scale.x = 190 * progress;
                m_spriteGrowthValue.cachedTransform.localScale = scale;
            }

            
            m_lblBuyVIP.text = SystemTips.GetTipsContent("VIP_BuyVIP_Renewal");
        }
        else
        {
            m_spriteGrowthValue.gameObject.SetActive(false);
            m_lblBuyVIP.text = SystemTips.GetTipsContent("VIP_BuyVIP_New");
        }

        // The manual claim button is always hidden. Claiming happens automatically at the end of
        // this method.
        m_btnGetGrowth.gameObject.SetActive(false);

        // At or above VIPMaxLevel, the bar and the growth label are hidden and the max label shows
        // the same text.
        if (vipInfo.m_nLevel >= VIPData.Instance.VIPMaxLevel)
        {
            m_progressGrowth.SetActive(false);
            m_lblGrowthValue.gameObject.SetActive(false);
            m_lblMaxValue.gameObject.SetActive(true);
        }
        else
        {
            m_progressGrowth.SetActive(true);
            m_lblGrowthValue.gameObject.SetActive(true);
            m_lblMaxValue.gameObject.SetActive(false);
        }

        if (MoveOffset > 0)
        {
            m_lblTimeValue.cachedTransform.localPosition += MoveOffset * Vector3.right;
        }
        _InitWnd_SelfVIPInfo_Time();

        // The server's answer arrives in OnGetVIPExpRewardSuc.
        if (vipInfo.m_bCanGetGrowth)
        {
            this.OnClick_GetGrowth();
        }
    }

    /// <summary>
    /// There are three cases: a valid VIP shows the expiry time, a level above 0 that is no longer
    /// valid shows "expired", and level 0 shows "not VIP".
    /// </summary>
    private void _InitWnd_SelfVIPInfo_Time()
    {
        var vipInfo = VIPData.Instance.VIPInfo;
        if (vipInfo.m_bValid)
        {
            // The 64-bit expiry value is converted by CommonFunc.GetDateTimeByInt64From1970 and
            // formatted to the second.
            DateTime dTime = CommonFunc.GetDateTimeByInt64From1970(vipInfo.m_nExpiredTime);
            string strTime = dTime.ToString("yyyy-MM-dd HH:mm:ss");
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeValue_Countdown", string.Empty, strTime);
        }
        else if (vipInfo.m_nLevel > 0)
        {
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeTitile_VIPExpired");
        }
        else
        {
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeTitile_NotVIP");
        }
    }

    private void OnClick_GetGrowth()
    {
        var req = new GameMSG_C2S_GetVIPExpReward();
        if (req != null)
        {
            NetworkMgr.SendMsg(req);
        }
    }

    private void OnGetVIPExpRewardSuc(GameMsgBase msg)
    {
        var receive = msg as GameMSG_S2C_GetVIPExpRewardSuc;
        if (receive != null)
        {
            // A bonus of 0 leaves the previously stored DailyExpBouns unchanged.
            if (receive.m_nDailyExpBonus > 0)
            {
                VIPData.Instance.DailyExpBouns = receive.m_nDailyExpBonus;
            }

            // The reward window opens only when there are items or bound coins. m_nBindMB is cast
            // to uint for AddMoney.
            if (receive.m_RewardList.Count > 0 || receive.m_nBindMB > 0)
            {
                RewardWndParam data = new RewardWndParam();
                data.m_type = RewardWndType.VIPDailyReward;
                data.m_str = string.Empty;
                data.AddMoney(Money_Type.MBbind, (uint)receive.m_nBindMB);
                data.SetReward(receive.m_RewardList);

                // The quest broadcast fires before the reward window is registered, and only when
                // a reward is shown.
                Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_ReceiveVIP);
                ShowRewardMgr.RegistUI(UIFlag.ui_reward, FunctionType.VIP, data, false, MsgBoxInfoType.None, string.Empty);
            }
        }
    }

    /// <summary>
    /// Every update redraws only the own-info section. The pager and mall groups keep their state.
    /// </summary>
    private void OnUpdateVIPInfo(GameMsgBase msg)
    {
        var receive = msg as GameMsg_S2C_UpdateVIPInfo;
        if (receive != null)
        {
            _InitWnd_SelfVIPInfo();
        }
    }

    /// <summary>
    /// The mall opens with this window's PreWndID, and this window's id is passed as the last
    /// argument.
    /// </summary>
    private void OnClickOpenMall()
    {
        SendOpenVipMsg();
        UIMgr.ShowUISync(UIFlag.ui_mall, PreWndID, null, UIID);
    }

    private void OnClick_Close()
    {
        SendOpenVipMsg();
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Sends an empty open-source list, unlike OnShowWnd, which sends
    /// VIPData.Instance.ListRewardFrom.
    /// </summary>
    private void SendOpenVipMsg()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_SendOpenVipFrom()
        {
            m_ListOpenVipFrom = new List<byte>()
        });
    }

    private void OnClick_BuyVIP()
    {
        m_UIBuyCard.ShowUI(true);
    }

    /// <summary>
    /// The tips type is stored before the tips window opens, and PreWndID is passed as the last
    /// argument.
    /// </summary>
    private void OnClick_VIPRecharge()
    {
        VIPData.SetVipTipsType(VIPTipsType.VipRechange);
        UIMgr.ShowUISync(UIFlag.ui_vipactivetips, UIFlag.none, null, PreWndID);
    }
    #endregion
}
