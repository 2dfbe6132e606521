using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;

/// <summary>
/// A reward tier's row of the activity center's recharge, online time, daily recharge and spend
/// and spend-for-medal pages, as the spend page's row (ActivityUI_SpendRewardLevItem): the tier's
/// target, its rewards, and its claim button, whose claim the page names.
/// </summary>
public class ActivityUI_RewardLevItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_RewardTarget;
    [SerializeField]
    private UIImageButton m_GetRewardBtn;
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private Action<ActivityCenterUI_Control> m_GetReward;
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    /// <summary>
    /// Fills the row; the button is on only while the tier can be taken. Returns how far the next
    /// row goes down, as the spend page's rows do.
    /// </summary>
    public Vector3 SetRewardLevItem(string target, bool canGet, List<RewardItemElem> itemList, int money, int bindMCoin, Action<ActivityCenterUI_Control> getReward)
    {
        m_GetReward = getReward;
        m_RewardTarget.text = target;
        m_GetRewardBtn.isEnabled = canGet;

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }
        m_ItemCache.ResetCache();
        foreach (RewardItemElem elem in itemList)
        {
            m_ItemCache.OccupyItem().InitGlobItem(elem);
        }
        if (money != 0)
        {
            m_ItemCache.OccupyItem().InitMoney(money);
        }
        if (bindMCoin != 0)
        {
            m_ItemCache.OccupyItem().InitMbindcoin(bindMCoin);
        }

        int count = m_ItemCache.ItemList.Count;
        int lineSum = count / m_RewardsGrid.MaxPerLine + (count % m_RewardsGrid.MaxPerLine != 0 ? 1 : 0);
        return new Vector3(0, lineSum * m_RewardsGrid.CellHeight * 0.8f + 80, 0);
    }

    /// <summary>
    /// 响应点击领取: the claim goes to the activity center the row is on.
    /// </summary>
    private void OnClickGetBtn()
    {
        ActivityCenterUI_Control wnd = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        if (wnd != null && m_GetReward != null)
        {
            m_GetReward(wnd);
        }
    }
}
