using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

/// <summary>
/// The lantern room's stage chooser (ui_lantern_multi_choose): the zone window's stage map for a
/// room, opened from the lantern room without data. It asks for the main plot's zones, then for
/// the room's zone, and shows that zone's stages with the room's stage chosen; the arrows go to
/// the zone before or after. A stage clicked opens its info as the room's (the host confirms it
/// there), after its story where it has one, and the chooser goes once the room's stage has
/// changed.
/// </summary>
public class LanternMultiChooseUI_Control : LanternZoneUI_Control
{
    [SerializeField]
    private UIImageButton m_BtnPrevZone = null;
    [SerializeField]
    private UIImageButton m_BtnNextZone = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_lantern_multi_choose; }
    }

    protected override void Awake()
    {
        base.Awake();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMainStageListRes, OnGetMainStageList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetZoneInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetZoneInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, OnChangeStageSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory);
    }

    /// <summary>
    /// The map stays hidden until the room's zone has come.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(null);
        LanternData.m_IsChooseMainPlot = true;
        LanternData.m_IsChooseThemedPlot = false;
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestMainStageList());
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestMainStageListRes);
    }

    private void RequestZone(byte zone)
    {
        GameMsg_C2S_RequestInstanceZoneInfo msg = new GameMsg_C2S_RequestInstanceZoneInfo();
        msg.m_IsMainStage = true;
        msg.m_ZoneIndex = zone;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
    }

    private void OnGetMainStageList(GameMsgBase msg)
    {
        RequestZone(RoomData.CurZoneID != 0 ? RoomData.CurZoneID : LanternData.m_MyBestZone);
    }

    /// <summary>
    /// The room's zone starts at the room's stage, another zone at its first stage not cleared.
    /// </summary>
    private void OnGetZoneInfo(GameMsgBase msg)
    {
        GameMsg_S2C_SendInstanceZoneInfo res = msg as GameMsg_S2C_SendInstanceZoneInfo;
        if (res == null || res.m_ZoneInfo == null)
        {
            return;
        }
        LanternData.m_CurZoneInfo = res.m_ZoneInfo;
        LanternData.m_ChoosedZone = res.m_ZoneInfo.m_ZoneIndex;
        LanternZoneWndParam param = new LanternZoneWndParam();
        param.m_CurStage = res.m_ZoneInfo.m_ZoneIndex == RoomData.CurZoneID ? RoomData.CurStageID : res.m_ZoneInfo.m_CurStageIndex;
        param.m_NextStage = param.m_CurStage;
        base.OnShowWnd(new WndData(param));
        m_BtnPrevZone.gameObject.SetActive(!LanternData.IsFirstZone());
        m_BtnNextZone.gameObject.SetActive(!LanternData.IsLastZone());
    }

    private void OnGetZoneInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendInstanceZoneInfoFail res = msg as GameMsg_S2C_SendInstanceZoneInfoFail;
        if (res != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError), null);
        }
    }

    private void OnClickPrevZoneBtn()
    {
        RequestZone(LanternData.PrevZoneIndex());
    }

    private void OnClickNextZoneBtn()
    {
        RequestZone(LanternData.NextZoneIndex());
    }

    /// <summary>
    /// A stage's story shows as the single play's does (LanternControl); at its end the story
    /// window asks for the stage's info, which opens as the room's.
    /// </summary>
    private void OnGetLanternStory(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryRes res = msg as GameMsg_S2C_RequestLanternStoryRes;
        if (res != null)
        {
            LanternStroyWndParam param = new LanternStroyWndParam();
            param.m_StroyType = res.m_StoryType;
            param.m_ZoneID = res.m_ZoneID;
            param.m_StageID = res.m_StageID;
            param.m_UIFrom = this;
            param.m_Param = new LanternZoneWndParam { m_CurStage = res.m_StageID, m_NextStage = res.m_StageID };
            UIMgr.ShowUISync(UIFlag.ui_lanternstory, param);
        }
    }

    private void OnChangeStageSuc(GameMsgBase msg)
    {
        UIMgr.HideUI(UIID);
    }
}
