/*
 * Keeps one player's set of loaded couple clips. PrepareCoupleAnimation loads each named clip in
 * turn, records it, and adds it to the owner's Animation. ReleaseCoupleAnimation removes and
 * releases every recorded clip. The record in m_AniList is what matches each load with exactly one
 * release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Loader;

namespace PrideLor.Client.Logic.Role.StyleComponent
{
    /// <summary>
    /// A couple's paired clips on one of the two players: loaded and added for the pair to play
    /// together, and taken off again on release.
    /// </summary>
    public class CoupleAnimationComponent
    {
        private PlayerBase m_Owner;
        private IPlayerCoupleAni m_CoupleAni;
        private List<string> m_AniList = new List<string>();

        public IEnumerator PrepareCoupleAnimation(bool isBoy, PlayerBase owner, IPlayerCoupleAni ipc, List<string> aniList)
        {
            // Release must run before m_Owner is replaced, since it finds the old owner's
            // Animation through m_Owner.
            ReleaseCoupleAnimation();
            m_Owner = owner;
            m_CoupleAni = ipc;
            // With no owner, style or list, the old clips are still gone and nothing new is
            // loaded.
            if (owner == null || owner.RoleStyle == null || aniList == null)
            {
                yield break;
            }
            for (int i = 0; i < aniList.Count; i++)
            {
                string aniName = aniList[i];
                IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
                // Stepping the loader's iterator here waits one frame per step, so the clip is
                // ready before GetAnimationClip reads it.
                while (itor.MoveNext())
                {
                    yield return null;
                }
                // The name is recorded even when the owner has no Animation, so its load is still
                // released later.
                m_AniList.Add(aniName);
                Animation ani = owner.RoleStyle.OwnerAni;
                if (ani != null)
                {
                    ani.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName, WrapMode.ClampForever, 3, 1f, 0.5f);
                }
            }
        }

        public void ReleaseCoupleAnimation()
        {
            Animation ani = (m_Owner != null && m_Owner.RoleStyle != null) ? m_Owner.RoleStyle.OwnerAni : null;
            for (int i = 0; i < m_AniList.Count; i++)
            {
                if (ani != null)
                {
                    ani.DestroyClip(m_AniList[i]);
                }
                AnimationLoader.ReleaseSingleAnimation(m_AniList[i]);
            }
            // Clearing the list makes a second call do nothing.
            m_AniList.Clear();
            m_CoupleAni = null;
        }
    }
}
