/*
 * Shows a single reward cell inside the pushed-feature reward strip. InitItem stores a
 * RewardItemOrMoney and draws it through the shared goods widget, while ClearData lets the owning
 * PushFuncItem drop that reference.
 */
using PrideLor.Client.Network;
using UnityEngine;

public class PushFuncRewardItem : OverlappedItemBase
{
    [SerializeField] private GlobUI_GoodsItem m_GlobItem;
    private RewardItemOrMoney m_RewardInfo = null;
    public override void DestroyItem()
    { 
    }

    public override void OnHideItem()
    {
    }

    public override void InitItem(object data)
    {
        m_RewardInfo = data as RewardItemOrMoney;
        RefreshItem();
    }

    public override void RefreshItem()
    {
        // Priority is an item first, then bound coin if above zero, then money if above zero. An
        // entry with none of these leaves the widget showing whatever it had before.
        if (m_RewardInfo != null && m_GlobItem != null)
        {
            RewardItemElem rewardItem = m_RewardInfo.m_RewardItem;
            if (rewardItem != null)
            {
                if (m_GlobItem != null)
                {
                    m_GlobItem.InitGlobItem(rewardItem.m_nItemID, rewardItem.m_nCount,rewardItem.m_nMatune);
                }
            }
            else if(m_RewardInfo.m_nBindMCoin > 0)
            {
                if (m_GlobItem != null)
                {
                    m_GlobItem.InitMbindcoin(m_RewardInfo.m_nBindMCoin);
                }
            }
            else if (m_RewardInfo.m_nMoney > 0)
            {
                if (m_GlobItem != null)
                {
                    m_GlobItem.InitMoney(m_RewardInfo.m_nMoney);
                }
            }
        }
    }
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }
    #region Clear
    /// <summary>
    /// Drops the reward reference only; the widget keeps its current display until the next
    /// InitItem.
    /// </summary>
    public void ClearData()
    {
        m_RewardInfo = null;
    }
    #endregion
}
