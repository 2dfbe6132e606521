using System;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

/// <summary>
/// The ranking window's detail pane: asks the server for the pages of the ranking chosen in the
/// tab list, fills the detail grid with them and keeps which entry is selected.
/// </summary>
public class UIRankingDetailControl : NetMonoBehaviour
{
    [SerializeField]
    private RankingDetailGrid m_DetailGrid = null;

    [SerializeField]
    private GameObject m_DetailItemPrefab = null;

    private RankingParam m_Param;

    /// <summary>
    /// The rank of the entry whose players are shown; 0 for none.
    /// </summary>
    private UInt16 m_SelectRank = 0;

    void Awake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingDatasSuc, OnGetRankingDatasSuc);
    }

    /// <summary>
    /// A newly chosen ranking starts again on its first page with no entry selected.
    /// </summary>
    public void InitRankingDetail(RankingParam param)
    {
        m_Param = param;
        m_SelectRank = 0;
        m_DetailGrid.TypeId = param.m_nTypeId;
        m_DetailGrid.DetailItemPrefab = m_DetailItemPrefab;
        m_DetailGrid.InitGrid();
        RequestRankingDetailDatas(0);
    }

    public void RequestRankingDetailDatas(UInt16 page)
    {
        GameMsg_C2S_GetRankingDatas msg = new GameMsg_C2S_GetRankingDatas();
        msg.TypeId = m_Param.m_nTypeId;
        msg.CurrentPage = page;
        msg.PageSize = m_DetailGrid.PageSize;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Forgets the chosen ranking and the selected entry when the ranking window closes.
    /// </summary>
    public void ClearDatas()
    {
        m_Param = new RankingParam();
        m_SelectRank = 0;
    }

    public bool IsSelectRank(UInt16 rank)
    {
        return m_SelectRank != 0 && rank == m_SelectRank;
    }

    public void ShowPlayers(RankingDetailItem item)
    {
        m_SelectRank = item.CurDataInfo != null ? item.CurDataInfo.Rank : (UInt16)0;
        item.IsSelected = true;
    }

    /// <summary>
    /// The first page comes with the first entry's players shown (needModel) while none is
    /// selected yet.
    /// </summary>
    private void OnGetRankingDatasSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetRankingDatasSuc res = msg as GameMsg_S2C_GetRankingDatasSuc;
        if (res != null)
        {
            m_DetailGrid.RefreshDetailRankingInfos(res.RankingDatas, res.Total, res.CurrentPage, m_SelectRank == 0);
        }
    }
}
