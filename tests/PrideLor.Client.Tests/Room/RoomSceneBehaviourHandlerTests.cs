/*
 * Sets up a room with the player as host and three dancers, and registers a real UnityLogic and a
 * main player. RoomSceneBehaviourHandler is then driven through SendMessage, with DoBehaviour for
 * a use and StopBehaviour for a leave. Each helper updates RoomData's use records before it sends
 * its message. The couple effect is checked in HeldEffects after a second holder has loaded it and
 * an unrelated solo ride has ended. The finally block restores or resets every global the test
 * touches, so later tests don't inherit them.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Room
{
    public class RoomSceneBehaviourHandlerTests
    {
        /// <summary>
        /// The couple effect's resource name, which the test loads, checks in HeldEffects and
        /// releases.
        /// </summary>
        private const string CoupleEffect = "pr_skzt_couple_effect";

        // In a room, the player rides device 1 with the partner Nina, which loads the couple
        // effect, and both leave; the effect is then loaded for another holder. Anna riding device
        // 2 alone and leaving gives nothing back, so the holder's effect stays loaded.
        [Fact]
        public void ARiderLeavingAfterACoupleRideLeavesTheCoupleEffectLoaded()
        {
            // The current UnityLogic is kept so that finally can register it back.
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            CommonLogicData.RegisteredUnityLogic(new UnityLogic());
            MainCoroutine.InitMainCoroutine();
            // Role id 1001 and the name Tester match the host dancer added to the room below.
            PlayerBase me = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            CommonLogicData.MainPlayer = me;
            GameObject scene = new GameObject("scene");
            scene.AddComponent<RoomSceneBehaviourHandler>();
            GameObject device1 = Device(1);
            GameObject device2 = Device(2);
            // The partner id is saved because the test sets it to 2001 and finally puts it back.
            uint couple = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
            try
            {
                // Tester sits at the default position and Nina and Anna at positions 1 and 2.
                // GetRoomPlayerByPos reads the players back by those positions.
                RoomWholeInfo room = new RoomWholeInfo() { m_bIsHost = true };
                room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1001, m_RoleName = "Tester", m_nRoleType = (byte)RoleRoomType.Dancer });
                room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 2001, m_RoleName = "Nina", m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = 1 });
                room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 3001, m_RoleName = "Anna", m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = 2 });
                RoomData.Serialize(room, CreateRoomType.Normal);
                PlayerBase nina = RoomData.GetRoomPlayerByPos(1);
                PlayerBase anna = RoomData.GetRoomPlayerByPos(2);
                // A partner id of 2001 makes Nina the player's couple, so the ride on device 1
                // below is a couple ride.
                CoupleData.m_MyCoupleInfo.m_CoupleRoleId = 2001;

                Use(scene, nina, device1);
                Use(scene, me, device1);
                Leave(scene, me, device1);
                Leave(scene, nina, device1);
                // This load, with a null holder, stands for another holder of the effect. The
                // release after the assert balances it.
                EffectLoader.LoadEffectAsync(CoupleEffect, null);
                // Anna has no partner in the room, so her use and leave of device 2 must not
                // release the effect held above.
                Use(scene, anna, device2);
                Leave(scene, anna, device2);

                Assert.True(HeldEffects.All().Contains(CoupleEffect));
                EffectLoader.ReleaseEffect(CoupleEffect, null);
            }
            finally
            {
                CoupleData.m_MyCoupleInfo.m_CoupleRoleId = couple;
                // The use records are cleared before the room is destroyed and the old UnityLogic
                // is restored.
                RoomData.m_SceneItemState.Clear();
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
                CommonLogicData.RegisteredUnityLogic(unityLogic);
                // The main player's own object is destroyed along with the scene and both devices.
                foreach (GameObject go in new GameObject[] { scene, device1, device2, me.gameObject })
                {
                    Object.DestroyImmediate(go);
                }
            }
        }

        // A room device taken by its riders (not a transport, not kinematic), as a room scene's
        // device would be; no behaviour in the tree answers the room's ids.
        private class EnterDeviceBehaviour : PlayerMoveAndAnimationBehaviour
        {
            /// <summary>
            /// The device reports the enter-device behaviour id, which is what the handler receives
            /// for it.
            /// </summary>
            public override BehaviourID BehaviourID
            {
                get { return BehaviourID.PlayerEnterDevice; }
            }
        }

        /// <summary>
        /// The device index and the device id are set by reflection on the SceneItem. Use and Leave
        /// identify the device through this SceneItem.
        /// </summary>
        private static GameObject Device(int index)
        {
            GameObject go = new GameObject("device" + index);
            go.AddComponent<EnterDeviceBehaviour>();
            SceneItem item = go.AddComponent<SceneItem>();
            Reflect.Set(item, "m_ItemIndex", index);
            Reflect.Set(item, "m_DeviceID", AmusementDevice.TuiQiuQian);
            return go;
        }

        // As the room's device line does: the use is recorded, then the behaviour plays.
        private static void Use(GameObject scene, PlayerBase player, GameObject device)
        {
            ISceneItem item = device.GetComponent<SceneItem>();
            // The use is recorded before DoBehaviour, so the handler already sees this rider on
            // the item when it plays.
            RoomData.RecordItemUseState(player.RoleAttr.RoleID, item.ItemIndex);
            // Every use passes partner type 1, while the stop message passes none.
            scene.SendMessage("DoBehaviour", new SceneBehaviourParam { m_Player = player, m_SceneItem = item, m_PartnerType = 1 });
        }

        private static void Leave(GameObject scene, PlayerBase player, GameObject device)
        {
            // The record is removed before StopBehaviour, so the rider is no longer listed on the
            // item when the handler stops.
            RoomData.RemoveItemUseState(player.RoleAttr.RoleID);
            scene.SendMessage("StopBehaviour", new SceneBehaviourParam { m_Player = player, m_SceneItem = device.GetComponent<SceneItem>() });
        }
    }
}
