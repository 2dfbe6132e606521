/*
 * Fills the first top-up reward grid from a reward list, reusing pooled views from a cache created
 * on first use with the prefab, the grid and m_VectOffset.
 */
using UnityEngine;
using PrideLor.Client.Network;
using System.Collections.Generic;
public class FirstReChargeUI_ItemList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [SerializeField]
    private GameObject m_GoPrefab;       //物品预制体

    [SerializeField]
    private Vector3 m_VectOffset = Vector3.zero;

    private DragpanelItemCache<FirstReChargeUI_Item> m_ItemCache;

    

    public void InitRewardItemList(List<RewardItemElem> rewardList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<FirstReChargeUI_Item>(m_GoPrefab, m_SimpleGrid, m_VectOffset);
        }
        // Each fill starts from a reset cache and occupies one view per reward; a null reward
        // still takes a view, and the panel position is reset once all views are placed.
        m_ItemCache.ResetCache();
        for (int i = 0; i < rewardList.Count; i++)
        {
            FirstReChargeUI_Item item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitRewardItem(rewardList[i]);
            }
        }
        m_ParentPanel.ResetPosition();
    }
	
}
