/*
 * Drives a guide character on a dance stage: it walks, shows no chat bubble, and loops a
 * start-dance clip at a speed scaled from the 120 BPM default. On body creation it attaches the
 * stage's default effect and gathers child PlayMaker FSMs. Beat-bonus levels send play or stop
 * events to those FSMs, a miss crossfades to the Miss clip, and OnShowDance queues the configured
 * dance sequence with a finish event on its last played clip. BeRemoved destroys the clips this
 * class added and detaches the stage effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Diagnostics;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;

public class PlayerGuideStyle : PlayerStyle
{
    /// <summary>
    /// Last bonus level seen by OnBonusEffect; it decides whether a drop below Lv1 needs a
    /// StopEffect.
    /// </summary>
    ContinuousBeatBonus m_CurrentEffectLv = ContinuousBeatBonus.None;
    private float m_fAniScale = 0.0f;
    private List<PlayMakerFSM> m_DanceEffectPlayMakerFsm = new List<PlayMakerFSM>();

    #region get
    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Guide; }
    }
	public override PlayerMoveType StyleMoveType
	{
        get { return PlayerMoveType.Walk; } 
	}

    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }

    public static int DefaultBpm
    {
        get
        {
            return 120;
        }
    }

    /// <summary>
    /// Miss and DanceStart double as clip names for AddClip, CrossFade and DestroyClip, so every
    /// use must give the same string.
    /// </summary>
    string Miss
    {
        get
        {
            return "Miss";
        }
    }

    string DanceStart
    {
        get
        {
            return "Start";
        }
    }
    #endregion

    public override void OnAwake()
    {
        base.OnAwake();
    }

    /// <summary>
    /// Left empty and base.OnUpdate is not called, so this style does no per-frame work of its own.
    /// </summary>
    public override void OnUpdate()
    {
    }

    protected override void CollectPlayMaker()
    {
        PlayMakerFSM[] pmFsm = this.gameObject.GetComponentsInChildren<PlayMakerFSM>();
        // The list filled here is the only set of FSMs that SendEventByMaker broadcasts to.
        GlobalFunc.CollectPlayMaker(pmFsm, m_DanceEffectPlayMakerFsm, "_JieDuanTeXiao");
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
        OwnerPlayer.AttachDefaultEffectForStage();
        // Runs after the base body setup and the stage effect attach, so the child search sees the
        // hierarchy as it stands after them.
        CollectPlayMaker();
    }
    protected override void InitAnimation()
    {
        // 80 / 120 gives about 0.667, the playback speed of the start loop and the factor applied
        // to each dance state's own speed.
        m_fAniScale = 80f / DefaultBpm;
        if (AnimationLoader.GuideAniExist && (OwnerAni != null))
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StartDance), DanceStart, WrapMode.Loop, Layer.WALK, 0, m_fAniScale);
            OwnerAni.AddClip(GetAniClipBySex(Hello), Hello, WrapMode.Once, Layer.DANCE, 1.0f);
            OwnerAni.AddClip(GetAniClipBySex(Miss), Miss, WrapMode.Once, Layer.DANCE, 1.0f);
                
            OwnerAni.CrossFade(DanceStart);
            if (!CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
                OwnerAni.CrossFadeQueued(Hello);
        }
    }

    private void OnBonusEffect(ContinuousBeatBonus beatBonus)
    {
        // Relies on enum order: Lv1 and above play effects named after the level, e.g.
        // "PlayEffect_Lv1". These names must match the FSM events.
        if (beatBonus >= ContinuousBeatBonus.Lv1)
        {
            SendEventByMaker("PlayEffect_" + beatBonus.ToString());
            SendEventByMaker("PlayEffect_Trail_" + beatBonus.ToString());
        }
        else
        {
            // Stop is sent only on a drop from an active level, so repeated low calls send nothing
            // more; the noticer removed here is the one OnShowDance adds.
            if (m_CurrentEffectLv != ContinuousBeatBonus.None)
            {
                SendEventByMaker("StopEffect");

                CAniEventNoticer aniEventNoticer = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
                if (aniEventNoticer != null)
                { GameObject.Destroy(aniEventNoticer); }
            }
        }
        // Stored last so the next call compares against this one.
        m_CurrentEffectLv = beatBonus;
    }

    private void SendEventByMaker(string event1)
    {
        for (int i = 0, count = m_DanceEffectPlayMakerFsm.Count; i < count; i++)
        {
            PlayMakerFSM pmFsm = m_DanceEffectPlayMakerFsm[i];
            if (pmFsm != null)
            {
                pmFsm.SendEvent(event1);
            }
            else
            {
                UnityEngine.Debug.LogError("PlayerStageStyle failed.PlayMakerFSM can not be null.");
            }
        }
    }

    private void OnPlayerMiss()
    {
        if (OwnerAni != null)
        {
            OwnerAni.CrossFade(Miss);
        }
        else
            UnityEngine.Debug.Log("Player Miss Error: OwnerAni is null");

    }

    void OnShowDance(GameObject go)
    {
        if (OwnerPlayer != null && OwnerAni != null)
        {            
            CAniEventNoticer aniEventNoticer = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
            // Added on demand, since OnBonusEffect destroys it when effects stop.
            if (aniEventNoticer == null)
            { aniEventNoticer = OwnerPlayer.RoleBody.AddComponent<CAniEventNoticer>(); }

            if (AnimationLoader.DanceAniSequence != null)
            {
                // Stops at Count - 1, so the sequence's last entry is never added or played; with
                // 5 entries, indices 0–3 play and the finish event goes on index 3.
                for (int i = 0; i < AnimationLoader.DanceAniSequence.Count - 1; ++i)
                {
                    string strState = AnimationLoader.DanceAniSequence[i];

                    if (!AnimationLoader.s_AniStates.ContainsKey(strState))
                        continue;
                    AniState state = AnimationLoader.s_AniStates[strState];
                    
                    float fSpeed = state.Speed * m_fAniScale;
                    string motion = state.Motion;
                    // Layer 4 at speed state.Speed × m_fAniScale, e.g. a state speed of 1.5 plays
                    // at 1.5 × 0.667 ≈ 1.0.
                    AnimationState aniState = OwnerAni.AddClip(AnimationLoader.GetAnimationClip(motion), strState, WrapMode.Once, 4, 1.0f, fSpeed);
                    if (aniState != null)
                    {
                        //添加特效事件
                        if (i == AnimationLoader.DanceAniSequence.Count - 2)
                        {
                            if (aniEventNoticer.Bind(OwnerAni, go))
                            {
                                AnimationEvent animationEvent = new AnimationEvent();

                                // Fires 0.1 s before the clip ends, in clip time; the handler name
                                // depends on whether this is the main player.
                                animationEvent.time = (aniState.length - 0.1f);
                                if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
                                {
                                    animationEvent.functionName = "PlayerFinishShowDance";
                                }
                                else
                                {
                                    animationEvent.functionName = "NpcFinishShowDance";
                                }
                                
                                aniEventNoticer.AddAniEvent(motion, animationEvent);
                            }
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning(this.ToString() + " OnShowDance failed. AnimationClip can not be null." + motion);
                    }

                    // Each state is queued behind the previous one and recorded so BeRemoved can
                    // destroy its clip by name.
                    OwnerAni.CrossFadeQueued(strState);

                    m_AniStateList.Add(state);
                }
            }                       
        }
    }

    /// <summary>
    /// Grows with each OnShowDance call; BeRemoved walks it to destroy the dance clips.
    /// </summary>
    List<AniState> m_AniStateList = new List<AniState>();

    public override void BeRemoved()
    {
        base.BeRemoved();

        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(DanceStart);
            OwnerAni.DestroyClip(Hello);
            OwnerAni.DestroyClip(Miss);
           
            for (int i = m_AniStateList.Count, j = 0; j < i; j++)
            {
                AniState aniState = m_AniStateList[j];
                if (aniState != null)
                {
                    string strState = aniState.Name;
                    OwnerAni.DestroyClip(strState);
                }
                else
                {
                    UnityEngine.Debug.LogError("PlayerGuideStyle BeRemoved failed.AniState can not be null.");
                }
            }
        }

        // Pairs with the attach in OnBodyCreated and runs even when OwnerAni is null.
        OwnerPlayer.DettachDefaultEffectForStage();
    }

    /// <summary>
    /// Empty override: no walk clip is added even though StyleMoveType is Walk.
    /// </summary>
    public override void AddWalkAnimation()
    {
    }
}
