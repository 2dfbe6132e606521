/*
 * Gives a star-show agent character a set of standing poses and a greeting action. When the body
 * is created and star-show data is available, it registers each stand clip the loader can find
 * from the agent action list and starts one at random. It also seeds m_Interval with a random
 * start offset of 0 to 5 seconds, while OnAwake fixes m_IntervalDuration at 5 seconds. PlayHello
 * swaps in the greeting clip only when the requested action changes. BeRemoved destroys the stand
 * clips and the greeting clip.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.StarShow;
using UnityEngine;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Role {
    /// <summary>
    /// 随心秀经纪人的表演形象（包含多种站姿）
    /// </summary>
    public class PlayerStarShowAgentStyle : PlayerStyle {
        /// <summary>
        /// Names of stand clips actually added to OwnerAni; RandomStandAni picks from it and
        /// BeRemoved destroys each by name. Null until OnBodyCreated runs.
        /// </summary>
        private List<string> mStandAniList = null;

        public override PlayerStyleType StyleType {
            get {
                return PlayerStyleType.StarShowAgent;
            }
        }

        public override void OnBodyCreated() {
            base.OnBodyCreated();
            // 5 * 10000 divided by 10000 gives a value from 0 to 5; for example, a draw of 25000
            // yields 2.5.
            m_Interval = GetRandomInitTimer(5 * 10000, 10000);
            CStarShowDataMgr starShowDataMgr = StaticData.StarShowDataMgr;
            if (starShowDataMgr != null) {
                AddStandAni(starShowDataMgr.AgentActionList);
                RandomStandAni();
            }
        }

        public override void OnAwake() {
            // The base awake logic runs only when star-show animations exist, while the interval
            // duration is set either way.
            if (AnimationLoader.StarShowAniExist) {
                base.OnAwake();
            }
            m_IntervalDuration = 5f;
        }

        public override void BeRemoved() {
            base.BeRemoved();
            // Without OwnerAni nothing is destroyed, and the stand list and greeting name are
            // kept.
            if (OwnerAni != null) {
                if (mStandAniList != null) {
                    for (int i = 0; i < mStandAniList.Count; ++i) {
                        OwnerAni.DestroyClip(mStandAniList[i]);
                    }
                }
                mStandAniList = null;
                OwnerAni.DestroyClip(Hello);
                m_HelloAni = null;
            }
        }

        /// <summary>
        /// Action whose clip is currently registered under the Hello name, used to skip reloading
        /// when the same greeting is asked for again.
        /// </summary>
        private string m_HelloAni = null;
        public void PlayHello(string action) {
            if (OwnerAni != null) {
                // Only a new action replaces the clip; the old Hello clip is destroyed first so
                // the name can be reused.
                if (m_HelloAni != action) {
                    OwnerAni.DestroyClip(Hello);
                    AnimationClip helloClip = AnimationLoader.GetAnimationClip(action);
                    if (helloClip != null) {
                        OwnerAni.AddClip(helloClip, Hello, WrapMode.Once, 3 /* 高于 idle 和普通动作 */);
                    }
                    m_HelloAni = action;
                }
                // Queued rather than immediate, unlike the stand poses, which use CrossFade.
                OwnerAni.CrossFadeQueued(Hello);
            } else {
                Debug.LogError("PlayerStarShowAgentStyle.PlayHello OwnerAni can not be null");
            }
        }

        public override void OnUpdate() {
            base.OnUpdate();
        }

        private float GetRandomInitTimer(float rangeTo, float scale) {
            // Float Random.Range includes both ends, so the result spans 0 to rangeTo divided by
            // scale.
            return Random.Range(0f, rangeTo) / scale;
        }

        public override void RandomStandAni() {
            if (OwnerAni != null && mStandAniList.Count > 0) {
                // Integer Random.Range excludes the upper bound, so the index stays within 0 to
                // Count-1; with 3 poses it is 0, 1 or 2.
                int random = Random.Range(0, mStandAniList.Count);
                OwnerAni.CrossFade(mStandAniList[random]);
            }
        }

        private void AddStandAni(List<string> aniList) {
            // The list is rebuilt on each call, replacing any earlier one.
            mStandAniList = new List<string>();
            AnimationClip clip = null;
            string aniName = null;
            for (int i = 0; i < aniList.Count; ++i) {
                aniName = aniList[i];
                clip = AnimationLoader.GetAnimationClip(aniName);
                // Names whose clip the loader cannot find are skipped, so the list holds only
                // registered clips.
                if (clip != null) {
                    mStandAniList.Add(aniName);
                    OwnerAni.AddClip(clip, aniName, WrapMode.Once, 2, 0f);
                }
            }
        }
    }
}
