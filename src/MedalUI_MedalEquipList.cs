/*
 * Links the wearing controller and the page cells. It keeps the current page cell and page number,
 * loads that page's slot keys from MedalData, and either builds the items at once or first
 * requests missing medal info. The grid cell calls ChangeCurUnit when selected or refreshed. The
 * controller calls the hook methods, which do nothing until a cell has been set.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using UnityEngine;

public class MedalUI_MedalEquipList : MonoBehaviour {
    [SerializeField]
    UIOverlappedGrid m_Grid = null;

    [SerializeField]
    MedalUI_MedalEquip m_Control = null;

    bool m_hasInit = false;
    
    MedalUI_MedalEquipUnit m_curEquipUnit = null;
    /// <summary>
    /// Stays -1 until ChangeCurUnit runs; RefreshMedalEquipList reuses it.
    /// </summary>
    int m_nCurPage = -1;

    /// <summary>
    /// 佩戴界面，列表初始化
    /// </summary>
    public void InitMedalEquip() {
        m_Control = NGUITools.FindInParents<MedalUI_MedalEquip>(this.gameObject);
        ReinitList();
    }

    /// <summary>
    /// 设置当前勋章页打开勋章钩选模式
    /// </summary>
    public void EnableHookModel(bool isEnable) {
        if (m_curEquipUnit != null) {
            m_curEquipUnit.EnableHookModel(isEnable);
        }
    }

    public void EnableHookIcon(int nKey, bool isEnable) {
        if (m_curEquipUnit != null) {
            m_curEquipUnit.EnableHookIcon(nKey, isEnable);
        }
    }

    /// <summary>
    /// 刷新使用勋章列表
    /// </summary>
    public void RefreshMedalEquipList() {
        InitMedalEquipList(m_nCurPage);
    }

    /// <summary>
    /// 勋章佩戴初始化，设置每页两个集合类别，并得到并所有勋章的信息
    /// </summary>
    /// <param name="nPage"></param>
    public void InitMedalEquipList(int nPage) {
        // Page 1 with ItemCount 2 reads two slot keys starting at offset 2.
        int nOffset = nPage * m_Control.ItemCount;
        List<byte> listIDs = MedalData.GetRangeEquipKeys(nOffset, m_Control.ItemCount);

        int nID = 0;
        List<int> listGetIDs = new List<int>();
        for (int i = 0; i < listIDs.Count; ++i) {
            nID = MedalData.GetMedalIDOnUsingPos(listIDs[i]);
            if (nID != 0) {
                listGetIDs.Add(nID);
            }
        }

        // When IDs are left, the page is built later: the medal info reply reaches
        // OnMsg_GetMedalInfo in the controller, which calls RefreshMedalEquipList to run this
        // again for the same page.
        listGetIDs = MedalData.CheckEmptyIDs(listGetIDs);
        if (listGetIDs.Count == 0) {
            CreateEquipList(listIDs);
        } else {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetMedalInfo() { m_ListIDs = new List<int>(listGetIDs) });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_GET_MEDALINFO);
        }
    }


    /// <summary>
    /// 改变当前使用界面
    /// </summary>
    public void ChangeCurUnit(MedalUI_MedalEquipUnit useMedalUnit) {
        m_curEquipUnit = useMedalUnit;
        m_nCurPage = m_curEquipUnit.LibraryPage;
        InitMedalEquipList(m_nCurPage);
    }

    /// <summary>
    /// 把得到的数据放到列表中显示
    /// </summary>
    private void CreateEquipList(List<byte> objListIDs) {
        m_curEquipUnit.CreateMedalEquipItems(m_nCurPage, objListIDs);
    }

    public void FreeResources() {
        if (m_curEquipUnit != null) {
            m_curEquipUnit.FreeEmptyItemNode(0);
        }
    }

    /// <summary>
    /// The grid is created with 2 on first use and only reinitialized afterwards.
    /// </summary>
    public void ReinitList() {
        if (!m_hasInit) {
            m_Grid.InitGrid(2);
            m_hasInit = true;
        } else {
            m_Grid.ReInitGrid();
        }
    }

    public void RefreshCurrent() {
        m_Grid.RefreshCell();
    }
}
