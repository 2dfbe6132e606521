/*
 * Room panel for a star mentor stage. It shows the stage title, target, song, rewards and one slot
 * per position, all read from StarMentorData, and the start button is enabled only for the host.
 * Server messages for friend and mentor lists open the invite window. Invite results, select
 * results, mentor sync and room-close sync redraw the affected slot from StarMentorData rather
 * than from the message content. Create and start failures show their error tip. Closing quits at
 * once for the host, but needs a confirmation from everyone else.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.StarMentor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIStarMentorStage : UIBaseBehavior
{
    [SerializeField]
    private UIStageInfo m_StageInfo;
    [SerializeField]
    private DraggablePanelImp m_Rewards;
    [SerializeField]
    private UILabel m_LblTarget;
    [SerializeField]
    private UILabel m_LblTitle;
    [SerializeField]
    private UIStarMentorStagePlayer[] m_Players;
    [SerializeField]
    private UIImageButton m_BtnStart;

    /// <summary>
    /// 界面ID
    /// </summary>
    public override int ID
    {
        get
        {
            return (int)UIStarMentorStageEnum.eUIID_Main;
        }
    }

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendList, OnGetFriendList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvitingFriendResult, OnInvitingFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MentorList, OnGetMentorList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectMentorResult, OnSelectMentorResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMentorSelect, OnSyncMentorSelect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncParcloseClose, OnSyncParcloseClose);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartRoomFail, OnStartRoomFail);
    }

    public override void InitUI(object initData)
    {
        base.InitUI(initData);
        // InitUI and RefreshUI both do a full redraw from StarMentorData.
        RefreshWnd();
    }

    public override void RefreshUI()
    {
        base.RefreshUI();
        RefreshWnd();
    }

    public override void HideUI()
    {
        base.HideUI();
        if(m_StageInfo != null)
        {
            // The stage info component is released whenever the panel is hidden.
            m_StageInfo.Release();
        }
    }

    private void RefreshWnd()
    {
        IStarMentorStageInfo stageInfo = StarMentorData.StageInfo;
        if (stageInfo != null)
        {
            RefreshStage(stageInfo);
            RefreshAllPlayer(StarMentorData.PlayerDic);
            UIUtils.SetButtonEnable(m_BtnStart, StarMentorData.IsHost);
        }
        else
        {
            // With no stage info, the OK tip's callback closes the panel.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarMentor_StageEmpty"), CloseUI);
        }
    }

    private void RefreshAllPlayer(Dictionary<StarMentorPlayerPos, IStarMentorPlayer> dictionary)
    {
        UIStarMentorStagePlayer player = null;
        StarMentorPlayerPos playerType = StarMentorPlayerPos.Max;
        // Slot i is paired with position (StarMentorPlayerPos)i. A null dictionary, or a position
        // absent from it, leaves that slot empty.
        for (int i = 0, len = m_Players != null ? m_Players.Length : 0; i < len; i++)
        {
            playerType = (StarMentorPlayerPos)i;
            player = m_Players[i];
            if(player == null)
            {
                continue;
            }
            player.RefreshPlayer((dictionary != null && dictionary.ContainsKey(playerType)) ? dictionary[playerType] : null, playerType);
        }
    }

    private void RefreshPlayer(StarMentorPlayerPos playerType)
    {
        IStarMentorPlayer player = StarMentorData.GetPlayerByPos(playerType);
        int index = (int)playerType;
        // A position whose index is beyond the slot array updates nothing.
        UIStarMentorStagePlayer playerView = m_Players != null && index < m_Players.Length ? m_Players[index] : null;
        if(playerView != null)
        {
            playerView.RefreshPlayer(player, playerType);
        }
    }

    private void RefreshStage(IStarMentorStageInfo info)
    {
        if(info != null)
        {
            UIUtils.LabelShow(m_LblTitle, info.StageName);
            UIUtils.LabelShow(m_LblTarget, info.Target);
            
            RefreshStage(info.MusicId, info.Mode, info.Level);

            // The rewards are copied into a List so they can be passed as the non-generic IList
            // that the grid takes.
            ShowRewards(new List<IItemBriefInfo>(info.Rewards));
        }
    }
    
    #region 关卡组件
    private void RefreshStage(ushort musicId, SongMode mode, SongLevel level)
    {
        if(m_StageInfo != null)
        {
            // Released before the new values are set, so nothing from the previous song carries
            // over.
            m_StageInfo.Release();
            m_StageInfo.SetMusicId(musicId);
            m_StageInfo.SetSongMode(mode);
            m_StageInfo.SetSongLevel(level);
        }
    }

    private void ShowRewards(IList rewards)
    {
        if (m_Rewards != null)
        {
            m_Rewards.RefreshGrid(rewards, this);
        }
    }
    #endregion

    #region UIEvent
    private void QuitStage()
    {
        // The steps run in order: the server is told to close the parclose, then the local room
        // data is dropped, then the panel is hidden.
        InstanceBase<StarMentorMsgSender>.Instance.CloseParclose();
        StarMentorData.DestoryRoom();
        CloseUI();
    }

    private void OnClickStart(GameObject go)
    {
        // Start is also guarded here, in addition to the button being disabled for non-hosts in
        // RefreshWnd.
        if (StarMentorData.IsHost)
        {
            InstanceBase<StarMentorMsgSender>.Instance.StartMatch();
        }
    }

    private void OnClickClose(GameObject go)
    {
        if (StarMentorData.IsHost)
        {
            QuitStage();
        }
        else
        {
            // A non-host must confirm; QuitStage runs only on yes.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("StarMentor_CloseConfirm"), QuitStage);
        }
    }

    private void CloseUI()
    {
        UIBaseMgr.HideUI(this.BelongFlag, this.ID);
    }
    #endregion


    /// <summary>
    /// 开始房间失败
    /// </summary>
    /// <param name="msg"></param>
    void OnStartRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_StartRoomFail startRoomFailMsg = msg as GameMsg_S2C_StartRoomFail;
        if(startRoomFailMsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(startRoomFailMsg.m_strError));
        }
    }

    /// <summary>
    /// 创建房间失败
    /// </summary>
    /// <param name="Msg"></param>
    void OnCreateRoomFail(GameMsgBase Msg)
    {
        GameMsg_S2C_CreateRoomFail gameMsg_S2C_CreateRoomFail = Msg as GameMsg_S2C_CreateRoomFail;
        if (gameMsg_S2C_CreateRoomFail != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(gameMsg_S2C_CreateRoomFail.m_strError));
        }
    }

    /// <summary>
    /// 同步房间解散协议
    /// </summary>
    /// <param name="Msg"></param>
    void OnSyncParcloseClose(GameMsgBase Msg)
    {
        // The toast key depends on the host flag. A non-host's panel closes, while the host keeps
        // the panel and redraws the friend slot.
        DynamicPrefabMgr.Instance.ToastTips.ShowToast(SystemTips.GetTipsContent(StarMentorData.IsHost ? "StarMentor_CloseSync_Host" : "StarMentor_CloseSync_Friend"));
        if (!StarMentorData.IsHost)
        {
            CloseUI();
        }
        else
        {
            RefreshPlayer(StarMentorPlayerPos.Friend);
        }
    }

    /// <summary>
    /// 同步导师选择协议
    /// </summary>
    /// <param name="Msg"></param>
    void OnSyncMentorSelect(GameMsgBase Msg)
    {
        RefreshPlayer(StarMentorPlayerPos.Mentor);
    }

    /// <summary>
    /// 选择导师结果
    /// </summary>
    /// <param name="Msg"></param>
    void OnSelectMentorResult(GameMsgBase Msg)
    {
        GameMsg_S2C_SMSelectMentorResult gameMsg = Msg as GameMsg_S2C_SMSelectMentorResult;
        if (gameMsg != null)
        {
            // Failures reuse the invite tip keys.
            if(gameMsg.m_Result == StarMentorResult.Success)
            {
                RefreshPlayer(StarMentorPlayerPos.Mentor);
            }
            else
            {
                // The key suffix is the numeric result, so a result of 3 reads
                // "StarMentor_Invite_Res_3". The player's name is passed as the tip argument.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarMentor_Invite_Res_" + (int)gameMsg.m_Result, gameMsg.Name));
            }
        }
    }

    void OnInvitingFriendResult(GameMsgBase Msg)
    {
        GameMsg_S2C_SMInvitingFriendResult gameMsg = Msg as GameMsg_S2C_SMInvitingFriendResult;
        if (gameMsg != null)
        {
            // The friend slot is redrawn whatever the outcome. The tip appears only on failure.
            RefreshPlayer(StarMentorPlayerPos.Friend);
            if (gameMsg.m_Result != StarMentorResult.Success)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarMentor_Invite_Res_" + (int)gameMsg.m_Result, gameMsg.Name));
            }
        }
    }

    void OnGetFriendList(GameMsgBase Msg)
    {
        GameMsg_S2C_StarMentorGetInviteList gameMsg_S2C_StarMentorGetInviteList = Msg as GameMsg_S2C_StarMentorGetInviteList;
        if (gameMsg_S2C_StarMentorGetInviteList != null)
        {
            // The friend list opens the shared invite window in Friend mode, shown as the sole
            // window of its flag.
            UIBaseMgr.ShowUISole(UIFlag.ui_starmentor, (int)UIStarMentorEnum.eUIID_Invite, new StarMentorInviteData(StarMentorPlayerPos.Friend, gameMsg_S2C_StarMentorGetInviteList.m_Players));
        }
    }

    void OnGetMentorList(GameMsgBase Msg)
    {
        GameMsg_S2C_StarMentorGetMentorList gameMsg_S2C_StarMentorGetMentorList = Msg as GameMsg_S2C_StarMentorGetMentorList;
        if (gameMsg_S2C_StarMentorGetMentorList != null)
        {
            // The same invite window opens in Mentor mode with the mentor list.
            UIBaseMgr.ShowUISole(UIFlag.ui_starmentor, (int)UIStarMentorEnum.eUIID_Invite, new StarMentorInviteData(StarMentorPlayerPos.Mentor, gameMsg_S2C_StarMentorGetMentorList.m_Players));
        }
    }
}
