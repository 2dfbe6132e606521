/*
 * Loads one page of SNS entries into the current grid cell. The page's IDs come from MsgBoxData by
 * offset and page size. If every ID already has cached data, the current unit builds its rows;
 * otherwise the missing IDs are requested from the server. Units call ChangeCurUnit when they are
 * selected or refreshed, which takes the page from the unit and reloads.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MsgBox;
using UnityEngine;

public class MsgBoxUI_SnsList : NetMonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;
    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;
    [SerializeField]
    private MsgBoxUI_Sns m_Control;
    [SerializeField]
    private GameObject m_scrollBarGroup;

    /// <summary>
    /// Set after the first InitGrid, so later calls reinitialise the existing grid.
    /// </summary>
    private bool m_hasInit = false;
    private int m_nCurPage;
    private MsgBoxUI_SnsUnit m_curSnsUnit;

    public int CurPage
    {
        get
        {
            return m_nCurPage;
        }
    }

    /// <summary>
    /// Toggles the spinner and the blocking collider together; either one may be unassigned.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        Loading = false;
    }

    public void InitSnsList(int nPage)
    {
        m_nCurPage = nPage;
        ReinitList();
    }

    public void ChangeCurUnit(MsgBoxUI_SnsUnit petHatchUnit)
    {
        m_curSnsUnit = petHatchUnit;
        m_nCurPage = m_curSnsUnit.CurPage;
        RefreshSnsList();
    }

    public void RefreshSnsList()
    {
        //当前页，每页数量
        List<uint> snsIDlist = MsgBoxData.GetSnsListRange(m_nCurPage * m_Control.ItemCount, m_Control.ItemCount);
        // A null range hides the scroll bar and builds nothing.
        if (snsIDlist == null)
        {
            m_scrollBarGroup.SetActive(false);
            return;
        }
        m_scrollBarGroup.SetActive(true);

        List<uint> notExistsSnsList = MsgBoxData.CheckHasSnsData(snsIDlist);

        //如果没有不存在的
        if (notExistsSnsList.Count == 0)
        {
            CreateSnsList(snsIDlist);
        }
        //拉取信息
        else
        {
            // This path builds no rows; only the fully cached path calls CreateSnsList.
            GameMsg_C2S_InfoCenterGetIDRes req = new GameMsg_C2S_InfoCenterGetIDRes();
            req.m_listIDs = notExistsSnsList;
            NetworkMgr.SendMsg(req);
            MsgWaitMgr.StartWaiting(GameMsgType.Msg_S2C_InfoCenterGetIDRes);
        }
    }

    private void CreateSnsList(List<uint> snsIDList)
    {
        // Needs m_curSnsUnit, which only ChangeCurUnit assigns.
        m_curSnsUnit.CreateSnsItems(snsIDList, m_nCurPage, m_Control.MaxCount);
    }

    public void ReinitList()
    {
        if (!m_hasInit)
        {
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}
