/*
 * Drives the paged ring list. OnShowRingList initialises the overlapped grid with two cells, and
 * each ring unit then calls RequestSearch. The control slices the common-ring table to that unit's
 * page and passes the slice back through the InitList coroutine, which waits for the list to be
 * initialised. It tracks a 1-based current page and a page total to show or hide the arrow
 * buttons. Arrow clicks tween the active unit sideways and then move the grid to the previous or
 * next cell. m_RingUnit is the unit currently being served, and DestorySearch clears it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Network;

public class PersonalBoard_WeddingRingControl : MonoBehaviour
{
    #region Variable

    // Obj
    [SerializeField]
    PersonalBoard_WeddingRingList m_RingList = null;
    [SerializeField]
    PlayMakerFSM m_FsmRingControl = null;
    [SerializeField]
    UIImageButton m_BtnLeftArrow = null;
    [SerializeField]
    UIImageButton m_BtnRightArrow = null;
    [SerializeField]
    UIOverlappedGrid m_OverlappedGrid = null;

    // Val
    bool m_bListInit = false;
    /// <summary>
    /// Number of grid cells passed to ReinitList.
    /// </summary>
    int m_nPageCount = 2;
    PersonalBoard_WeddingRingUnit m_RingUnit = null;
    /// <summary>
    /// The current page is 1-based and the total is a ceiling of rings over page size; both are set
    /// in InitList and read by the arrow handlers.
    /// </summary>
    int m_nCurPage = 0;
    int m_nTotlePage = 0;
    TweenPosition m_TweenPos = null;

    #endregion

    #region Function
        
    public void OnShowRingList()
    {
        m_nPageCount = 2;
        m_RingList.ReinitList(m_nPageCount);
        // Once this is set, pending InitList coroutines can go on to fill their unit.
        m_bListInit = true;
    }

    public void OnHideRingList()
    {
        StopAllCoroutines();
        if (m_RingUnit != null)
        {
            m_RingUnit.OnCellHide();
        }
    }

    public void DestorySearch(PersonalBoard_WeddingRingUnit ringUnit)
    {
        m_RingUnit = null;
    }

    public void RequestSearch(PersonalBoard_WeddingRingUnit ringUnit)
    {
        m_RingUnit = ringUnit;
        RequestRingInfo(ringUnit.RingPage, ringUnit.RingCount);
    }

    void RequestRingInfo(int page, int count)
    {
        // The rings are the ring table's common rings, each with the intimacy it needs.
        List<WeddingRingInfo> ringInfoList = new List<WeddingRingInfo>();
        // Ring order follows the enumeration order of the table's dictionary values.
        foreach (WeddingCommonRingBase ringBase in PrideLor.Client.Data.StaticData.WeddingRingMgr.CommonRingInfoDic.Values)
        {
            ringInfoList.Add(new WeddingRingInfo { m_nItemID = ringBase.RingID, m_nIntimacy = ringBase.Intimacy });
        }
        List<WeddingRingInfo> specialRingInfoList = new List<WeddingRingInfo>();
        // Takes the page's slice and stops at the first index past the end. For example, page 1
        // with count 6 over 8 rings yields indices 6 and 7.
        for (int i = page * count; i < page * count + count; i++)
        {
            if (i >= 0 && i < ringInfoList.Count)
            {
                specialRingInfoList.Add(ringInfoList[i]);
            }
            else
            {
                break;
            }
        }
        // Only the latest request is applied; an earlier InitList still waiting is dropped.
        StopAllCoroutines();
        StartCoroutine(InitList(page, ringInfoList.Count, specialRingInfoList));
    }

    IEnumerator InitList(int page, int totle, List<WeddingRingInfo> ringInfoList)
    {
        while (!m_bListInit)
        {
            yield return null;
        }
        m_RingUnit.InitRingList(page, totle, ringInfoList);
        // The page from the unit is 0-based; the arrow logic uses 1-based pages.
        m_nCurPage = page + 1;
        int tempTotalCount = totle;
        int tempPageCount = m_RingUnit.RingCount;
        // Ceiling division: 13 rings at 6 per page gives 2 with remainder 1, so 3 pages. With no
        // rings the total is 0, and the right arrow is hidden.
        m_nTotlePage = tempTotalCount % tempPageCount == 0 ? tempTotalCount / tempPageCount : tempTotalCount / tempPageCount + 1;
        ArrangeArrowBtn();
    }

    void ArrangeArrowBtn()
    {
        if (m_BtnLeftArrow != null)
        {
            if (m_nCurPage <= 1)
            {
                m_BtnLeftArrow.gameObject.SetActive(false);
            }
            else
            {
                m_BtnLeftArrow.gameObject.SetActive(true);
            }
        }
        if (m_BtnRightArrow != null)
        {
            if (m_nCurPage >= m_nTotlePage)
            {
                m_BtnRightArrow.gameObject.SetActive(false);
            }
            else
            {
                m_BtnRightArrow.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    #region NGUI
        
    private void OnClickLeftBtn()
    {
        if (m_nCurPage != 1 && m_RingUnit != null)
        {
            // The unit slides 100 units over 0.2 seconds, and the grid moves only when the tween
            // finishes.
            m_TweenPos = TweenPosition.Begin(m_RingUnit.gameObject, 0.2f, new Vector3(100, 0, 0));
            m_TweenPos.onFinished = ShowPreviousPage;
        }
    }

    private void OnClickRightBtn()
    {
        if (m_nCurPage != m_nTotlePage && m_RingUnit != null)
        {
            m_TweenPos = TweenPosition.Begin(m_RingUnit.gameObject, 0.2f, new Vector3(-100, 0, 0));
            m_TweenPos.onFinished = ShowNextPage;
        }
    }

    void ShowPreviousPage(UITweener tween)
    {
        m_OverlappedGrid.DragPrevious();
        // Releasing the press after the move lets the grid settle on the new cell.
        m_OverlappedGrid.Press(false);
    }

    void ShowNextPage(UITweener tween)
    {
        m_OverlappedGrid.DragNext();
        m_OverlappedGrid.Press(false);
    }

    private void OnClickRingBlocking()
    {
        m_FsmRingControl.SendEvent("OnClick");
    }

    #endregion
}
