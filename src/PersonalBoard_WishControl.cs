/*
 * Manages the wish list. ShowWishItem asks the server for the desire list. OnGetDesireListSuc
 * appends the IDs and on-sell flags to two parallel lists and initialises the grid with two cells.
 * Wish units then call RequestSearch for their page slice, which InitList delivers once the grid
 * is ready, along with a page label. Buying sends one item to the mall cart. Deleting sends a
 * remove message; on success the ID and its flag are removed at the same index and the current
 * cell is refreshed, and on failure a tip box is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;

public class PersonalBoard_WishControl : NetMonoBehaviour
{
    #region Variable

    // Obj
    [SerializeField]
    PersonalBoard_WishList m_WishList = null;
    [SerializeField]
    PlayMakerFSM m_FsmWishControl = null;
    [SerializeField]
    UILabel m_LabelPage = null;
    [SerializeField]
    UISprite m_SpriteScollBar = null;
    [SerializeField]
    UISprite m_SpriteScollBarBack = null;

    // Val
    bool m_bListInit = false;
    int m_nPageCount = 2;
    /// <summary>
    /// Parallel lists: the flag at each index belongs to the ID at the same index.
    /// </summary>
    List<uint> m_WishItemIdList = new List<uint>();
    List<bool> m_listWishItemIsOnSell = new List<bool>();
    PersonalBoard_WishUnit m_WishUnit = null;
    #endregion

    #region Function
    /// <summary>
    /// Personal board open event
    /// </summary>
    public void ShowWishItem()
    {
        GetWishList();
    }

    public void ClearWishInfo()
    {
        // Since the success handler appends, both lists must be emptied here before the next
        // request, or entries repeat.
        StopAllCoroutines();
        if (m_WishUnit != null)
        {
            m_WishUnit.OnCellHide();
        }
        m_WishItemIdList.Clear();
        m_listWishItemIsOnSell.Clear();
        m_SpriteScollBar.gameObject.SetActive(false);
        m_SpriteScollBarBack.gameObject.SetActive(false);
    }

    public void DestorySearch(PersonalBoard_WishUnit wishUnit)
    {
        m_WishUnit = null;
    }

    public void RequestSearch(PersonalBoard_WishUnit wishUnit)
    {
        m_WishUnit = wishUnit;
        RequestWishInfo(wishUnit.WishPage, wishUnit.WishCount);
    }

    public void RequestBuyItem(uint itemID)
    {
        List<uint> tempList = new List<uint>();
        tempList.Add(itemID);
        CartControl.CallMallCart(CartControl.CartType.MallCart_WishBox, tempList);
    }

    public void RequestDeleteItem(uint itemID)
    {
        GameMsg_C2S_RemoveDesireItem msg = new GameMsg_C2S_RemoveDesireItem();
        msg.m_nTypeID = itemID;
        NetworkMgr.SendMsg(msg);
        // The wait ends on either the success or the failure message type.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RemoveDesireSuc, GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL);
    }
    #endregion

    #region Network

    private void Start()
    {
        // Handlers are registered in Start, so responses arriving before Start are not handled
        // here.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDesireListSuc, OnGetDesireListSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL, OnRemoveDesireFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveDesireSuc, OnRemoveDesireSuc);
    }

    void GetWishList()
    {
        GameMsg_C2S_GetDesireList msg = new GameMsg_C2S_GetDesireList();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetDesireListSuc);
    }

    void RequestWishInfo(int page, int count)
    {
        int totalCount = m_WishItemIdList.Count;
        int totalPage = (totalCount - 1) / count;
        List<uint> specialWishItemList = new List<uint>();
        List<bool> specialListIsWishItemOnSell = new List<bool>();
        
        int maxIndex = page * count;
        // Takes the page's slice and stops at the end of the list. For example, page 1 with count
        // 6 over 8 wishes yields indices 6 and 7.
        for (int i = maxIndex; i < maxIndex + count; i++)
        {
            if (i >= totalCount)
            {
                break;
            }
            specialWishItemList.Add(m_WishItemIdList[i]);
            specialListIsWishItemOnSell.Add(m_listWishItemIsOnSell[i]);
        }
        StopAllCoroutines();
        StartCoroutine(InitList(page, m_WishItemIdList.Count, specialWishItemList, specialListIsWishItemOnSell));
    }

    IEnumerator InitList(int page, int totle, List<uint> wishItemIdList,List<bool> listIsItemOnSell)
    {
        while (!m_bListInit)
        {
            yield return null;
        }
        m_WishUnit.InitWishList(page, totle, wishItemIdList, listIsItemOnSell);
        int tempTotalCount = totle;
        int tempPageCount = m_WishUnit.WishCount;
        // Ceiling division; an empty list gives 0, which is raised to 1 so the label reads 1/1.
        int tempTotalPage = tempTotalCount % tempPageCount == 0 ? tempTotalCount / tempPageCount : tempTotalCount / tempPageCount + 1;
        if (tempTotalPage == 0)
        {
            tempTotalPage++;
        }
        m_LabelPage.text = (page + 1).ToString() + "/" + tempTotalPage.ToString();
        m_SpriteScollBar.gameObject.SetActive(true);
        m_SpriteScollBarBack.gameObject.SetActive(true);
    }

    void OnRemoveDesireSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDesireSuc sucMsg = msg as GameMsg_S2C_RemoveDesireSuc;
        if (sucMsg != null)
        {
            // The entry is removed only if present, but the current cell is refreshed either way.
            if (m_WishItemIdList.Contains(sucMsg.m_nTypeID))
            {
                int removeIndex = m_WishItemIdList.IndexOf(sucMsg.m_nTypeID);
                m_WishItemIdList.RemoveAt(removeIndex);
                m_listWishItemIsOnSell.RemoveAt(removeIndex);
            }
            m_WishList.RefreshCurrent();
        }
    }

    void OnRemoveDesireFail(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDesireItemFail failMsg = msg as GameMsg_S2C_RemoveDesireItemFail;
        if (failMsg != null)
        {
            // The failure message carries a key that SystemTips turns into display text.
            string errMessage = SystemTips.GetTipsContent(failMsg.m_strEorror);
            TipsBoxMgr.ShowOKTipsBox(errMessage);
        }
    }
    #endregion

    #region NGUI
    private void OnClickWishBlocking()
    {
        m_FsmWishControl.SendEvent("OnClick");
    }

    private void OnGetDesireListSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetDesireListSuc sucMsg = msg as GameMsg_S2C_GetDesireListSuc;
        if (sucMsg != null)
        {
            // The IDs and flags are appended in server order, keeping them aligned by index.
            m_WishItemIdList.AddRange(sucMsg.mListWish);
            m_listWishItemIsOnSell.AddRange(sucMsg.m_listWishIsOnSell);
        }

        m_SpriteScollBar.gameObject.SetActive(false);
        m_SpriteScollBarBack.gameObject.SetActive(false);
        m_nPageCount = 2;
        m_WishList.ReinitList(m_nPageCount);
        m_bListInit = true;
    }
    #endregion
}
