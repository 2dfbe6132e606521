/*
 * Holds the friend type and option list that each ChatUI_FriendUnit cell reads, and drives the
 * overlapped rank grid. The first InitList builds the grid with m_PageCount cells. Later calls
 * only refresh the cells, which then reread m_friendType.
 */
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using UnityEngine;
using PrideLor.Client.Common;

public class ChatUI_PlayerList : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_RankGrid;
    [SerializeField]
    public FriendUI_OptionList friendOptionList;

    /// <summary>
    /// Cell count passed to InitGrid when the grid is first built.
    /// </summary>
    int m_PageCount = 2;

    private bool hasInit = false;
    public FriendType m_friendType;

    #region 聊天界面逻辑
    public void InitList(FriendType sType)
    {
        m_friendType = sType;
        RefreshRank();
    }

    public void ReinitList(int nPage)
    {
        m_RankGrid.InitGrid(nPage);
    }

    public void ShowList()
    {
        m_RankGrid.ShowGrid();
    }

    private void RefreshRank()
    {
        if (hasInit)
        {
            m_RankGrid.RefreshCell();
        }
        else
        {
            hasInit = true;
            //重新初始化表单
            ReinitList(m_PageCount);
        }
    }
    #endregion
}
