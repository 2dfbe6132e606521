using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatTreasure;

/// <summary>
/// The cat treasure window of the treasure the player chose (the money one or the bound-MB one),
/// shown on the server's info: its rules, the shakes done of the most, what the next shake costs,
/// the lucky players, and the shake buttons. A shake is asked for only while shakes are left, a
/// free one only while one is on offer; its reply shows what it won. The bound-MB treasure's
/// window closes when that treasure does.
/// </summary>
public class CatTreasureUI_Control : UIWnd
{
    // The shake types of the request: normal spending, bound MB, a free shake.
    private const byte SHAKE_NORMAL = 1;
    private const byte SHAKE_BINDMB = 2;
    private const byte SHAKE_FREE = 3;

    [SerializeField]
    private UILabel m_RulesLabel;
    [SerializeField]
    private UILabel m_TimesLabel;
    [SerializeField]
    private UILabel m_CostLabel;
    [SerializeField]
    private UILabel m_LuckyLabel;
    [SerializeField]
    private UIImageButton m_BtnShake;
    [SerializeField]
    private UIImageButton m_BtnFreeShake;

    // The shake type last asked for: only a free shake uses up the free one on offer.
    private byte m_ShakeType;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_cattreasure; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        GameMsg_S2C_GetCatTreasureInfoSuc info = CatTreasureData.m_TreasureInfo;
        if (info != null)
        {
            m_RulesLabel.text = info.m_Rules;
            m_LuckyLabel.text = LuckyText(info.m_LackyList);
        }
        RefreshShake();
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestTreasureTimesSuc, OnRequestTreasureTimesSuc);
        Messenger.AddListener(MESSAGE.CatTreasure_CloseBindMB, OnCloseBindMB);
    }

    protected override void OnDestroy()
    {
        Messenger.RemoveListener(MESSAGE.CatTreasure_CloseBindMB, OnCloseBindMB);
        base.OnDestroy();
    }

    /// <summary>
    /// What a shake won: each end reward's money in the treasure's own currency (money, or bound
    /// MB), and the special reward.
    /// </summary>
    private void OnRequestTreasureTimesSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RequestTreasureTimesSuc res = msg as GameMsg_S2C_RequestTreasureTimesSuc;
        GameMsg_S2C_GetCatTreasureInfoSuc info = CatTreasureData.m_TreasureInfo;
        if (res == null)
        {
            return;
        }
        if (info != null)
        {
            info.m_RockTimes = res.m_RockTimes;
            info.m_IsFree = info.m_IsFree && m_ShakeType != SHAKE_FREE;
        }
        RefreshShake();

        RewardWndParam param = new RewardWndParam();
        if (res.m_EndRewardList != null)
        {
            foreach (TraesureEndInfo end in res.m_EndRewardList)
            {
                param.AddMoney(end.m_TreasureType == (byte)CatTreasureType.BindMBTreasure ? Money_Type.MBbind : Money_Type.GoldCoin, end.m_GetMoney);
            }
        }
        param.AddRewardItem(res.m_SpecialReward);
        UIMgr.ShowUISync(UIFlag.ui_reward, UIID, param);
    }

    private void OnCloseBindMB()
    {
        if (UIMgr.IsUIShowing(UIID) && CatTreasureData.TreasureType == CatTreasureType.BindMBTreasure)
        {
            UIMgr.CloseUI(this);
        }
    }

    private static bool HasShakesLeft
    {
        get
        {
            GameMsg_S2C_GetCatTreasureInfoSuc info = CatTreasureData.m_TreasureInfo;
            return info != null && info.m_RockTimes < info.m_MaxRockTimes;
        }
    }

    private static bool HasFreeShake
    {
        get { return CatTreasureData.m_TreasureInfo != null && CatTreasureData.m_TreasureInfo.m_IsFree; }
    }

    private void RefreshShake()
    {
        GameMsg_S2C_GetCatTreasureInfoSuc info = CatTreasureData.m_TreasureInfo;
        m_TimesLabel.text = info != null ? info.m_RockTimes + "/" + info.m_MaxRockTimes : string.Empty;
        m_CostLabel.text = info != null ? NextCost(info).ToString() : string.Empty;
        m_BtnShake.isEnabled = HasShakesLeft;
        m_BtnFreeShake.gameObject.SetActive(HasFreeShake);
    }

    /// <summary>
    /// The MB that the next shake costs: the cost row whose range of shakes holds it.
    /// </summary>
    private static uint NextCost(GameMsg_S2C_GetCatTreasureInfoSuc info)
    {
        int next = info.m_RockTimes + 1;
        if (info.m_ExpendMBDic != null)
        {
            foreach (ExpendMBConfig config in info.m_ExpendMBDic.Values)
            {
                if (config.m_MinTimes <= next && next <= config.m_MaxTimes)
                {
                    return config.m_UseMB;
                }
            }
        }
        return 0;
    }

    private static string LuckyText(List<LuckyPlayerInfo> list)
    {
        StringBuilder text = new StringBuilder();
        if (list != null)
        {
            foreach (LuckyPlayerInfo lucky in list)
            {
                text.AppendLine(lucky.m_PlayerName + " " + lucky.m_CoinNumber + " x" + lucky.m_Multiple);
            }
        }
        return text.ToString();
    }

    private void RequestShake(byte shakeType)
    {
        GameMsg_C2S_RequestTreasureTimes msg = new GameMsg_C2S_RequestTreasureTimes();
        msg.m_TreasureType = (byte)CatTreasureData.TreasureType;
        msg.m_ShakeType = shakeType;
        m_ShakeType = shakeType;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestTreasureTimesSuc);
    }

    private void OnClickShake()
    {
        if (HasShakesLeft)
        {
            RequestShake(CatTreasureData.TreasureType == CatTreasureType.BindMBTreasure ? SHAKE_BINDMB : SHAKE_NORMAL);
        }
    }

    private void OnClickFreeShake()
    {
        if (HasFreeShake)
        {
            RequestShake(SHAKE_FREE);
        }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
