/*
 * Runs the couple-ride scenario in the amusement park instead of a room, through
 * SceneBehaviourHandler and AmusementData. Each guest is written into AmusementData's private
 * guest table by reflection and into DicPlayer. The first guest made becomes the local player.
 * Every object created is collected in one list, and finally destroys them all, removes the three
 * guests and clears the use state and the local-player record.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Scene
{
    public class SceneBehaviourHandlerTests
    {
        /// <summary>
        /// The couple effect's resource name, which the test loads, checks in HeldEffects and
        /// releases.
        /// </summary>
        private const string CoupleEffect = "pr_skzt_couple_effect";

        // The player rides device 1 with the partner Nina, which loads the couple effect, and both
        // leave; the effect is then loaded for another holder. Anna riding device 2 alone and
        // leaving gives nothing back, so the holder's effect stays loaded.
        [Fact]
        public void ARiderLeavingAfterACoupleRideLeavesTheCoupleEffectLoaded()
        {
            // The main coroutine runner is set up before the handler is added to the scene object.
            MainCoroutine.InitMainCoroutine();
            GameObject scene = new GameObject("scene");
            scene.AddComponent<SceneBehaviourHandler>();
            // The partner id is saved because the test sets it to 2001 and finally puts it back.
            uint couple = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
            // The list starts with the scene object, so finally destroys it along with the guests
            // and devices.
            List<GameObject> made = new List<GameObject> { scene };
            try
            {
                // This is the first Guest call while m_MeInfo is null, so 1001 becomes the local
                // player.
                PlayerBase me = Guest(1001, made);
                PlayerBase nina = Guest(2001, made);
                PlayerBase anna = Guest(3001, made);
                // A partner id of 2001 makes Nina the local player's couple, so the ride on device
                // 1 is a couple ride.
                CoupleData.m_MyCoupleInfo.m_CoupleRoleId = 2001;
                ISceneItem device1 = Device(1, made);
                ISceneItem device2 = Device(2, made);

                Use(scene, nina, device1);
                Use(scene, me, device1);
                Leave(scene, me, device1);
                Leave(scene, nina, device1);
                // This load, with a null holder, stands for another holder of the effect. The
                // release after the assert balances it.
                EffectLoader.LoadEffectAsync(CoupleEffect, null);
                // Anna rides device 2 alone, and her leave must not release the effect held above.
                Use(scene, anna, device2);
                Leave(scene, anna, device2);

                Assert.True(HeldEffects.All().Contains(CoupleEffect));
                EffectLoader.ReleaseEffect(CoupleEffect, null);
            }
            finally
            {
                CoupleData.m_MyCoupleInfo.m_CoupleRoleId = couple;
                AmusementData.m_SceneItemState.Clear();
                AmusementData.m_MeInfo = null;
                // Each guest is removed from both tables so its ids do not leak into later park
                // tests.
                foreach (uint roleId in new uint[] { 1001, 2001, 3001 })
                {
                    GuestTable().Remove(roleId);
                    AmusementData.DicPlayer.Remove(roleId);
                }
                foreach (GameObject go in made)
                {
                    Object.DestroyImmediate(go);
                }
            }
        }

        // A park guest with its record and its player; the first is the local player.
        private static PlayerBase Guest(uint roleId, List<GameObject> made)
        {
            PlayerBase player = new GameObject("player" + roleId).AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { RoleID = roleId };
            made.Add(player.gameObject);
            AmusementPlayer guest = new AmusementPlayer { m_RoleId = roleId };
            GuestTable()[roleId] = guest;
            AmusementData.DicPlayer[roleId] = player;
            // Only the first guest made becomes the local player, because later calls find
            // m_MeInfo already set.
            if (AmusementData.m_MeInfo == null)
            {
                AmusementData.m_MeInfo = guest;
            }
            return player;
        }

        // A push swing (not a transport, not kinematic) that seats and animates its riders.
        private static ISceneItem Device(int index, List<GameObject> made)
        {
            GameObject go = new GameObject("device" + index);
            made.Add(go);
            // Unlike the room test, which uses a subclass, this device carries the plain
            // PlayerMoveAndAnimationBehaviour.
            go.AddComponent<PlayerMoveAndAnimationBehaviour>();
            SceneItem item = go.AddComponent<SceneItem>();
            // The device index and the device id are set by reflection, and Use and Leave pass
            // this item to the handler.
            Reflect.Set(item, "m_ItemIndex", index);
            Reflect.Set(item, "m_DeviceID", AmusementDevice.TuiQiuQian);
            return item;
        }

        // As the park's device line does: the use is recorded, then the behaviour plays.
        private static void Use(GameObject scene, PlayerBase player, ISceneItem device)
        {
            // The use is recorded before DoBehaviour, so the handler already sees this rider on
            // the item when it plays.
            AmusementData.RecordItemUseState(player.RoleAttr.RoleID, device.ItemIndex);
            scene.SendMessage("DoBehaviour", new SceneBehaviourParam { m_Player = player, m_SceneItem = device, m_PartnerType = 1 });
        }

        private static void Leave(GameObject scene, PlayerBase player, ISceneItem device)
        {
            // The record is removed before StopBehaviour, so the rider is no longer listed on the
            // item when the handler stops.
            AmusementData.RemoveItemUseState(player.RoleAttr.RoleID);
            scene.SendMessage("StopBehaviour", new SceneBehaviourParam { m_Player = player, m_SceneItem = device });
        }

        private static IDictionary GuestTable()
        {
            // The guest table is a private static field, so it is read by reflection. It is
            // handled as an IDictionary, whose indexer and Remove need no key or value types.
            return (IDictionary)typeof(AmusementData).GetField("m_dicGuest", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }
    }
}
