/*
 * Holds the settings that RankingDetailItemUnit cells read when they are created: PageSize,
 * ItemOffset, TypeId and DetailItemPrefab. It also passes ranking pages to whichever cell is
 * active. InitGrid destroys all child cells and rebuilds the UIOverlappedGrid on first use or
 * after the prefab changes; otherwise it only reinitialises the existing cells.
 * RefreshDetailRankingInfos turns the total into a page count and hands the data to the first
 * active cell, and UpdatePageLabel shows the page number.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankingDetailGrid : MonoBehaviour
{
    [SerializeField]
    private UIRankingDetailControl m_DetailControl;
    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;
    /// <summary>
    /// Each cell creates this many item rows, and the total count is divided by it to get the page
    /// count.
    /// </summary>
    private byte m_PageSize = 5;
    [SerializeField]
    private int m_DefualtModelIndex;

    private bool m_bHasInited;
    [SerializeField]
    private UILabel m_PageLabel;

    public byte PageSize
    {
        get { return m_PageSize; }
        set { m_PageSize = value; }
    }

    public float ItemOffset
    {
        get;
        set;
    }

    public byte TypeId { get; set; }

    private GameObject m_DetailItemPrefab;
    public GameObject DetailItemPrefab
    {
        get { return m_DetailItemPrefab; }
        // The first assignment, or a different prefab including null, flags a rebuild. Assigning
        // the same prefab clears any pending flag.
        set
        {
            if (m_DetailItemPrefab == null)
            {
                m_DetailItemPrefab = value;
                m_bNeedReinit = true;
            }
            else
            {
                if (value == m_DetailItemPrefab)
                {
                    m_bNeedReinit = false;
                }
                else
                {
                    m_DetailItemPrefab = value;
                    m_bNeedReinit = true;
                }
            }
        }
    }
    /// <summary>
    /// Read and cleared by InitGrid.
    /// </summary>
    private bool m_bNeedReinit;

    public UIRankingDetailControl DetailControl
    {
        get { return m_DetailControl; }
    }

    public void InitGrid()
    {
        if (!m_bHasInited || m_bNeedReinit)
        {
            Transform tempChild = null;
            // Runs childCount times and always takes child 0. Reparenting the child to the root
            // removes it from this transform at once, so the next GetChild(0) reaches the next
            // child even though Destroy only takes effect at the end of the frame.
            for (int i = transform.childCount; i > 0; --i)
            {
                tempChild = transform.GetChild(0);
                tempChild.parent = tempChild.root;
                if (tempChild != null)
                {
                    Destroy(tempChild.gameObject);
                }
            }

            m_OverlappedGrid.InitGrid(2);
            m_bHasInited = true;
            m_bNeedReinit = false;
        }
        else
        {
            // Same prefab and already built, so the existing cells are reused.
            m_OverlappedGrid.ReInitGrid();
        }
    }

    public void RefreshDetailRankingInfos(List<CRankingDataInfo> infos, ushort total, ushort curPage, bool needModel)
    {
        RankingDetailItemUnit list = CurrentActiveDetailList();
        if (list != null)
        {
            // Rounds up. Example with PageSize 5: a total of 12 gives 1 + 2 = 3 pages, a total of
            // 10 gives 0 + 2 = 2, and a total of 0 gives 0.
            int totalPage = (total % m_PageSize == 0) ? 0 : 1;
            totalPage += total / m_PageSize;

            if (needModel)
            {
                // Passing the default index makes the cell click that row, which loads its models.
                list.UpdateItems(infos, (ushort)totalPage, curPage, m_DefualtModelIndex);
            }
            else
            {
                list.UpdateItems(infos, (ushort)totalPage, curPage);
            }
            
        }
        else
        {
            Debug.LogError("There is no valid RankingDetailItemList object.");
        }
    }

    public void UpdatePageLabel(int curPage, int totalPage)
    {
        if (m_PageLabel != null)
        {
            // curPage is zero-based and shown plus one. When there are no pages the label reads
            // page 1 of 1.
            if (totalPage > 0)
            {
                m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", string.Empty, (1 + curPage).ToString(), totalPage.ToString());
            }
            else
            {
                m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", string.Empty, "1", "1");
            }
        }
    }

    /// <summary>
    /// Returns the first child that is active in the hierarchy. The result is null when no child is
    /// active or that child lacks a RankingDetailItemUnit.
    /// </summary>
    private RankingDetailItemUnit CurrentActiveDetailList()
    {
        int childCount = transform.childCount;
        Transform tempChild = null;
        for (int i = 0; i < childCount; ++i)
        {
            tempChild = transform.GetChild(i);
            if (tempChild.gameObject.activeInHierarchy)
            {
                return tempChild.GetComponent<RankingDetailItemUnit>();
            }
        }
        return null;
    }
}
