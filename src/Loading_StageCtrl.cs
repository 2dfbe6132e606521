/*
 * Stage loading panel with four player slots whose progress bars follow
 * MSG_S2C_LoadingStartRoomProgress messages, matched by role ID. "LOADING_STAGE_SHOW" drives the
 * same reference count as the loading overlay. Only the first show fills the slots from the room's
 * dancers through Refresh, and only the last hide clears the slot assignments through ResetItems,
 * so progress messages in between reach the slots chosen at first show.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using UnityEngine;

public class Loading_StageCtrl : NetMonoBehaviour
{
    [SerializeField]
    private UILabel m_TipLabel = null;
    [SerializeField]
    private Loading_StageItem m_StageItem1 = null;
    [SerializeField]
    private Loading_StageItem m_StageItem2 = null;
    [SerializeField]
    private Loading_StageItem m_StageItem3 = null;
    [SerializeField]
    private Loading_StageItem m_StageItem4 = null;
    [SerializeField]
    private Transform m_ItemParentTran = null;

    //计数
    private int m_nInUsing = 0;
    /// <summary>
    /// Index of the next free slot in m_stageItemList during Refresh; back to 0 in ResetItems.
    /// </summary>
    private int m_OccupyCount = 0;

    /// <summary>
    /// Role ID to its slot; progress for an ID not in here is ignored.
    /// </summary>
    private Dictionary<uint, Loading_StageItem> m_ProgressDic = new Dictionary<uint, Loading_StageItem>();
    private List<Loading_StageItem> m_stageItemList = new List<Loading_StageItem>();
    void Awake()
    {
        GlobalFunc.SetFont(this.gameObject);
        m_stageItemList.Add(m_StageItem1);
        m_stageItemList.Add(m_StageItem2);
        m_stageItemList.Add(m_StageItem3);
        m_stageItemList.Add(m_StageItem4);

        gameObject.SetActive(false);

        Messenger<bool>.AddListener("LOADING_STAGE_SHOW", ShowStageLoading);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LoadingStartRoomProgress, OnGetProcessorResult);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Messenger<bool>.RemoveListener("LOADING_STAGE_SHOW", ShowStageLoading);
    }

    private void OnGetProcessorResult(GameMsgBase bMsg)
    {
        var gameMsgProgress = bMsg as GameMsg_S2C_LoadingStartRoomProgress;
        if (gameMsgProgress != null && m_ProgressDic.ContainsKey(gameMsgProgress.m_nRoleID))
        {
            Loading_StageItem item = m_ProgressDic[gameMsgProgress.m_nRoleID];
            item.RefreshProgress(gameMsgProgress.m_nRate);
        }
    }

    void ShowStageLoading(bool bShow)
    {
        if (bShow)
        {
            ShowOne();
        }
        else
        {
            HideOne();
        }
    }

    /// <summary>
    /// Null entries get no slot, and neither do boss players in Lantern, BigMama and LWStarPVERoom
    /// rooms; everyone else takes the next slot in list order.
    /// </summary>
    void Refresh()
    {
        int nPlayerCount = 0;
        List<RoomPlayer> rp = RoomData.GetRoomDancers();
        int max = rp.Count;
        for (int i = 0; i < max; i++)
        {
            RoomPlayer player = rp[i];
            if (player == null)
            {
                continue;
            }
            if (RoomData.RoomType == CreateRoomType.Lantern && player.IsBoss)
            {
                continue;
            }
            if (RoomData.RoomType == CreateRoomType.BigMama && player.IsBoss)
            {
                continue;
            }
            if (RoomData.RoomType == CreateRoomType.LWStarPVERoom && player.IsBoss)
            {
                continue;
            }
            Loading_StageItem item = m_stageItemList[m_OccupyCount];
            ++m_OccupyCount;
            item.ResetData();
            item.RefreshName(player.RoleName);
            item.SetVIPLogo(player.IsVIP, player.VIPLevel);
            m_ProgressDic.Add(player.RoleID, item);
            nPlayerCount++;
        }
        // Slots past the last filled one are hidden.
        for (int i = m_OccupyCount; i < m_stageItemList.Count; ++i)
        {
            Loading_StageItem item = m_stageItemList[i];
            item.Hide();
        }

        // Shifts the row by 75 units per empty slot: 2 players give x = (4 - 2) * 75 = 150, and 4
        // players give 0.
        Vector3 locPos = m_ItemParentTran.localPosition;
        locPos.x = (4 - nPlayerCount) * 75;
        m_ItemParentTran.localPosition = locPos;

        // With no tip available, the label is emptied instead of showing the prefix and colon
        // alone.
        string randomTipIndex = LoadingTipsMgr.GetTipRandom();
        if (!string.IsNullOrEmpty(randomTipIndex))
        {
            m_TipLabel.text = SystemTips.GetTipsContent("Loading_Tip") + SystemTips.GetTipsContent("All_Colon") + LoadingTipsMgr.GetTipRandom();
        }
        else
        {
            m_TipLabel.text = string.Empty;
        }
    }

    void ResetItems()
    {
        m_OccupyCount = 0;
        m_ProgressDic.Clear();
    }

    void ShowOne()
    {
        if (m_nInUsing > 0)
        {
            m_nInUsing++;
        }
        else
        {
            gameObject.SetActive(true);

            m_nInUsing = 1;

            Refresh();
        }
    }

    void HideOne()
    {
        if (m_nInUsing > 0)
        {
            m_nInUsing--;
        }

        if (m_nInUsing <= 0)
        {
            gameObject.SetActive(false);

            // The slots stay active here; the next Refresh reactivates and clears those it fills
            // through ResetData.
            ResetItems();
        }
    }
}
