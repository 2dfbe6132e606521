/*
 * Runs the lantern zone window, which shows the zone name and stage pages and asks the server for
 * stage details once a stage is chosen. OnShowWnd reads a LanternZoneWndParam from the window
 * data; without one, the main content stays hidden and the window is only marked ready. Start
 * registers handlers for the stage info reply and its failure, the story request failure and the
 * enter-stage failure. RequestStageInfo first asks for the story when the chosen stage has one. If
 * that story request fails, OnGetLanternStoryFail falls back to the stage info request, and a
 * stage info reply opens the stage info window. Shared state lives in static LanternData fields,
 * which the return button clears.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

public class LanternZoneUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_ZoneName = null;

    [SerializeField]
    private LanternZone_StagePageList m_StagePageList = null;

    [SerializeField]
    private GameObject m_MainContetn = null;

    public override UIFlag UIID
    {
        get {return UIFlag.ui_lanternzone;}
    }

    private LanternZoneWndParam m_WndParam;

    public override void OnShowWnd(WndData wndData)
    {
        // The content is hidden first so that a window shown without parameters stays empty.
        m_MainContetn.SetActive(false);
        if (wndData != null && wndData.ExData != null)
        {
            m_WndParam = (LanternZoneWndParam)wndData.ExData;
            m_MainContetn.SetActive(true);

            InitZoneInfo();
        }
        else
        {
            // ReadyShow is set on both paths, by InitZoneInfo on the first, so the window finishes
            // showing either way.
            ReadyShow = true;
        }
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    void Start()
    {
        // These handlers catch replies whether the request came from RequestStageInfo,
        // InitZoneInfo or the story-failure fallback.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfo, OnGetZoneStageInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfoFail, OnGetZoneStageInfoFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);

    }

    public void RequestStageInfo()
    {
        // The stage comes from LanternData.m_ChoosedStage. When no brief info exists for it,
        // nothing is sent.
        LanternZoneStageBriefInfo briesStageInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);
        if (briesStageInfo != null)
        {
            if (briesStageInfo.m_HasStory)
            {
                GameMsg_C2S_RequestLanternStory lanternMsg = new GameMsg_C2S_RequestLanternStory();
                lanternMsg.m_StoryType = (Byte)LanternStroyType.StageStart;
                lanternMsg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                // Without a current zone, the zone field keeps its default value.
                if (LanternData.m_CurZoneInfo != null)
                {
                    lanternMsg.m_ZoneID = LanternData.m_CurZoneInfo.m_ZoneIndex;
                }
                lanternMsg.m_StageID = LanternData.m_ChoosedStage;
                NetworkMgr.SendMsg(lanternMsg);
                // Waits until either the story result or the story failure message arrives.
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail });
            }
            else
            {
                GameMsg_C2S_RequestZoneStageInfo msg = new GameMsg_C2S_RequestZoneStageInfo();
                msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                if (LanternData.m_CurZoneInfo != null)
                {
                    msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
                }
                msg.m_StageIndex = LanternData.m_ChoosedStage;
                NetworkMgr.SendMsg(msg);
                // Waits until either the stage info or the stage info failure message arrives,
                // which are the two messages handled by this window.
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail });
            }
        }
    }

    private void InitZoneInfo()
    {
        if (m_WndParam != null)
        {
            if (LanternData.m_CurZoneInfo != null)
            {
                m_ZoneName.text = LanternData.m_CurZoneInfo.m_ZoneName;
            }

            m_StagePageList.InitStagePageList(m_WndParam.m_CurStage, m_WndParam);

            // Returning after a win or a loss plays the stage effect with the star count and next
            // stage. Returning after a story makes the current stage the chosen one and requests
            // its info right away.
            if (m_WndParam.m_EnterZoneType == (byte)LanternEnterZoneType.StageWin || m_WndParam.m_EnterZoneType == (byte)LanternEnterZoneType.StageLose)
            {
                m_StagePageList.ShowStageEffect(m_WndParam.m_StarCount, m_WndParam.m_CurStage, m_WndParam.m_NextStage, m_WndParam.m_AutoStart);
            }
            else if (m_WndParam.m_EnterZoneType == (byte)LanternEnterZoneType.AfterStory)
            {
                LanternData.m_ChoosedStage = m_WndParam.m_CurStage;
                RequestStageInfo();
            }
        }
        else
        {
            Debug.Log("Init Zone Info Error: m_WndParam is null");
        }
        // This is set even when m_WndParam is null, so the window still completes showing.
        ReadyShow = true;
    }

    void OnClickReturnBtn()
    {
        // The zone and stage info are cleared so that a zone window opened later starts without
        // the old values.
        m_StagePageList.ReleaseBackgrounds();
        LanternData.m_CurStageInfo = null;
        LanternData.m_CurZoneInfo = null;
        UIMgr.CloseUI(this);  
    }

    void OnGetZoneStageInfo(GameMsgBase msg)
    {
        // The reply body is not read here; a reply only opens the stage info window.
        UIMgr.ShowUISync(UIFlag.ui_lantern_stage_info, this.UIID);
    }

    void OnGetZoneStageInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendZoneStageInfoFail strError = msg as GameMsg_S2C_SendZoneStageInfoFail;
        if (strError != null)
        {
            string strErr = SystemTips.GetTipsContent(strError.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strErr, null);
        }
    }

    void OnGetLanternStoryFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryFail storyType = msg as GameMsg_S2C_RequestLanternStoryFail;
        // Only a failed StageStart story falls back. It sends the same stage info request as the
        // no-story branch of RequestStageInfo.
        if (storyType != null && storyType.m_StoryType == (byte)LanternStroyType.StageStart)
        {
            GameMsg_C2S_RequestZoneStageInfo stageInfoMsg = new GameMsg_C2S_RequestZoneStageInfo();
            stageInfoMsg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
            if (LanternData.m_CurZoneInfo != null)
            {
                stageInfoMsg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
            }
            stageInfoMsg.m_StageIndex = LanternData.m_ChoosedStage;
            NetworkMgr.SendMsg(stageInfoMsg);
            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail });
        }
    }

    void OnEnterStageFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStageFail enterFail = msg as GameMsg_S2C_EnterStageFail;
        // Every error type except 11 shows a tip box with the server's error text, and type 11
        // shows nothing here.
        if (enterFail != null && enterFail.m_ErrorType != 11)
        {
            string strErr = SystemTips.GetTipsContent(enterFail.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strErr, null);
        }
    }


}
