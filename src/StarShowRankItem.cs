/*
 * Shows one row of the ranking reward list. InitItem stores a rank id and calls RefreshItem.
 * RefreshItem looks the id up through StarShowData and shows the rank band as a sprite or a text
 * label. It then fills a row grid with money amounts and reward items for the tab named by
 * StarShowRankCtrl.s_CurRewardType. That static tab value must be set before a refresh, and
 * RefreshItem can be called again to redraw the row after the tab changes.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// 动感星球排行奖励界面单元项
/// </summary>
public class StarShowRankItem : OverlappedItemBase
{
    [SerializeField]
    private UISprite m_SprRank = null;

    [SerializeField]
    private UILabel m_LblRank = null;

    [SerializeField]
    private OverlappedGrid m_RowGrid = null;

    /// <summary>
    /// Rank id given to InitItem; every refresh looks the rank info up again from this value.
    /// </summary>
    private uint m_Index = 0;

    /// <summary>
    /// Created on first use and cleared on later refreshes, so one list instance serves the row for
    /// its whole life.
    /// </summary>
    private List<object> m_RewardDataList = null;
    /*******************************
     * 公有方法 (ALL Public Method)
     * ****************************/
    #region 实现OverlappedItemBase抽象方法
    /// <summary>
    /// 初始化数据（传入的data是uint值）
    /// </summary>
    public override void InitItem(object data)
    {
        // Unboxing needs a boxed uint exactly; a boxed int or any other type throws
        // InvalidCastException here.
        m_Index = (uint)data;
        RefreshItem();
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    public override void RefreshItem()
    {
        IStarShowRankInfo info = StarShowData.GetRankInfoById(m_Index);
        if (info != null)
        {
            // The first argument is the start of the rank band and info.Index is its end; SetIndex
            // shows a single rank when they are equal and a from-to range otherwise.
            SetIndex(StarShowData.GetRankIndexFrom(info.Index), info.Index);
            // Any tab value other than the two handled leaves the grid showing whatever it showed
            // before.
            switch (StarShowRankCtrl.s_CurRewardType)
            {
                case RewardTabType.Shortlisted:
                    RefreshItemList(info.SelectedReward);
                    break;
                case RewardTabType.Fans:
                    RefreshItemList(info.FansReward);
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("StarShowRankItem.RefreshItem m_Info can not be null");
        }
    }
    /// <summary>
    /// 释放数据
    /// </summary>
    public override void DestroyItem()
    {
    }
    /// <summary>
    /// 空方法
    /// </summary>
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }
    #endregion

    /*******************************
     * 私有方法 (ALL Private Method)
     * ****************************/
    #region 相关逻辑方法

    private void RefreshItemList(IRewardBase reward)
    {
        // A null reward returns before the list is cleared, so the grid keeps its previous
        // contents.
        if (reward == null)
            return;
        //奖励列表
        if (m_RewardDataList == null)
            m_RewardDataList = new List<object>();
        else
            m_RewardDataList.Clear();
        //---元宝
        if (reward.Money > 0)
        {
            KeyValuePair<ItemNumerical_Type, int> data = new KeyValuePair<ItemNumerical_Type, int>(ItemNumerical_Type.Money, reward.Money);
            m_RewardDataList.Add(data);
        }
        if (reward.BindMoney > 0)
        {
            KeyValuePair<ItemNumerical_Type, int> data = new KeyValuePair<ItemNumerical_Type, int>(ItemNumerical_Type.MBCoin, reward.BindMoney);
            m_RewardDataList.Add(data);
        }
        //---奖励道具
        IItemBriefInfo emptyItem = null;
        if (reward.RewardItems != null)
        {
            for (int i = 0; i < reward.RewardItems.Count; i++)
            {
                emptyItem = reward.RewardItems[i];
                // Null entries and entries with a zero or negative count are skipped.
                if (emptyItem != null && emptyItem.Count > 0)
                    m_RewardDataList.Add(emptyItem);
            }
        }
        // The list mixes KeyValuePair money entries and IItemBriefInfo items, so each grid cell
        // has to handle both kinds.
        m_RowGrid.RefreshGrid(m_RewardDataList, null, null);
    }

    private void SetIndex(uint formIndex, uint toIndex)
    {
        // Example: from 2 to 2 uses sprite "mxxc_2" if the atlas has it, or else the label "2";
        // from 4 to 10 shows the "All_From_To" tip text filled with 4 and 10, and no sprite.
        if (formIndex == toIndex)
        {
            string sprName = "mxxc_" + toIndex;
            // A missing sprite component, a missing atlas or a missing sprite name all fall back
            // to the text label.
            if (m_SprRank == null || m_SprRank.atlas == null || m_SprRank.atlas.GetSprite(sprName) == null)
                sprName = null;
            if (string.IsNullOrEmpty(sprName))
            {
                sprName = formIndex.ToString();
                SetIndexLabel(sprName);
                SetIndexSprite(null);
            }
            else
            {
                SetIndexLabel(null);
                SetIndexSprite(sprName);
            }
        }
        else
        {
            SetIndexLabel(SystemTips.GetTipsContent("All_From_To", null, formIndex.ToString(), toIndex.ToString()));
            SetIndexSprite(null);
        }
    }

    /// <summary>
    /// An empty name hides the sprite node instead of assigning a blank sprite.
    /// </summary>
    private void SetIndexSprite(string sprName)
    {
        if (m_SprRank != null)
        {
            if (string.IsNullOrEmpty(sprName))
            {
                m_SprRank.gameObject.SetActive(false);
            }
            else
            {
                m_SprRank.gameObject.SetActive(true);
                m_SprRank.spriteName = sprName;
            }
        }
    }

    /// <summary>
    /// An empty text hides the label node, so exactly one of label and sprite is shown after
    /// SetIndex.
    /// </summary>
    private void SetIndexLabel(string content)
    {
        if (m_LblRank != null)
        {
            if (string.IsNullOrEmpty(content))
            {
                m_LblRank.gameObject.SetActive(false);
            }
            else
            {
                m_LblRank.gameObject.SetActive(true);
                m_LblRank.text = content;
            }
        }
    }
    #endregion

    #region 事件响应
    /// <summary>
    /// Pages the reward row back or forward; both handlers do nothing if no grid is assigned.
    /// </summary>
    private void OnClickPrev()
    {
        if (m_RowGrid != null)
        {
            m_RowGrid.ShowPre();
        }
    }

    private void OnClickNext()
    {
        if (m_RowGrid != null)
        {
            m_RowGrid.ShowNext();
        }
    }
    #endregion
}
