/*
 * Manages paging of the medal-purchase rewards in a UIOverlappedGrid. When a cell becomes current,
 * ChangeCurUnit records that unit and its page. If MedalData reports IDs for that page's rewards,
 * a GET_MEDALINFO request is sent and waited for; otherwise the unit is built right away. The page
 * component's reply handlers call RefreshActivityMedalUseMoneyList, which rebuilds the current
 * page in the recorded unit.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Activity;

public class ActivityUI_MedalBuyPackageList : MonoBehaviour
{
    #region UI Component
    /// <summary>
    /// List
    /// </summary>
    [SerializeField]
    UIOverlappedGrid m_Grid;
    #endregion

    [SerializeField]
    ActivityUI_MedalBuyPackage m_Control;

    private bool m_hasInit = false;
    /// <summary>
    /// This stays -1 until a unit has been selected.
    /// </summary>
    private int m_nCurPage = -1;

    private ActivityUI_MedalBuyPackageUnit m_curBuyPackageUnit = null;

    #region UI Logic
    /// <summary>
    /// Init All Item
    /// </summary>
    public void InitBuyPackageList()
    {
        // The serialized reference is replaced by the ancestor lookup.
        m_Control = NGUITools.FindInParents<ActivityUI_MedalBuyPackage>(gameObject);
        ReinitList();
    }

    /// <summary>
    /// 刷新当前
    /// </summary>
    public void RefreshActivityMedalUseMoneyList()
    {
        // This rebuilds the recorded page and needs a unit to have been selected first, because
        // CreateMedalGettingList dereferences m_curBuyPackageUnit.
        StartCreateMedalGettingList(m_nCurPage);
    }

    /// <summary>
    /// 初始化勋章
    /// </summary>
    /// <param name="nPage"></param>
    private void InitActivityMedalUseMoneyList(int nPage)
    {
        m_nCurPage = nPage;

        //获取数据
        BuyItemGotMedalRewardData dataInfo = m_Control.GetRewardData(nPage);

        if (dataInfo != null)
        {
            List<int> listIDs = MedalData.CheckEmptyIDs(dataInfo.m_listReward);
            // An empty result means the page can be built now. Otherwise the build waits until the
            // medal-info reply triggers a refresh.
            if (listIDs.Count == 0)
            {
                StartCreateMedalGettingList(nPage);
            }
            else
            {
                // The request carries its own copy of the ID list.
                NetworkMgr.SendMsg(new GameMsg_C2S_GetMedalInfo()
                {
                    m_ListIDs = new List<int>(listIDs),
                });

                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
            }
        }
    }
    public void StartCreateMedalGettingList(int nPage)
    {
        BuyItemGotMedalRewardData dataInfo = m_Control.GetRewardData(nPage);
        CreateMedalGettingList(dataInfo);
    }

    /// <summary>
    /// Change unit
    /// </summary>
    /// <param name="activityUseMontyUnit"></param>
    public void ChangeCurUnit(ActivityUI_MedalBuyPackageUnit activityUseMontyUnit)
    {
        m_curBuyPackageUnit = activityUseMontyUnit;
        // The page is the unit's current cell index.
        m_nCurPage = m_curBuyPackageUnit.LibraryPage;
        InitActivityMedalUseMoneyList(m_nCurPage);
    }

    /// <summary>
    /// 绘制指定用钻记录列表
    /// </summary>
    private void CreateMedalGettingList(BuyItemGotMedalRewardData mrd)
    {
        m_curBuyPackageUnit.CreateMedalRewardItems(m_nCurPage, mrd);
    }
    #endregion
    public void FreeResources()
    {
        // No unit is recorded before the first selection, so there is nothing to free.
        if(m_curBuyPackageUnit != null)
        {
            m_curBuyPackageUnit.FreeEmptyItemNode(0);
        }
    }
    public void ReinitList()
    {
        // The grid is initialized on the first call; every later call re-initializes it instead.
        if (false == m_hasInit)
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
