using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;

/// <summary>
/// One reward section of the level-up window: a title over a grid of reward cells (items, money
/// and bound M-coins). The cells are filled at once and shown after the window's open animation.
/// </summary>
public class LevelUp_RewardList : MonoBehaviour
{
    [SerializeField] private UILabel m_Title;
    [SerializeField] private UISimpleGrid m_Grid;
    [SerializeField] private GameObject m_ItemPrefab;
    [SerializeField] private float m_TitleHeight = 40f;

    private DragpanelItemCache<RewardWithVipGlobItem> m_ItemCache;

    public void CreateRewardItems(List<RewardItemElem> items, int money, int bindMCoin, string title)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<RewardWithVipGlobItem>(m_ItemPrefab, m_Grid);
        }
        m_ItemCache.ResetCache();
        SetTitle(title);

        for (int i = 0; i < items.Count; ++i)
        {
            RewardWithVipGlobItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitItemInfo(items[i]);
            }
        }
        if (money != 0)
        {
            RewardWithVipGlobItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
        if (bindMCoin != 0)
        {
            RewardWithVipGlobItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitBindMB(bindMCoin);
            }
        }
        // The cells wait hidden until ShowItems, after the window has scaled in.
        m_Grid.gameObject.SetActive(false);
    }

    public void ShowItems()
    {
        m_Grid.gameObject.SetActive(true);
    }

    public void ClearAll()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
        gameObject.SetActive(false);
    }

    public float GetHeight()
    {
        int count = m_ItemCache != null ? m_ItemCache.ItemList.Count : 0;
        int lines = (count + m_Grid.MaxPerLine - 1) / m_Grid.MaxPerLine;
        return m_TitleHeight + lines * m_Grid.CellHeight;
    }

    public void SetTitle(string title)
    {
        m_Title.text = title;
    }
}
