/*
 * Shows one tier of a spend-to-earn reward list: a target label, a claim button whose state
 * depends on progress, and a grid of reward goods. SetRewardLevItem stores the tier and its
 * controller, picks the target text by the activity's counting type, sets the button, and reports
 * the space this row needs to the controller before filling the grid. A click on the button passes
 * the tier's index back to the controller, which handles the claim.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Activity;

/// <summary>
/// 活动-消费赠送奖励: 等级类的奖励item
/// </summary>
public class ActivityUI_SpendRewardLevItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_RewardTarget;
    [SerializeField]
    private UIImageButton m_GetRewardBtn;
    [SerializeField]
    private UILabel m_BtnWord;
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    /// <summary>
    /// Set by SetRewardLevItem; the click handler does nothing while it is null.
    /// </summary>
    private ActivityUI_SpendRewardControl m_Control = null;
    private SpendRewardInfo m_info = null;
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;



    // Use this for initialization
    void Start()
    {
        // Applies the shared font to every label under this item once it starts.
        GlobalFunc.SetFont(this.gameObject);
    }

    /// <summary>
    /// 设置为等级类的奖励item
    /// </summary>
    /// <param name="info"></param>
    /// <param name="control"></param>
    public void SetRewardLevItem(SpendRewardInfo info, ActivityUI_SpendRewardControl control)
    {
        // A null tier only logs and returns, so the row keeps whatever it showed before.
        if (info == null)
        {
            Debug.Log("Set Reward Lev Item Error: info is null");
            return;
        }

        m_Control = control;
        m_info = info;

        // 设置目标文本
        string[] tipWordParas = new string[3];
        // The tier number and its spend target fill slots 1 and 2 of the tip parameters.
        tipWordParas[1] = info.m_nIndex.ToString();
        tipWordParas[2] = info.m_nTarget.ToString();

        // Type 1 and type 2 pick different target texts; any other type leaves the label text
        // unchanged.
        if (AllActivityData.m_SpendRewardInfo.m_type == 1)
        {
            // 统计式
            m_RewardTarget.text = SystemTips.GetTipsContent("SpendReward_TargetLevOnlyM", tipWordParas);
        }

        if (AllActivityData.m_SpendRewardInfo.m_type == 2)
        {
            // 累计式
            m_RewardTarget.text = SystemTips.GetTipsContent("SpendReward_TargetLevTotal", tipWordParas);
        }

        // 设置按钮，文本，可点击性
        m_GetRewardBtn.isEnabled = false;
        // The button starts disabled with no outline, and only the claimable branch below turns
        // both on.
        m_BtnWord.effectStyle = UILabel.Effect.None;
        // Order matters: an already-claimed tier reads as claimed even when the running total is
        // above its target.
        if (info.m_bAlreadyGet == true)
        {
            m_BtnWord.text = SystemTips.GetTipsContent("SpendReward_AlreadyGet");
        }
        else if (AllActivityData.m_SpendRewardInfo.m_nSpendGrandTotal >= info.m_nTarget)
        {
            m_GetRewardBtn.isEnabled = true;
            m_BtnWord.text = SystemTips.GetTipsContent("SpendReward_GetReward");
            m_BtnWord.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            m_BtnWord.text = SystemTips.GetTipsContent("SpendReward_GetReward");
        }

        // 设置奖励的物品列表
        int GoodsItemSum = info.m_listItem.Count;
        if (info.m_nMoney > 0)
        {
            GoodsItemSum++;
        }
        if (info.m_nBindMCoin > 0)
        {
            GoodsItemSum++;
        }
        // Line count rounded up. For 5 goods at 4 per line: 5 / 4 = 1 with remainder 1, so 2
        // lines.
        int lineSum = GoodsItemSum / m_RewardsGrid.MaxPerLine;
        if (GoodsItemSum % m_RewardsGrid.MaxPerLine != 0)
        {
            lineSum++;
        }


        // The row's height is 0.8 of a cell per line plus 80 for the label and button. For 2 lines
        // of 100-high cells: 2 × 100 × 0.8 + 80 = 240.
        Vector3 SpacePos = new Vector3(0, lineSum * m_RewardsGrid.CellHeight * 0.8f, 0);
        SpacePos.y += 80;
        // Reported before the grid is filled, so the controller can place this row from the
        // computed size alone.
        m_Control.SetSpendRewardPos(SpacePos);

        // Money and bound coin are counted in the height above only when positive, while
        // InitItemList adds their cells when they are non-zero.
        InitItemList(info.m_listItem, info.m_nMoney, info.m_nBindMCoin);
        
    }

    /// <summary>
    /// 响应点击领取
    /// </summary>
    private void OnClickGetBtn()
    {
        // Passes the tier index, not the item, so the controller works out which reward to claim.
        if (m_Control != null)
        {
            m_Control.ClickGetReward(m_info.m_nIndex);
        }
    }

    /// <summary>
    /// Item cells come first, then money, then bound coin, each added only when its amount is
    /// non-zero.
    /// </summary>
    private void InitItemList(List<RewardItemElem> itemList, int money, int bindmcoin)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }
        // Recycles the cells from the previous tier before new ones are taken.
        m_ItemCache.ResetCache();

        for (int i = 0; i < itemList.Count; ++i)
        {
            GlobUI_GoodsItem obj = m_ItemCache.OccupyItem();
            if (obj != null)
            {
                obj.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }
        }

        //Money 
        if (money != 0)
        {
            GlobUI_GoodsItem obj = m_ItemCache.OccupyItem();
            if (obj != null)
            {
                obj.InitMoney(money);
            }
        }

        //BindMCoin
        if (bindmcoin != 0)
        {
            GlobUI_GoodsItem obj = m_ItemCache.OccupyItem();
            if (obj != null)
            {
                obj.InitMbindcoin(bindmcoin);
            }
        }
    }
}
