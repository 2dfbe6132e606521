/*
 * Shows one time-based reward entry whose text, receive button and mask background follow the
 * entry's receive state. InitItem and RefreshItem both rebuild from the stored DurationRewardInfo,
 * and hiding the item drops it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.LoveFund;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LoveFund;
using UnityEngine;

public class DurationRewardItem :OverlappedItemBase
{
    [SerializeField] private UILabel m_ContentLabel;
    [SerializeField] private GameObject m_ReceiveBtn;
    [SerializeField] private GameObject m_MaskBG;

    private DurationRewardInfo m_rewardInfo;

    public override void InitItem(object data)
    {
        m_rewardInfo = data as DurationRewardInfo;

        InitRewrdItem();
    }

    public override void RefreshItem()
    {
        InitRewrdItem();
    }

    public override void DestroyItem()
    {
        
    }

    public override void OnHideItem()
    {
        ClearItemData();

        base.OnHideItem();
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        
    }

    private void InitRewrdItem()
    {
        if (m_rewardInfo != null)
        {
            // Both are hidden first so only the branch for the current state turns one on. For a
            // state outside the three, the label keeps its old text.
            UIUtils.SetActive(m_ReceiveBtn, false);
            UIUtils.SetActive(m_MaskBG, false);

            if (m_rewardInfo.m_FundState == FundReceiveState.CanNotReceive)
            {
                // Remaining time is the full NeedTime before investing; after investing it is
                // NeedTime minus the invested duration, e.g. 3600 - 1000 = 2600.
                uint remainTime = 0;

                if (LoveFundData.CurInvestState == FundInvestState.NotInvest)
                {
                    remainTime = m_rewardInfo.m_NeedTime;
                }
                else
                {
                    remainTime = m_rewardInfo.m_NeedTime - (uint)LoveFundData.InvestTimeLength;
                }

                UIUtils.LabelShow(m_ContentLabel, "LoveFund_NotReceiveContent", remainTime, m_rewardInfo.m_MB);
            }
            else if (m_rewardInfo.m_FundState == FundReceiveState.CanReceive)
            {
                UIUtils.SetActive(m_ReceiveBtn, true);

                UIUtils.LabelShow(m_ContentLabel, "LoveFund_CanReceiveContent", m_rewardInfo.m_MB);
            }
            else if (m_rewardInfo.m_FundState == FundReceiveState.HasReceive)
            {
                UIUtils.SetActive(m_MaskBG, true);
                UIUtils.LabelShow(m_ContentLabel, "LoveFund_HasReceiveContent", m_rewardInfo.m_MB);
            }
        }
    }

    private void OnClickReceiveReward()
    {
        // Unlike CountRewardItem, this checks no receive state and sends the request for any
        // state.
        if(m_rewardInfo != null)
            LoveFundLogic.RequestReceiveReward(m_rewardInfo.m_nFundRewardIndex);
    }

    private void ClearItemData()
    {
        m_rewardInfo = null;
    }
}
