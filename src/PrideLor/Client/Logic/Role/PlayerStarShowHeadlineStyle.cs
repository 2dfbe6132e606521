/*
 * Drives the main character's star-show headline preview by playing one of three fixed performance
 * clips, chosen by sex and index. Each PlayAnimation call destroys the previously added clip,
 * registers the new one under its own name and cross-fades to it. BeRemoved destroys the last clip
 * added. OnUpdate is overridden empty, so the base per-frame update does not run for this style.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using UnityEngine;

namespace PrideLor.Client.Logic.Role {
    /// <summary>
    /// 随心秀头条预览主角形象
    /// </summary>
    public class PlayerStarShowHeadlineStyle : PlayerStyle {
        /// <summary>
        /// Name under which the current performance clip was added, and the key ReleaseCurClip
        /// destroys.
        /// </summary>
        private string m_ClipName;

        public override PlayerStyleType StyleType {
            get {
                return PlayerStyleType.StarShowHeadline;
            }
        }

        public override void OnAwake() {
            // Base awake logic runs only when star-show animations exist.
            if (AnimationLoader.StarShowAniExist) {
                base.OnAwake();
            }
        }

        public override void OnUpdate() {
        }

        public override void BeRemoved() {
            base.BeRemoved();
            ReleaseCurClip();
        }

        private void ReleaseCurClip() {
            if (!string.IsNullOrEmpty(m_ClipName)) {
                OwnerAni.DestroyClip(m_ClipName);
            }
        }

        /// <summary>
        /// 表演
        /// </summary>
        public void PlayAnimation(Sex_Type sexType, int index) {
            // With no OwnerAni the call does nothing, and the previous clip name is kept.
            if (OwnerAni != null) {
                ReleaseCurClip();
                m_ClipName = GetAniName(sexType, index);
                if (!string.IsNullOrEmpty(m_ClipName)) {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(m_ClipName), m_ClipName, WrapMode.Once, 2, 0f);
                    OwnerAni.CrossFade(m_ClipName);
                } else {
                    Debug.LogWarning("PlayerStarShowHeadlineStyle.PlayAnimation m_ClipName can not be null or empty");
                }
            }
        }

        private string GetAniName(Sex_Type sexType, int index) {
            // Any sex other than Male falls back to the female clips; for example, Female with
            // index 1 returns StarShow_Female_2, while index 3 or -1 returns null, which
            // PlayAnimation logs as a warning.
            bool isMale = sexType == Sex_Type.Male;
            switch (index) {
                case 0: return isMale ? AnimationLoader.StarShow_Male_1 : AnimationLoader.StarShow_Female_1;
                case 1: return isMale ? AnimationLoader.StarShow_Male_2 : AnimationLoader.StarShow_Female_2;
                case 2: return isMale ? AnimationLoader.StarShow_Male_3 : AnimationLoader.StarShow_Female_3;
                default: return null;
            }
        }
    }
}
