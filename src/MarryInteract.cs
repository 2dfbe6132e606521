/*
 * Plays one ring action on one player and reports when it ends. The constructor picks the action
 * for the player's sex and starts PlayAction on the shared coroutine host. That coroutine saves
 * and swaps the style, loads and plays the clip, and only then turns the countdown on. The owner
 * must call OnUpdate every frame for the countdown to run, and OnDestroyEx to stop it early.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.ActionEffect;
using static PrideLor.Client.Data.StaticData;
using UnityEngine;

/// <summary>
/// One player's wedding-ring action. The player takes the interaction style and plays the ring's
/// action effect for its sex; when the clip has run its length the old style comes back and the
/// finish callback fires. An action that can't be found finishes on the first update.
/// </summary>
public class MarryInteract
{
    PlayerBase m_Player;
    ActionEffectBaseInfo m_ActionInfo;
    Callback<MarryInteract> m_FinishedCallback;
    PlayerStyleType m_OldStyle;
    float m_AnimationLength = 0f;
    bool m_IsPlayingAnimation = false;
    Coroutine m_PlayCoroutine;

    public MarryInteract(PlayerBase player, uint actionID, Callback<MarryInteract> finished)
    {
        m_Player = player;
        m_FinishedCallback = finished;
        ActionEffectInfo info = ActtionEffectMgr.GetAcitonEffectInfoByID(actionID);
        if (info != null && player != null && player.RoleAttr != null)
        {
            m_ActionInfo = player.RoleAttr.IsBoy ? info.MaleInfo : info.FemaleInfo;
        }
        if (m_ActionInfo != null && MainCoroutine.mainCoroutine != null)
        {
            m_PlayCoroutine = MainCoroutine.mainCoroutine.StartCoroutine(PlayAction());
        }
        else
        {
            // The length stays 0, so the first OnUpdate takes it below zero and the action
            // finishes at once.
            m_IsPlayingAnimation = true;
        }
    }

    public void OnUpdate(float deltaTime)
    {
        if (m_IsPlayingAnimation)
        {
            m_AnimationLength -= deltaTime;
            if (m_AnimationLength <= 0)
            {
                // The flag is cleared before the callback, so the callback fires only once even if
                // it calls OnUpdate again.
                m_IsPlayingAnimation = false;
                if (m_Player != null && m_ActionInfo != null)
                {
                    m_Player.CurrentStyle = m_OldStyle;
                }
                if (m_FinishedCallback != null)
                {
                    m_FinishedCallback(this);
                }
            }
        }
    }

    public void OnDestroyEx()
    {
        if (m_PlayCoroutine != null && MainCoroutine.mainCoroutine != null)
        {
            MainCoroutine.mainCoroutine.StopCoroutine(m_PlayCoroutine);
        }
        // After this, OnUpdate does nothing: the callback never fires and the old style is not put
        // back.
        m_IsPlayingAnimation = false;
        m_Player = null;
    }

    IEnumerator PlayAction()
    {
        m_OldStyle = m_Player.CurrentStyle;
        m_Player.CurrentStyle = PlayerStyleType.Interaction;
        PlayerInteractionStyle style = m_Player.RoleStyle as PlayerInteractionStyle;
        if (style != null)
        {
            IEnumerator itor = style.PrepareAnimationWithEffect(m_ActionInfo.m_ActionName, m_ActionInfo.m_EffectName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            AnimationClip clip = style.OwnerAni != null ? style.OwnerAni.GetClip(m_ActionInfo.m_ActionName) : null;
            if (clip != null)
            {
                // If the style or the clip is missing, the length stays 0 and the action ends on
                // the next update.
                m_AnimationLength = clip.length;
                style.PlayAnimationWithEffect(m_ActionInfo.m_ActionName, m_ActionInfo.m_EffectName);
            }
        }
        // Set only after loading, so the countdown does not use up the clip's time while it is
        // still being prepared.
        m_IsPlayingAnimation = true;
    }
}
