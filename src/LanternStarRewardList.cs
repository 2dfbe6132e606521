/*
 * Builds a scrollable row of star reward boxes and scrolls a chosen box to a dock point. Start
 * fills the grid with a left spacer, one item per entry in LanternData.m_StarRewardList and a
 * right spacer, then scrolls to the current index. InitRewardList may arrive before or after
 * Start. Before Start, it only stores the index, and m_bNeedIgnore stops Start from replacing it
 * with the first reward's index. After Start, it scrolls at once. RefreshRewardList redraws a
 * single box when its reward data changes.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Lantern;

public class LanternStarRewardList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel    m_DragPanel         = null;
    [SerializeField]
    private UISimpleGrid        m_SimpleGrid        = null;
    [SerializeField]
    private Transform           m_TransDock         = null;
    [SerializeField]
    private GameObject          m_GoRewardPrefab    = null;
    [SerializeField]
    private GameObject          m_GoBlockLeft       = null;
    [SerializeField]
    private GameObject          m_GoBlockRight      = null;

    private bool                m_bHasStart         = false;
    /// <summary>
    /// Set when InitRewardList runs before Start, so the requested index survives Start.
    /// </summary>
    private bool                m_bNeedIgnore       = false;
    private byte                m_nCurRewardIndex   = 0;
    /// <summary>
    /// Index of the box last scrolled to the dock. Start sets it to the first reward, so scrolling
    /// to the first reward then does nothing.
    /// </summary>
    private byte                m_nDockRewardIndex  = 0;
    private List<LanternStarRewardItem> m_ListRewardItems = new List<LanternStarRewardItem>();

    public byte CurRewardIndex { get { return m_nCurRewardIndex; } }

    public byte DockRewardIndex { get { return m_nDockRewardIndex; } set { m_nDockRewardIndex = value; } }

    public void InitRewardList(byte rewardIndex)
    {
        if (m_bHasStart)
        {
            MoveToScene(rewardIndex);
        }
        else
        {
            m_bNeedIgnore = true;
            m_nCurRewardIndex = rewardIndex;
        }
    }

    /// <summary>
    /// Redraws only the first item with a matching index; if none matches, nothing changes.
    /// </summary>
    public void RefreshRewardList(byte rewardIndex, LanternStarRewardInfo rewardInfo)
    {
        for (int i = 0, imax = m_ListRewardItems.Count; i < imax; ++i)
        {
            LanternStarRewardItem rewardItem = m_ListRewardItems[i];
            if (rewardItem != null)
            {
                if (rewardItem.RewardIndex == rewardIndex)
                {
                    rewardItem.InitRewardItem(rewardInfo);
                    break;
                }
            }
            else
            {
                Debug.LogError("LanternStarRewardList RefreshRewardList failed.LanternStarRewardItem can not be null.");
            }
        }
    }

    /// <summary>
    /// Does nothing when the index is already docked or no grid entry has that index. Entries
    /// without a LanternStarRewardItem are passed over.
    /// </summary>
    public void MoveToScene(byte rewardIndex)
    {
        if (m_nDockRewardIndex != rewardIndex)
        {
            List<GameObject> gridItems = m_SimpleGrid.GridItems;
            for (int i = 0, imax = gridItems.Count; i < imax; ++i)
            {
                GameObject goRewardItem = gridItems[i];
                if (goRewardItem != null)
                {
                    LanternStarRewardItem rewardItem = goRewardItem.GetComponent<LanternStarRewardItem>();
                    if (rewardItem != null && rewardItem.RewardIndex == rewardIndex)
                    {
                        // Both points are converted into the panel's local space, so their
                        // difference is the shift that moves the item onto the dock.
                        Vector3 localRewardItemPos = m_DragPanel.cachedTransform.InverseTransformPoint(goRewardItem.transform.position);
                        Vector3 localDockItemPos   = m_DragPanel.cachedTransform.InverseTransformPoint(m_TransDock.position);
                        Vector3 moveOffset         = localDockItemPos - localRewardItemPos;
                        m_DragPanel.MoveRelative(moveOffset);
						// Clamping to bounds can stop short of the dock for boxes near either end,
						// but the index is still recorded as docked.
						m_DragPanel.RestrictWithinBounds (true);
                        m_nDockRewardIndex = rewardIndex;
                        m_nCurRewardIndex  = m_nDockRewardIndex;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternStarRewardList MoveToScene failed.LanternStarRewardItem can not be null.");
                }
            }
        }
    }

    void Start()
    {
        // Set first, so any later InitRewardList call scrolls directly.
        m_bHasStart = true;

        if (m_GoRewardPrefab != null && m_SimpleGrid != null)
        {
            // Only the first created item sets the dock index. With rewards 1 to 5 and
            // InitRewardList(3) called before Start, dock is 1 and current is 3, so the final
            // MoveToScene scrolls to box 3. Without that call both are 1 and no scroll happens.
            bool                               isFirstInit = true;
            List<LanternStarRewardInfo> rewardInfoList = LanternData.m_StarRewardList;
            
             m_SimpleGrid.AddItemToGrid(m_GoBlockLeft);
             m_GoBlockLeft.transform.localScale = Vector3.one;
			for (int i = 0, imax = rewardInfoList.Count; i < imax; ++i)
            {
                GameObject goReward = GameObject.Instantiate(m_GoRewardPrefab, m_GoRewardPrefab.transform.position, m_GoRewardPrefab.transform.rotation) as GameObject;
                if (goReward != null)
                {
                    LanternStarRewardItem rewardItem = goReward.GetComponent<LanternStarRewardItem>();
                    if (rewardItem != null)
                    {
                        m_SimpleGrid.AddItemToGrid(goReward);
                        rewardItem.InitRewardItem(rewardInfoList[i]);
                        m_ListRewardItems.Add(rewardItem);
                        if (isFirstInit)
                        {
                            isFirstInit        = false;
                            m_nDockRewardIndex = rewardItem.RewardIndex;
                            if (!m_bNeedIgnore)
                            {
                                m_nCurRewardIndex  = m_nDockRewardIndex;
                            }
                        }
                        GlobalFunc.SetFont(rewardItem.gameObject);
                    }
                    else
                    {
                        // Instances without a LanternStarRewardItem are destroyed and never added
                        // to the grid.
                        GameObject.Destroy(goReward);
                    }
                }
            }
            m_SimpleGrid.AddItemToGrid(m_GoBlockRight);
            m_GoBlockRight.transform.localScale = Vector3.one;

            MoveToScene(m_nCurRewardIndex);
        }
    }
}
