/*
 * Drives the lantern map scene by sending named events to the PlayMakerFSM on the same GameObject
 * and holding callbacks to run when those steps end. Public methods such as OpenMagicBook,
 * ChangeMap and MoveCamerToStage store a one-shot OnFinished delegate in m_OnFinished or
 * m_OnCameraFinished, set FSM variables and send an event. The parameterless Finish methods, which
 * nothing in this class calls, invoke and clear those delegates. m_bNeedPlayAni is shared by the
 * coroutine form of OpenMagicBook, the page-turn methods and FinishPlayAnimation. Stage objects
 * and fade controls register into two dictionaries, which are later filled from LanternData and
 * used for clicks and guide positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;

public class LanternScene : IScenceType
{
    private PlayMakerFSM m_PlayMaker = null;
    /// <summary>
    /// Set while an animation is in progress; the coroutine OpenMagicBook waits on it, and
    /// PreviousPage and NextPage act only while it is true.
    /// </summary>
    private bool m_bNeedPlayAni = false;
    /// <summary>
    /// One-shot callbacks: a Finish method runs each at most once and then sets it to null, and
    /// storing a new one overwrites any that is still pending.
    /// </summary>
    public OnFinished m_OnFinished = null;
    public OnFinished m_OnCameraFinished = null;
    private Dictionary<LanternTweenAlphaType, LanternTweenAlphaControl> m_DicTweenAlphaControl = new Dictionary<LanternTweenAlphaType, LanternTweenAlphaControl>();
    /// <summary>
    /// Registered stage objects, keyed by their stage index.
    /// </summary>
    private Dictionary<byte, LanternStageBehaviour> m_DicZone = new Dictionary<byte, LanternStageBehaviour>();

    public delegate void OnFinished();

    /// <summary>
    /// Yields one frame at a time until something clears m_bNeedPlayAni, so the caller resumes only
    /// after the animation reports completion; until then the coroutine keeps running.
    /// </summary>
    public IEnumerator OpenMagicBook()
    {
        m_bNeedPlayAni = true;
        if (m_PlayMaker != null)
        {
            m_PlayMaker.SendEvent("ShowBook");
        }

        while (m_bNeedPlayAni)
        {
            yield return null;
        }
    }

    public void OpenMagicBook(OnFinished onFinished)
    {
        m_OnFinished = onFinished;
        if (m_PlayMaker != null)
        {
            m_PlayMaker.SendEvent("ShowBook");
        }
    }

    /// <summary>
    /// Chains two steps: the camera moves to direction 0 with ShowMap as the camera callback,
    /// ShowMap opens the book at LanternData.m_ChoosedZone, and FinishOpenBook then loads stage
    /// info and runs onFinished.
    /// </summary>
    public void ChangeMap(OnFinished onFinished)
    {
        m_OnFinished = onFinished;
        MoveCamerToStage(0, ShowMap);
    }

    public void MoveCamerToStage(int dir, OnFinished onFinished)
    {
        // The callback is stored even when there is no FSM; in that case no event is sent, and it
        // stays pending until a Finish method runs.
        m_OnCameraFinished = onFinished;
        if (m_PlayMaker != null)
        {
            // showLookDirection is set before MoveCameraTo is sent, so the event is handled with
            // the new direction; if the variable is missing, it is skipped and the event is still
            // sent.
            FsmInt fivar = m_PlayMaker.FsmVariables.FindFsmInt("showLookDirection");
            if (fivar != null)
            {
                fivar.Value = dir;
            }
            m_PlayMaker.SendEvent("MoveCameraTo");
        }
    }

    public bool RegisterTweenAlphaControl(LanternTweenAlphaControl control)
    {
        bool bAdd = false;
        // Rejects null controls, the eTTA_init type and any type already registered, so the first
        // control for each type wins; the method returns true only when it adds one.
        if (control != null && control.TweenAlphaType != LanternTweenAlphaType.eTTA_init && !this.m_DicTweenAlphaControl.ContainsKey(control.TweenAlphaType))
        {
            this.m_DicTweenAlphaControl.Add(control.TweenAlphaType, control);
            bAdd = true;
        }
        return bAdd;
    }

    public void DeregisterTweenAlphaControl(LanternTweenAlphaType type)
    {
        if (this.m_DicTweenAlphaControl.ContainsKey(type))
        {
            this.m_DicTweenAlphaControl.Remove(type);
        }
    }

    /// <summary>
    /// Only types with a registered control are faded, and m_OnFinished and m_bNeedPlayAni are set
    /// only if at least one is found; with no match, onFinished is never stored or called.
    /// </summary>
    public void DoTweenAlphaFadeOut(List<LanternTweenAlphaType> typeList, string animationName, OnFinished onFinished)
    {
        LanternTweenAlphaControl control = null;
        int nCount = typeList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            control = this.GetLanternTweenAlphaControlByType(typeList[i]);
            if (control != null)
            {
                this.m_OnFinished = onFinished;
                control.DoAlphaFadeOut(this.gameObject, animationName);
                this.m_bNeedPlayAni = true;
                control = null;
            }
        }
    }

    /// <summary>
    /// Resets every registered control, not only those named in the last fade-out.
    /// </summary>
    public void FinishTweenAlphaFadeOut()
    {
        foreach( KeyValuePair<LanternTweenAlphaType,LanternTweenAlphaControl> kvp in this.m_DicTweenAlphaControl)
        {
            kvp.Value.ResetTweenAlpha();
        }
    }

    /// <summary>
    /// Returns null when the stage index is not registered or its behaviour is null.
    /// </summary>
    public Transform GetGuideTrans(byte stageIndex)
    {
        Transform trans = null;
        LanternStageBehaviour behaviour = null;
        if (this.m_DicZone != null && this.m_DicZone.ContainsKey(stageIndex))
        {
            behaviour = this.m_DicZone[stageIndex];
        }

        if (behaviour != null)
        {
            trans = behaviour.TransCenter;
        }

        return trans;
    }

    private LanternTweenAlphaControl GetLanternTweenAlphaControlByType(LanternTweenAlphaType type)
    {
        LanternTweenAlphaControl control = null;
        if (this.m_DicTweenAlphaControl.ContainsKey(type))
        {
            control = this.m_DicTweenAlphaControl[type];
        }
        return control;
    }

    public void RegisterStageItem(LanternStageBehaviour stage)
    {
        if (stage != null)
        {
            // Dictionary.Add throws if a stage with the same m_nStage is already registered, so
            // each stage index can be registered only once.
            this.m_DicZone.Add(stage.m_nStage, stage);
            stage.SetRegisterState(true);
        }
    }

    /// <summary>
    /// Copies the activation, star and story flags from LanternData.m_CurZoneInfo onto the matching
    /// registered stages. An index with no registered stage is logged and skipped, and nothing
    /// happens when the zone info is null.
    /// </summary>
    void InitStageInfo()
    {
        if (LanternData.m_CurZoneInfo != null)
        {
            List<LanternZoneStageBriefInfo> stageList=LanternData.m_CurZoneInfo.m_StageList;
            LanternZoneStageBriefInfo info = null;            
            LanternStageBehaviour stage = null;
            for (int i = 0; i < stageList.Count; ++i )
            {
                info = stageList[i];
                if(info!=null)
                {
                    if(this.m_DicZone!=null && this.m_DicZone.ContainsKey(info.m_StageIndex))
                    {
                        stage = this.m_DicZone[info.m_StageIndex];
                        if (stage != null)
                        {
                            stage.SetStageInfo(info.m_IsActived, info.m_StarGained, info.m_HasStory);
                        }
                    }
                    else
                    {
                        Debug.LogError("LanternScene.InitStageInfo do not contain stage " + info.m_StageIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 前翻页
    /// </summary>
    void PreviousPage()
    {
        // Clearing the flag before sending means a second call does nothing until m_bNeedPlayAni
        // is set again, and a waiting OpenMagicBook coroutine ends.
        if (m_bNeedPlayAni && (m_PlayMaker != null))
        {
            m_bNeedPlayAni = false;
            m_PlayMaker.SendEvent("TurnPageBack");
        }
    }

    /// <summary>
    /// 下一页
    /// </summary>
    void NextPage()
    {
        if (m_bNeedPlayAni && (m_PlayMaker != null))
        {
            m_bNeedPlayAni = false;
            m_PlayMaker.SendEvent("TurnPage");
        }
    }

    void ShowMap()
	{
        if (m_PlayMaker != null)
        {
            FsmInt fi = m_PlayMaker.FsmVariables.FindFsmInt("showBookIndex");
            if (fi != null)
            {
                fi.Value = LanternData.m_ChoosedZone;
            }
            m_PlayMaker.SendEvent("OpenBook");
        }
    }

    /// <summary>
    /// Moves the camera back to direction 0 without storing a camera callback, so any pending
    /// m_OnCameraFinished stays in place.
    /// </summary>
    void HideMap()
    {
        if (m_PlayMaker != null)
        {
            FsmInt fi = m_PlayMaker.FsmVariables.FindFsmInt("showLookDirection");
            if (fi != null)
            {
                fi.Value = 0;
            }
            m_PlayMaker.SendEvent("MoveCameraTo");
        }
    }

    void FinishPlayAnimation()
    {
        m_bNeedPlayAni = false;
        if (m_OnFinished != null)
        {
            m_OnFinished();
            m_OnFinished = null;
        }
    }

    void FinishOpenBook()
    {
        this.InitStageInfo();
        if (m_OnFinished != null)
        {
            m_OnFinished();
            m_OnFinished = null;
        }
    }

    void FinishCloseBook()
    {
        if (m_OnFinished != null)
        {
            m_OnFinished();
            m_OnFinished = null;
        }
    }

    /// <summary>
    /// When both callbacks are pending, the general one runs before the camera one.
    /// </summary>
    void FinishLookStage()
    {
        if (m_OnFinished != null)
        {
            m_OnFinished();
            m_OnFinished = null;
        }

        if (m_OnCameraFinished != null)
        {
            m_OnCameraFinished();
            m_OnCameraFinished = null;
        }
    }

    /// <summary>
    /// With a pending camera callback it runs only that; otherwise it reopens the book at index 0.
    /// </summary>
    void FinishMoveBackCamera()
    {
        if (m_OnCameraFinished != null)
        {
            m_OnCameraFinished();
            m_OnCameraFinished = null;
        }
        else if (m_PlayMaker != null)
        {
            FsmInt fi = m_PlayMaker.FsmVariables.FindFsmInt("showBookIndex");
            if (fi != null)
            {
                fi.Value = 0;
            }
            m_PlayMaker.SendEvent("OpenBook");
        }
    }

    void OnClickStage(GameObject go)
    {
        if (go != null)
        {
            LanternStageBehaviour stage = go.GetComponent<LanternStageBehaviour>();
            // Clicks on inactive stages, or on objects without a LanternStageBehaviour, are
            // ignored.
            if (stage != null && stage.m_bIsActived)
            {
                // The chosen stage is recorded before either request is sent, so it is already set
                // when a reply arrives.
                LanternData.m_ChoosedStage = stage.m_nStage;

                if (stage.m_bHasStory)//如果有剧情，则请求剧情
                {
                    GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
                    msg.m_StoryType = (byte)LanternStroyType.StageStart;
                    msg.m_IsMainStage = true;
                    msg.m_ZoneID = stage.m_nZone;
                    msg.m_StageID = stage.m_nStage;
                    NetworkMgr.SendMsg(msg);
                    // The wait covers both the success and the failure reply types for the story
                    // request.
                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail);
                }
                else
                {
                    GameMsg_C2S_RequestZoneStageInfo infoMsg = new GameMsg_C2S_RequestZoneStageInfo();
                    infoMsg.m_IsMainStage = true;
                    infoMsg.m_ZoneIndex = stage.m_nZone;
                    infoMsg.m_StageIndex = stage.m_nStage;
                    NetworkMgr.SendMsg(infoMsg);

                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
                }
            }
        }
    }

    /// <summary>
    /// Caches the FSM from the same GameObject; if it is missing, m_PlayMaker stays null and every
    /// method that sends FSM events skips them. The idle vsync count is also applied here.
    /// </summary>
    void Awake()
    {
        this.m_PlayMaker = this.gameObject.GetComponent<PlayMakerFSM>();

        GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_IDLE_VSYNC;
    }

    /// <summary>
    /// 玩家上线
    /// </summary>
    public void PlayerEnterScene(bool bNewStyle)
    {
        // The style changes only when bNewStyle is true and a main player exists.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (bNewStyle && mainPlayer != null)
        {
            mainPlayer.CurrentStyle = PlayerStyleType.World;
        }
    }

    /// <summary>
    /// Applies the change at once, then yields one frame before the coroutine ends.
    /// </summary>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        PlayerEnterScene(bNewStyle);
        yield return null;
    }
}
