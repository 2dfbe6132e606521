/*
 * Hosts the overlapped grid of reward-rule pages. The first InitGrid call collects the
 * RankingRulesItemUnit children; later calls re-initialise the grid. Units read ElementCount and
 * GetTotalPage from here, and they reach UIRankingRulesControl through RankingRulesControl. The
 * loading indicator and scroll bar are switched from here.
 */
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Network.Ranking;
using System.Collections.Generic;
using UnityEngine;

public class RankingRulesGrid : MonoBehaviour
{
    [SerializeField]
    UIRankingRulesControl m_RulesContral;

    [SerializeField]
    UIOverlappedGrid m_OverlappedGrid;

    /// <summary>
    /// Rows per page; GetTotalPage divides by it, so it must be above zero.
    /// </summary>
    [SerializeField]
    byte m_ElementCount;

    [SerializeField]
    GameObject m_RankRuleLoading;

    [SerializeField]
    GameObject m_ScrollBar;

    /// <summary>
    /// Set after the first InitGrid, so that children are collected into m_RulesList only once.
    /// </summary>
    bool m_bHasInited;

    List<RankingRulesItemUnit> m_RulesList = new List<RankingRulesItemUnit>();

    public List<RankingRulesItemUnit> RulesList { get { return m_RulesList; } }

    public UIRankingRulesControl RankingRulesControl { get { return m_RulesContral; } }

    public byte ElementCount { get { return m_ElementCount; } }

    /// <summary>
    /// Write-only toggle for the loading indicator; it logs a warning when the indicator is not
    /// assigned.
    /// </summary>
    public bool RulesLoading
    {
        set
        {
            if (m_RankRuleLoading != null)
            {
                m_RankRuleLoading.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find ranking rules loading animation");
            }
        }
    }

    /// <summary>
    /// 25 rows at 10 per page give 3 pages and 20 give 2; a total of 0 is raised to 1, so there is
    /// at least one page.
    /// </summary>
    public int GetTotalPage()
    {
        // ceiling operation
        int totalcount = RankingData.TotalCount;
        int count = m_ElementCount;
        int ret = (totalcount % count == 0) ? (totalcount / count) : (totalcount / count) + 1;
        if (ret == 0)
        {
            ++ret;
        }
        return ret;
    }

    public void InitGrid()
    {
        // On the first call the direct children are scanned for RankingRulesItemUnit; a child
        // without it logs an error and is skipped. Later calls only re-initialise the overlapped
        // grid. The scroll bar is then shown when the total is more than one page, e.g. 11 rows at
        // 10 per page.
        if (!m_bHasInited)
        {
            m_OverlappedGrid.InitGrid(2);

            Transform trans = null;
            RankingRulesItemUnit item = null;
            for (int i = 0, length = transform.childCount; i < length; i++)
            {
                trans = transform.GetChild(i);
                item = trans.GetComponent<RankingRulesItemUnit>();
                if (item != null)
                {
                    m_RulesList.Add(item);
                }
                else
                {
                    Debug.LogError("Can't find script component RankingTypeItemList.");
                }
            }

            m_bHasInited = true;
        }
        else
        {
            m_OverlappedGrid.ReInitGrid();
        }
		// 数据超过一页时显示滚动条
		UIUtils.SetActive(m_ScrollBar,(RankingData.TotalCount>m_ElementCount));
		
    }

    /// <summary>
    /// Returns the first collected unit that is active in the hierarchy, or null when none is.
    /// </summary>
    public RankingRulesItemUnit CurrentActiveRulesList
    {
        get
        {
            for (int i = 0, length = m_RulesList.Count; i < length; i++)
            {
                if (m_RulesList[i].gameObject.activeInHierarchy)
                {
                    return m_RulesList[i];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Forwards a drag to the rules control when one is assigned.
    /// </summary>
    void OnDrag()
    {
        if (m_RulesContral != null)
        {
            m_RulesContral.OnDragItem();
        }
    }
}
