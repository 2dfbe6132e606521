/*
 * One page cell of the overlapped rules grid. On creation it finds the RankingRulesGrid on its
 * parent and creates ElementCount reward rows. When selected, it reads that page's data from
 * RankingData, reports the page to the rules control, fills the rows and syncs the parent grid
 * with the page index and total. Show and hide hide every row until the next fill.
 */
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Network.Ranking;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class RankingRulesItemUnit : UIOverlappedCell
{
    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    [SerializeField]
    GameObject m_ItemPrefab;

    RankingRulesGrid m_RuleGrid;

    RankingRewardItem[] m_RankingRewardItemArr;

    /// <summary>
    /// The cell index starts at 0 whatever nCellIndex is; the real index arrives through
    /// OnCellShow. The parent must carry a RankingRulesGrid, because CreateItems reads its
    /// ElementCount.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mCellIndex = 0;
        mParentGrid = parent;

        Transform trans = parent.transform;
        m_RuleGrid = trans.GetComponent<RankingRulesGrid>();

        CreateItems();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Selection runs only for the index this cell was last shown with; any other index logs an
        // error.
        if (mCellIndex == nCellIndex)
        {
            if (m_RuleGrid.RankingRulesControl != null)
            {
                // 获取当前显示的数据
                List<CRankingRewardsInfo> rankRewardsList = RankingData.GetCurrentPageData(nCellIndex, m_RuleGrid.ElementCount);
                // The page index is passed on as a ushort.
                m_RuleGrid.RankingRulesControl.RefreshRewardPage((ushort)nCellIndex);
                // 根据最新数据更新子项
                InitItems(rankRewardsList, m_RuleGrid.ElementCount, nCellIndex, m_RuleGrid.GetTotalPage());
            }
            else
            {
                Debug.LogError("m_TypeGrid.RankingControl is null in RankingTypeItemList.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {

    }

    /// <summary>
    /// Records the shown index and hides the rows until a select fills them.
    /// </summary>
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        HideAllItems();
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        HideAllItems();
    }

    /// <summary>
    /// Runs its work once per cell, while the row array is null. It instantiates ElementCount
    /// copies of the prefab; a copy without RankingRewardItem logs an error, is destroyed and is
    /// not added to the grid.
    /// </summary>
    void CreateItems()
    {
        if (m_ItemPrefab != null)
        {
            if (m_RankingRewardItemArr == null)
            {
                if (m_SimpleGrid != null)
                {
                    m_RankingRewardItemArr = new RankingRewardItem[m_RuleGrid.ElementCount];

                    GameObject go = null;
                    RankingRewardItem m_Temp = null;
                    for (int i = 0; i < m_RuleGrid.ElementCount; i++)
                    {
                        go = Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation) as GameObject;

                        m_Temp = go.GetComponent<RankingRewardItem>();
                        if (m_Temp != null)
                        {
                            m_SimpleGrid.AddItemToGrid(go);
                            m_RankingRewardItemArr[i] = m_Temp;
                        }
                        else
                        {
                            Debug.LogError("Can't find RankingRewardItem component in the instantiate of m_ItemPrefab.");
                            if (go != null)
                            {
                                Destroy(go);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Lost the reference of UISimpleGrid.");
                }
            }
        }
        else
        {
            Debug.LogWarning("ItemPrefab is null, you may lose the reference in RankingRulesItemList.");
        }
    }

    /// <summary>
    /// Shows min(items.Count, pageCount) rows and hides the rest: 7 items at 10 per page show rows
    /// 0 to 6. The loading indicator is on while the rows fill. The parent grid is synced even when
    /// m_RuleGrid is null.
    /// </summary>
    public void InitItems(List<CRankingRewardsInfo> items, int pageCount, int curPage, int totalpage)
    {

        if (m_RuleGrid != null)
        {
            m_RuleGrid.RulesLoading = true;
            // The page becomes this cell's index, so a later select for that page matches it.
            mCellIndex = curPage;
            if (items != null)
            {
                if (m_RankingRewardItemArr != null)
                {
                    HideAllItems();
                    for (int i = items.Count < pageCount ? items.Count : pageCount, j = 0; j < i; j++)
                    {
                        m_RankingRewardItemArr[j].gameObject.SetActive(true);
                        m_RankingRewardItemArr[j].InitItem(items[j]);
                    }
                }
                else
                {
                    Debug.LogError("m_RankingRewardItemArr is null, you may not create items.");
                }
            }
            else
            {
                Debug.LogError("RankingRulesItemList function InitItems's parameter is null.");
            }
            m_RuleGrid.RulesLoading = false;
        }

        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, totalpage);
        }
    }

    /// <summary>
    /// Hides every created row; nothing happens before CreateItems has built the array.
    /// </summary>
    public void HideAllItems()
    {
        if (m_RankingRewardItemArr != null)
        {
            for (int i = 0; i < m_RankingRewardItemArr.Length; i++)
            {
                m_RankingRewardItemArr[i].gameObject.SetActive(false);
            }
        }
    }


}
