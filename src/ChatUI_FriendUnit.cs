/*
 * Shows one page of friends as a row of up to m_PlayerItemMaxCount player items inside an
 * overlapped grid cell. When the grid creates the cell, the cell finds its parent
 * ChatUI_PlayerList and creates the item objects from the prefab inside a simple grid, all hidden.
 * On refresh or hide, the cell resets its page index and hides every item. PlayerInfoList picks a
 * FriendData list by the parent's m_friendType, cuts out the page for mCellIndex, and passes it to
 * InitList. InitList fills the items and reports the current page and page count to the parent
 * grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Common;

public class ChatUI_FriendUnit : UIOverlappedCell 
{
    [SerializeField]
    int m_PlayerItemMaxCount = 7;//聊天玩家一行个数

    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    [SerializeField]
    UISimpleGrid m_SimpleGrid;
    [SerializeField]
    GameObject m_itemPreb;

    /// <summary>
    /// Number of items activated for the current page. OnCellRefresh and OnCellHide reset it to 0.
    /// </summary>
    int mShowCount = 0;
    ChatUI_PlayerItem[] chatUI_PlayerItem = null;
    ChatUI_PlayerList chatUI_PlayerList = null;

    /// <summary>
    /// Each call creates m_PlayerItemMaxCount copies of the prefab at the prefab's own position and
    /// rotation. A copy without ChatUI_PlayerItem is destroyed and its array slot is not set. The
    /// other copies are added to the grid and hidden until InitList activates them.
    /// </summary>
    void CreateRankList()
    {
        if (null != m_itemPreb)
        {
            if (chatUI_PlayerItem == null)
            { 
                // The array is allocated only once, so its length is fixed by m_PlayerItemMaxCount
                // at the first call.
                chatUI_PlayerItem = new ChatUI_PlayerItem[m_PlayerItemMaxCount]; 
            }
            for (int i = 0; i < m_PlayerItemMaxCount; i ++ )
            {
                GameObject itemObj = (GameObject)GameObject.Instantiate(m_itemPreb, m_itemPreb.transform.position, m_itemPreb.transform.rotation);
                if (null != itemObj)
                {
                   ChatUI_PlayerItem item = itemObj.GetComponent<ChatUI_PlayerItem>();
                   if (null != item)
                   {
                       m_SimpleGrid.AddItemToGrid(itemObj, m_Shifting);

                       // Kept hidden so the cell shows nothing until page data is bound.
                       itemObj.SetActive(false);
                       chatUI_PlayerItem[i] = item;
                   }
                   else
                   {
                       GameObject.Destroy(itemObj);
                   }
                }
            }
        }
    }
    
    #region implement interface UIOverlappedCell
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Starts at page 0; OnCellShow later stores the real index.
        mCellIndex = 0;
        // The parent list supplies the friend type and option list that PlayerInfoList and
        // InitList read, so it must exist above this object before a page is drawn.
        chatUI_PlayerList = NGUITools.FindInParents<ChatUI_PlayerList>(this.gameObject);
        CreateRankList();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        PlayerInfoList();
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        mCellIndex = 0;
        mShowCount = 0;
        for (int i = 0; i < m_PlayerItemMaxCount; i++)
        {
            chatUI_PlayerItem[i].gameObject.SetActive(false);
        }

        //执行到此方法，异步数据肯定还未加载回来
        mParentGrid.SyncCell(0, 0);
        // Fills page 0 from whatever FriendData holds now. If there are friends, InitList syncs
        // the parent grid again with the real page count; with none, the 0/0 sync above stays.
        PlayerInfoList();

    }

    public override void OnCellShow(int nCellIndex)
    {
        // Only records the index and does not redraw the items.
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;
        for (int i = 0; i < m_PlayerItemMaxCount; i++)
        {
            chatUI_PlayerItem[i].gameObject.SetActive(false);
        }
    }

    #endregion

    #region 聊天界面逻辑
    /// <summary>
    /// 玩家列表信息
    /// </summary>
    public void PlayerInfoList()
    {
        List<FriendInfo> mfriendList = GetPlayers(chatUI_PlayerList.m_friendType);
        // Example with 7 per page, 17 friends and mCellIndex 2: index is 14 and leftCount is 3, so
        // GetRange(14, 3) returns the last three. When index is at or past Count, nothing is drawn
        // and the grid is not synced.
        int index = mCellIndex * m_PlayerItemMaxCount;
        if (index < mfriendList.Count)
        {
            int leftCount = mfriendList.Count - mCellIndex * m_PlayerItemMaxCount;
            if (leftCount > m_PlayerItemMaxCount)
                leftCount = m_PlayerItemMaxCount;
            List<FriendInfo> listPlayerViewDatas = mfriendList.GetRange(index, leftCount);
            InitList(mCellIndex, mfriendList.Count, listPlayerViewDatas);
        }
    }
    /// <summary>
    /// 列出玩家信息
    /// </summary>
    /// <param name="nCurPage">当前页码</param>
    /// <param name="nTotalCount">玩家总数</param>
    /// <param name="mplayerList">玩家列表</param>
    public void InitList(int nCurPage, int nTotalCount, List<FriendInfo> mplayerList)
    {
        // Only the first mShowCount items are activated and filled here. Hiding the rest is done
        // by OnCellRefresh and OnCellHide.
        mShowCount = m_PlayerItemMaxCount > mplayerList.Count ? mplayerList.Count : m_PlayerItemMaxCount;
        for (int i = 0; i < mShowCount; ++i)
        {
            chatUI_PlayerItem[i].gameObject.SetActive(true);
            ChatUI_PlayerItem SingleChatUI_PlayerBanner = chatUI_PlayerItem[i].GetComponent<ChatUI_PlayerItem>();
            if (null != SingleChatUI_PlayerBanner)
            {
                SingleChatUI_PlayerBanner.Show(mplayerList[i], chatUI_PlayerList.friendOptionList, chatUI_PlayerList.m_friendType);
            }
        }
        //通知基类
        mCellIndex = nCurPage;

        // Rounds up to whole pages: 17 friends at 7 per page give 16/7+1 = 3, and 14 give 13/7+1 =
        // 2. A total of 0 gives 1 because integer division truncates -1/7 to 0.
        int nPage = (nTotalCount - 1) / m_PlayerItemMaxCount + 1;
        if (null != mParentGrid)
        {
            mParentGrid.SyncCell(nCurPage, nPage);
        }
    }
    /// <summary>
    /// 获取玩家信息
    /// </summary>
    List<FriendInfo> GetPlayers(FriendType sType)
    {        
        // ChatFriend and PlayerMate return the FriendData lists themselves. FriendList builds a
        // new list with online friends first, then offline ones, keeping source order within each
        // group and logging and skipping null entries. Any other type returns null.
        switch (sType)
        {
            case FriendType.ChatFriend:
                return FriendData.m_ChatMateList;
            case FriendType.FriendList:        
                List<FriendInfo> mSourceList = FriendData.m_FriendList;
                List<FriendInfo> mDestList = new List<FriendInfo>();
                List<FriendInfo> mOfflineList = new List<FriendInfo>();
                for(int i = 0, count = mSourceList.Count; i< count; i++)
                {
                    FriendInfo mFriendInfo = mSourceList[i];
                    if(null != mFriendInfo)
                    {
                        if(mFriendInfo.IsOnLine)
                        {
                            mDestList.Add(mFriendInfo);
                        }
                        else
                        {
                            mOfflineList.Add(mFriendInfo);
                        }
                    }  
                    else
                    {
                        Debug.LogError("ChatUI_PlayerList GetPlayers failed.FriendInfo can not be null.");
                    }
                }
                // Offline friends are appended after all online ones.
                mDestList.AddRange(mOfflineList);
                return mDestList;
            case FriendType.PlayerMate:
                return FriendData.m_PlayMateList;
            default:
                return null;
        }
    }
    #endregion
}
