/*
 * Plays a lantern story dialogue in a window and then returns the player to the right lantern
 * screen. OnShowWnd stores the LanternStroyWndParam and starts PrepareNpc, which builds a model
 * for each id in LanternData.m_StroyNpcList over several frames and then shows the first line.
 * Each tap advances through LanternData.m_StroyLineList, and SetLine picks the speaker, names them
 * and frames them with a half-body camera. Running past the last line, or pressing skip, goes
 * through OnClickSkipBtn, whose exit depends on the story type; one branch asks the server for
 * zone info, and the reply handlers finish it. Hiding clears the labels and tears the models down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Lantern;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;

public class LanternStroyUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_NpcName;
    [SerializeField]
    private UILabel m_StroyLine;

    [SerializeField]
    private Camera m_ShowCamera;

    [SerializeField]
    private Transform m_NpcShowBoxTL;
    [SerializeField]
    private Transform m_NpcShowBoxBR;

    [SerializeField]
    private Transform m_PlayerShowBoxTL;
    [SerializeField]
    private Transform m_PlayerShowBoxBR;

    /// <summary>
    /// Story NPC models keyed by the NPC id from LanternData.m_StroyNpcList; PrepareNpc fills it,
    /// SetLine looks speakers up in it, and DestroyNpc empties it.
    /// </summary>
    private Dictionary<byte, PlayerBase> m_NpcDic = new Dictionary<byte, PlayerBase>();

    private LanternStroyWndParam m_Param = null;

    /// <summary>
    /// Speaker whose half-body camera is currently built. It may be the main player, which
    /// DestroyNpc only releases from the camera and never destroys.
    /// </summary>
    private PlayerBase curNpc = null;

    /// <summary>
    /// Index into LanternData.m_StroyLineList; PrepareLine resets it to 0 and each tap adds one.
    /// </summary>
    private int m_LineIndex = 0;

    override public UIFlag UIID
    {
        get { return UIFlag.ui_lanternstory; }
    }

    private void Start()
    {
        // These replies answer the zone-info request sent from the ZoneEnter branch of
        // OnClickSkipBtn.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetInstanceZoneInfoFail);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData nothing is prepared. A non-null ExData must be a LanternStroyWndParam, or
        // the cast throws.
        if (wndData != null && wndData.ExData != null)
        {
            m_Param = (LanternStroyWndParam)wndData.ExData;
            // Models load over several frames, so the first line appears only when PrepareNpc
            // finishes.
            StartCoroutine(PrepareNpc());
        }
    }

    override public void OnHideWnd()
    {
        m_NpcName.text = string.Empty;
        m_StroyLine.text = string.Empty;
        DestroyNpc();
        base.OnHideWnd();
    }

    private void OnClickSkipBtn()
    {
        if(m_Param == null)
        {
            Debug.Log("On Click Skip Btn Error: param is null");
            return;
        }

        // Story data is cleared before branching, whatever the story type.
        LanternData.ClearLanternStoryData();

        if(m_Param.m_StroyType == (byte)LanternStroyType.StarDust)
        {
            LanternData.m_StarDustStroy = false;
            // Returns to the window recorded in the param, passing the story type and this
            // window's id.
            UIMgr.ShowUISync(m_Param.m_UIFrom.UIID, m_Param.m_StroyType, this.UIID);            
        }
        else if (m_Param.m_StroyType == (byte)LanternStroyType.ZoneEnter)
        {
            LanternInstanceZoneBriefInfo zoneInfo = LanternData.GetZoneBriefInfoByIndex(LanternData.m_ChoosedZone);
            if (zoneInfo != null)
            {
                // Marks the chosen zone's story as played in the cached brief info.
                zoneInfo.m_HasStory = false;
            }

            if (LanternData.m_IsChooseMainPlot == true)
            {
                UIMgr.HideUI(this.UIID);

            }
            else
            {
                // Outside the main plot the zone info is fetched first. OnGetInstanceZoneInfo then
                // stores the zone and stage and opens the world window.
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestInstanceZoneInfo { m_IsMainStage = LanternData.m_IsChooseMainPlot, m_ZoneIndex = LanternData.m_ChoosedZone });
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
            }

            // Sent on both ZoneEnter paths. DONT_REQUIRE_LISTENER lets the broadcast go out even
            // when nothing listens.
            Messenger.Broadcast("LanternGuide_QuitStoryUI", MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else if(m_Param.m_StroyType == (byte)LanternStroyType.StageStart)
        {
            if (LanternData.m_IsChooseMainPlot == true)
            {   
                UIMgr.HideUI(this.UIID);
                
                // Main plot: after hiding, this requests the stage info for the zone and stage
                // carried in the param.
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestZoneStageInfo { m_IsMainStage = LanternData.m_IsChooseMainPlot, m_ZoneIndex = m_Param.m_ZoneID, m_StageIndex = m_Param.m_StageID });
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
            }
            else
            {
                // Other plots: the world window opens first, then the zone window opens on top
                // with the param's own payload.
                UIMgr.ShowUISync(UIFlag.ui_lanternworld);
                UIMgr.ShowUISync(UIFlag.ui_lanternzone, m_Param.m_Param, this.UIID);
            }            
        }
        else if (m_Param.m_StroyType == (byte)LanternStroyType.StageEnd)
        {
            // After a stage ends the world window always opens, and the zone window opens over it
            // only for the themed plot.
            UIMgr.ShowUISync(UIFlag.ui_lanternworld);
            if(LanternData.m_IsChooseThemedPlot == true)
            {
                UIMgr.ShowUISync(UIFlag.ui_lanternzone, m_Param.m_Param, this.UIID);
            }
        }
    }

    //触屏下一句
    private void OnClickNext()
    {
        m_LineIndex++;
        SetLine(m_LineIndex);
    }

    private void PrepareLine()
    {
        m_LineIndex = 0;
        SetLine(m_LineIndex);
    }

    private void SetLine(int index)
    {
        // An index outside the list ends the story through the skip path, so a tap after the last
        // line closes it and an empty list ends it at once. A null entry shows nothing and waits
        // for the next tap.
        if (index >= 0 && index < LanternData.m_StroyLineList.Count)
        {
            LanternStroyInfo info = LanternData.m_StroyLineList[index];
            if (info != null)
            {
                if(curNpc != null)
                {
                    // Every half-body camera is torn down first, so only this line's speaker stays
                    // on screen.
                    curNpc.DestroyUIHalfBodyCamera();
                }

                foreach(KeyValuePair<byte, PlayerBase> kp in m_NpcDic)
                {
                    if(kp.Value != null)
                    {
                        kp.Value.DestroyUIHalfBodyCamera();
                    }
                }

                string name = string.Empty;

                // A nonzero id names an NPC from static data. If the id is unknown, or known but
                // absent from m_NpcDic, curNpc keeps the previous speaker and that speaker's
                // camera is rebuilt below. An unknown id also leaves the name empty.
                if (info.m_NpcID != 0)
                {
                    LanternNpcData npcData = StaticData.LanternMgr.GetLanternNpcInfoByID(info.m_NpcID);
                    if (npcData != null)
                    {
                        m_NpcName.color = new Color(0.37254903f, 0.9607843f, 1f, 1f);
                        m_NpcName.effectColor = new Color(0f, 0.11764706f, 0.42352942f, 1f);
                        m_StroyLine.color = new Color(0.37254903f, 0.9607843f, 1f, 1f);
                        m_StroyLine.effectColor = new Color(0f, 0.11764706f, 0.42352942f, 1f);
                        name = npcData.m_NpcName;

                        if (m_NpcDic.ContainsKey(info.m_NpcID))
                        {
                            curNpc = m_NpcDic[info.m_NpcID];
                        }
                    }
                }
                else if(info.m_NpcID == 0)
                {
                    // Id 0 is the main player, drawn with white text and a black effect.
                    m_NpcName.color = Color.white;
                    m_NpcName.effectColor = Color.black;
                    m_StroyLine.color = Color.white;
                    m_StroyLine.effectColor = Color.black;

                    PlayerBase player = CommonLogicData.MainPlayer;
                    if(player != null)
                    {
                        name = player.RoleAttr.RoleName;
                        curNpc = player;
                    }
                    else
                    {
                        Debug.LogError("LanternStroyUI_Control SetLine, PlayerBase can not be null.");
                    }
                }
                
                m_NpcName.text = name;
                
                if (curNpc!= null)
                {
                    // NPCs are framed in the NPC box and the main player in the player box, with
                    // 5.0f and -5.0f as the last camera argument.
                    if(!CommonLogicData.IsMainPlayer(curNpc.RoleAttr.RoleID))
                    {
                        curNpc.CreateUIHalfBodyCamera(m_NpcShowBoxTL.position, m_NpcShowBoxBR.position, m_ShowCamera, 5.0f);
                    }
                    else
                    {
                        curNpc.CreateUIHalfBodyCamera(m_PlayerShowBoxTL.position, m_PlayerShowBoxBR.position, m_ShowCamera, -5.0f);
                    }
                }

                m_StroyLine.text = info.m_StroyLine;
            }
        }
        else
        {
            OnClickSkipBtn();
        }
    }

    private IEnumerator PrepareNpc()
    {
        IEnumerator itor = null;

        List<byte> npcList = LanternData.m_StroyNpcList;

        int npcListCount = npcList.Count;
        // Each id becomes a model whose name and sex come from its static NPC data; ids missing
        // from static data are skipped.
        for (int i = 0; i < npcListCount; i++)
        {
            byte id = npcList[i];

            LanternNpcData npcInfo = StaticData.LanternMgr.GetLanternNpcInfoByID(id);
            if (npcInfo != null)
            {
                PlayerBase npc = null;
                BriefAttr attr = new BriefAttr();
                attr.m_strRoleName = npcInfo.m_NpcName;
                byte sex = npcInfo.m_NpcSex;
                attr.m_bIsBoy = sex == (byte)Sex_Type.Male ? true : false;
                npc = PlayerManager.CreateLogic(attr, true);
                itor = npc.CreatePhysics(false, PhysicsType.NPCLantern, id);
                // CreatePhysics is stepped one MoveNext per frame, so the loading is spread across
                // frames.
                while (itor.MoveNext())
                {
                    yield return null;
                }

                Vector3 vec = npc.cachedTransform.position;
                // Spreads the models along x by id, so each stands apart; for example, id 3 lands
                // at x = 30.
                vec.x = id * 10;
                npc.cachedTransform.position = vec;

                // Ids in the list must be unique, because Dictionary.Add throws on a repeated key.
                m_NpcDic.Add(id, npc);
            }
        }
            
        // Lines start only after all models exist, and then ReadyShow marks the window ready.
        PrepareLine();

        ReadyShow = true;
    }

    private void DestroyNpc()
    {
        if (curNpc != null)
        {
            curNpc.DestroyUIHalfBodyCamera();
            curNpc = null;
        }

        foreach (KeyValuePair<byte, PlayerBase> kp in m_NpcDic)
        {
            PlayerBase npc = kp.Value;
            if (npc != null)
            {
                // Teardown runs on MainCoroutine, so it keeps running even if this window is
                // disabled meanwhile.
                MainCoroutine.mainCoroutine.StartCoroutine(npc.DestroyPlayer());
            }
           
        }
        m_NpcDic.Clear();
    }

    private void OnGetInstanceZoneInfo(GameMsgBase msg)
    {
        GameMsg_S2C_SendInstanceZoneInfo resultMsg = msg as GameMsg_S2C_SendInstanceZoneInfo;
        if(resultMsg != null)
        {
            // Stores the zone and current stage the server reports, then opens the world window
            // with the story type.
            LanternData.m_ChoosedZone = resultMsg.m_ZoneInfo.m_ZoneIndex;
            LanternData.m_ChoosedStage = resultMsg.m_ZoneInfo.m_CurStageIndex;
            
            UIMgr.ShowUISync(UIFlag.ui_lanternworld, m_Param.m_StroyType, this.UIID);
        }
    }

    private void OnGetInstanceZoneInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendInstanceZoneInfoFail resultMsg = msg as GameMsg_S2C_SendInstanceZoneInfoFail;
        if(resultMsg != null)
        {
            // Turns the server's error key into display text for an OK box.
            string tips = SystemTips.GetTipsContent(resultMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }
}
