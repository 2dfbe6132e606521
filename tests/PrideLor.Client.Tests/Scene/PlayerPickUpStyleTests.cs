using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Scene
{
    public class PlayerPickUpStyleTests
    {
        // Two pick-ups in the park, one after the other: the second plays its own clip and ends
        // with its own callback and param, as the first did.
        [Fact]
        public void ASecondPickUpEndsWithItsOwnCallback()
        {
            GameObject scene = new GameObject("scene");
            scene.AddComponent<CSceneBehaviour>();
            Reflect.Set(scene.AddComponent<AmusementScene>(), "m_CurSceneItem", new GameObject("item").AddComponent<SceneItem>());
            List<SceneBehaviourParam> ended = PickUps(scene, "pickup_test_a", "pickup_test_b");
            Assert.Equal(2, ended.Count);
            Assert.NotSame(ended[0], ended[1]);
        }

        // A pick-up whose scene root holds no park (AmusementScene) still ends, with no stay for the
        // park's effect: its callback, which puts the player's style back, is called.
        [Fact]
        public void APickUpOutsideTheParkStillEnds()
        {
            GameObject scene = new GameObject("scene");
            scene.AddComponent<CSceneBehaviour>();
            Assert.Single(PickUps(scene, "pickup_test_c"));
        }

        // Each pick-up (its clip 0.5 s long) is played to its end in turn; the params of those
        // whose callback came.
        private static List<SceneBehaviourParam> PickUps(GameObject scene, params string[] anims)
        {
            Func<string, UnityEngine.Object> maker = Engine.PlaceholderMaker;
            Engine.PlaceholderMaker = path => path.StartsWith("Animation/pickup_test_") ? new AnimationClip { name = path, length = 0.5f } : null;
            PlayerBase player = new GameObject("me").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { RoleID = 1001 };
            player.RoleBody = new GameObject("body");
            player.RoleBody.AddComponent<Animation>();
            List<SceneBehaviourParam> ended = new List<SceneBehaviourParam>();
            try
            {
                player.CurrentStyle = PlayerStyleType.PickUpItem;
                foreach (string anim in anims)
                {
                    ScenePickUpParam param = new ScenePickUpParam { m_Param = new SceneBehaviourParam() };
                    ((PlayerPickUpStyle)player.RoleStyle).PlayAnimationEffect(anim, ended.Add, param);
                    for (int i = 0; i < 10; ++i)
                    {
                        Engine.Tick(0.1f);
                    }
                }
            }
            finally
            {
                Engine.PlaceholderMaker = maker;
                UnityEngine.Object.DestroyImmediate(player.RoleBody);
                UnityEngine.Object.DestroyImmediate(player.gameObject);
                UnityEngine.Object.DestroyImmediate(scene);
            }
            return ended;
        }
    }
}
