/*
 * Builds the level-up reward control by hand, with its fields set by reflection and the effect
 * object made a prefab. It then broadcasts LEVELUP_SHOW and checks that the hide object is off
 * during the effect and back on after it.
 */
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Reward
{
    [Collection("Engine")]
    public class RewardUpLevelTests
    {
        // The level-up effect hides the object named for it while it plays and shows it again after.
        [Fact]
        public void TheHiddenObjectIsOffDuringTheEffectAndBackAfter()
        {
            // The reward data is reset to null so this test does not see data another test left
            // behind.
            LevelUpRewardData.m_RewardData = null;
            GameObject go = new GameObject("LevelUp");
            GameObject hidden = new GameObject("Level");
            GameObject effect = new GameObject("Effect");
            Engine.MakePrefab(effect);
            RewardUI_UpLevelControl control = go.AddComponent<RewardUI_UpLevelControl>();
            Reflect.Set(control, "m_HideObject", hidden);
            Reflect.Set(control, "m_ParticlePrefb", effect);
            Reflect.Set(control, "m_ParticleParentTran", go.transform);

            Messenger<object>.Broadcast("LEVELUP_SHOW", null);
            Engine.Run(1, 0.1f);
            Assert.False(hidden.activeSelf);

            // Forty-five more ticks of 0.1 s bring the run to 4.6 s in all, and by then the effect
            // has ended.
            Engine.Run(45, 0.1f);
            Assert.True(hidden.activeSelf);
            Object.Destroy(go);
            Object.Destroy(hidden);
            // Unity's Destroy takes effect only at the end of a frame, so one more tick carries
            // out both destroys.
            Engine.Run(1, 0.1f);
        }
    }
}
