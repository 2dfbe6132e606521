/*
 * Reward cells come from a cache that is made on the first InitReward and reset on each later
 * call. Cells from an earlier draw are reused and do not pile up in the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;

/// <summary>
/// The magic array's reward panel after a draw: the rewards won and the cost paid; closing it
/// brings the window's main view back.
/// </summary>
public class MagicArray_RewardControl : MonoBehaviour
{
    [SerializeField] private UISimpleGrid m_Grid;
    [SerializeField] private GameObject m_ItemPrefab;
    [SerializeField] private GlobUI_GoodsItem m_CostItem;

    private DragpanelItemCache<RewardWithVipGlobItem> m_ItemCache;

    public void InitReward(ushort index, uint costItemType, int costItemCount, List<MagicArrayRewardInfo> rewards)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<RewardWithVipGlobItem>(m_ItemPrefab, m_Grid);
        }
        m_ItemCache.ResetCache();
        // Each reward takes one cell in list order. When the cache gives no cell, that reward is
        // skipped.
        for (int i = 0; i < rewards.Count; ++i)
        {
            RewardWithVipGlobItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitItemInfo(rewards[i].m_RewardItem);
            }
        }
        // The cost count is cast to ushort, so a count of 65536 would show as 0. The last argument
        // is passed as 0.
        m_CostItem.InitGlobItem(costItemType, (ushort)costItemCount, 0);
    }

    public void ClearReward()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    void OnClickClose()
    {
        ClearReward();
        gameObject.SetActive(false);
        // The window is found among this object's parents. If there is none, the panel only clears
        // and hides.
        MagicArray_ControlWnd wnd = NGUITools.FindInParents<MagicArray_ControlWnd>(gameObject);
        if (wnd != null)
        {
            wnd.ShowMainUI();
        }
    }
}
