/*
 * PlayMaker action that restarts a given particle system from the beginning on entry, then
 * finishes.
 */
namespace Garmenia.PlayMaker.Actions
{
    using UnityEngine;
    using HutongGames.PlayMaker;
    /// <summary>
    /// 重新播放粒子
    /// </summary>
    [ActionCategory(ActionCategory.Tween)]
    public class ParticalPlayControl : FsmStateAction
    {
        [RequiredField]
        public ParticleSystem m_PS;

        public override void Reset()
        {
            m_PS = null;
        }

        public override void OnEnter()
        {
            // A system that is already playing is stopped first, so Play starts it over instead of
            // letting it continue.
            if (m_PS.isPlaying)
            {
                m_PS.Stop();
            }
            m_PS.Play();
            Finish();
        }
    }
}
