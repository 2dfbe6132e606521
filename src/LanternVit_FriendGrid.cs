/*
 * Pages the friend id list for the Vit panel. A LanternVit_FriendUnit asks for its page through
 * RequestSearch, which picks the accept or send list by the control's current type and copies that
 * page's ids into ShowItems. It then fills the unit in a coroutine before updating the page label
 * and clearing loading. ShowItems is also what the control's All button sends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;


public class LanternVit_FriendGrid : MonoBehaviour
{
    [SerializeField]
    LanternVitControl m_LanternVitCtrl;
    [SerializeField]
    LanternVit_FriendList m_FriendList;
    [SerializeField]
    UILabel m_LblPage;

    /// <summary>
    /// Passed to the friend list on every reset and set back to 2 each time.
    /// </summary>
    private int m_PageCount = 2;
    private int m_PerPageCount = 0;

    private ELanternVitType m_CurFilterType;
    private LanternVit_FriendUnit m_RequestUnit;

    private List<uint> m_ShowItems = new List<uint>();
    public List<uint> ShowItems
    {
        get { return m_ShowItems; }
    }

    #region API 

    public void ShowLoading(bool isLoading)
    {
        if (m_FriendList != null)
        {
            m_FriendList.IsLoading = isLoading;
        }
    }

    public void ResetFilter(ELanternVitType filterType, bool bViolent)
    {
        // bViolent forces a rebuild even when the type is unchanged.
        if (m_CurFilterType != filterType ||bViolent)
        {
            m_CurFilterType = filterType;
            m_PageCount = 2;
            m_FriendList.ReinitList(m_PageCount);
        }
    }

    public void DestorySearch(LanternVit_FriendUnit unit)
    {
        // Clears the current requester, whichever unit is passed.
        m_RequestUnit = null;
    }

    public void RequestSearch(LanternVit_FriendUnit requestUnit)
    {        
        m_RequestUnit = requestUnit;
        m_PerPageCount = requestUnit.MaxShowCount;
        int curPage = requestUnit.CurPageIndex;
        List<uint> arrayFriend = null;
       
        switch (m_LanternVitCtrl.VitFriendType)
        {
          case ELanternVitType.LANTERN_VIT_ACCEPT:
                arrayFriend = LanternData.m_AcceptIdList;
                break;
          case ELanternVitType.LANTERN_VIT_SEND:
                arrayFriend = LanternData.m_SendIdList; 
                break;
          default:
                break;
        }   
         
        if (arrayFriend!=null)
        {
            m_ShowItems.Clear();
            // Copies one page and stops at the end of the list; page 1 at 3 per page reads indices
            // 3 to 5. A negative start index copies nothing.
            for (int i = curPage * m_PerPageCount; i < curPage * m_PerPageCount + m_PerPageCount; i++)
            {
                if (i < arrayFriend.Count && i >= 0)
                {
                    m_ShowItems.Add(arrayFriend[i]);
                }
                else
                {
                    break;
                }
            }
            // Only the latest request fills the unit; any earlier InitList still running is
            // stopped.
            StopAllCoroutines();
            StartCoroutine(InitList(curPage, arrayFriend.Count, m_ShowItems, m_LanternVitCtrl));
        }
    }
    #endregion
 
    #region UI Control
    private IEnumerator InitList(int page, int totle, List<uint> itemlist , LanternVitControl uiControl)
    {
        IEnumerator itor = m_RequestUnit.InitFriends(page, totle, itemlist, uiControl);
        while (itor.MoveNext())
        {
            yield return null;
        }

        int totalCount = totle;
        // A per-page count of zero counts as 1, so the division is safe. Pages round up, so 7 ids
        // at 3 per page give 3 pages, and an empty list still shows page 1 of 1.
        int curPageCount = m_PerPageCount == 0 ? 1 : m_PerPageCount;
        int totalPage = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
        if (totalPage == 0)
        {
            totalPage++;
        }
        m_LblPage.text = SystemTips.GetTipsContent("LanternVit_Page", new string[] { string.Empty,(page + 1).ToString(),totalPage.ToString()});
        
        if (m_FriendList != null)
        {
            m_FriendList.IsLoading = false;
        }
    }
    #endregion
}
