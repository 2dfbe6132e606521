/*
 * Links the paged ranking list to the server. A cell of the overlapped grid asks for its page
 * through RequestInit, which sends the page request and starts the message wait. The page that
 * comes back goes through InitData to the cell that asked most recently.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;
using UnityEngine;

public class UILWStar_RankingDetailGrid : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_OverlapGird;

    [SerializeField]
    private Transform m_TL;
    [SerializeField]
    private Transform m_BR;
    [SerializeField]
    private UILWStar_RankingDetailScan m_Scan;

    /// <summary>
    /// Only the latest requesting cell is kept, so a reply is always applied to the cell that asked
    /// last.
    /// </summary>
    private UILWStar_RankingDetailUnit m_CurUnit;

    private void Start()
    {
        if (m_OverlapGird != null)
        {
            // The overlapped grid is set up with 2 cells.
            m_OverlapGird.InitGrid(2);
        }

        // The role option panel starts hidden.
        UIUtils.SetActive(m_Scan, false);
    }

    /// <summary>
    /// A null list is ignored; page and total are passed on so the cell can resize the grid.
    /// </summary>
    public void InitData(List<PrideLor.Client.Network.LWStar.LWStarRankingInfo> data,int page,int total)
    {
        if (data != null)
        {
            if (m_CurUnit != null)
            {
                m_CurUnit.InitRoomList(page, total, data, m_TL, m_BR, m_Scan);
            }
            else
            {
                Debug.LogError("UILWStar_RankingDetailGrid.InitData can't find current UILWStar_RankingDetailUnit!");
            }
            
        }
       
    }


    /// <summary>
    /// The cell index is used as the page index, and the page size is the cell's item count.
    /// </summary>
    public void RequestInit(int nCellIndex, int itemCount, UILWStar_RankingDetailUnit unit)
    {
        m_CurUnit = unit;

        GameMsg_C2S_LWStar_SeeRankingList info = new GameMsg_C2S_LWStar_SeeRankingList
        {
            m_PageIndex = nCellIndex,
            m_PageSize = itemCount
        };

        NetworkMgr.SendMsg(info);

        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(PrideLor.Client.Network.GameMsgType.MSG_S2C_LWStar_SeeRankingListRes);
    }
}
