using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

/// <summary>
/// The inviter's window of the invitation reward, shown when the server has sent the inviter's
/// info: the player's invitation code, how many players it has brought in, the rule, and the
/// reward tiers for that count. A tier is claimed only while it waits to be claimed; the reply
/// (MainLogic shows its tip) marks it claimed.
/// </summary>
public class RecruitUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_CodeLabel;
    [SerializeField]
    private UILabel m_CumulationLabel;
    [SerializeField]
    private UILabel m_RuleLabel;
    [SerializeField]
    private UISimpleGrid m_RewardGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private DragpanelItemCache<RecruitUI_RewardItem> m_ItemCache;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_recruit; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_CodeLabel.text = RecruitData.m_strInvitationCode;
        m_CumulationLabel.text = RecruitData.m_nCumulation.ToString();
        m_RuleLabel.text = RecruitData.m_strInviteRule;
        InitRewardList();
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc, OnGetRewardSuc);
    }

    private void OnGetRewardSuc(GameMsgBase msg)
    {
        InitRewardList();
    }

    /// <summary>
    /// The tiers, each named by its level.
    /// </summary>
    private void InitRewardList()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<RecruitUI_RewardItem>(m_ItemPrefab, m_RewardGrid);
        }
        m_ItemCache.ResetCache();
        for (int i = 0; i < RecruitData.m_AccumulateRewardList.Count; i++)
        {
            RecruitUI_RewardItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.gameObject.name = "Level" + RecruitData.m_AccumulateRewardList[i].m_nLevel;
                item.InitRewardItem(RecruitData.m_AccumulateRewardList[i], this);
            }
        }
    }

    public void RequestReward(BindInvCodeRewardInfo info)
    {
        if (info.m_nReceivedFlag != (byte)RecruitRewardFlag.UnReward)
        {
            return;
        }
        GameMsg_C2S_GetInvitationInviterReward msg = new GameMsg_C2S_GetInvitationInviterReward();
        msg.m_nType = (byte)RecruitRewardType.Acclumulate;
        msg.m_nLevel = info.m_nLevel;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc, GameMsgType.MSG_S2C_GetInvitationInviterRewardFail);
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
