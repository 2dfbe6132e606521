/*
 * Checks parts of the amusement park code one at a time: the hall's scene order, the
 * collision-config reply, the couple animation choice, the photo scale limits and the tap on a
 * hall row. Private members are reached by reflection where a test must call or seed them. Tests
 * that touch static data, such as the shared scene list or the player dictionary, undo their
 * changes themselves. The row test works inside a WindowServer that it disposes at the end.
 */
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Amusement
{
    public class AmusementTests
    {
        [Fact]
        public void HallListsCreatableScenesFirstThenByVipRankThenById()
        {
            // The returned list is the shared static one, so the three scenes added here are the
            // ones the private sort sees. That sort is invoked by reflection on a new hall list.
            List<AmusementSceneData> scenes = StaticData.AmusementMgr.GetAllAmusementSceneList();
            scenes.Add(new AmusementSceneData { m_SceneID = 3 });
            scenes.Add(new AmusementSceneData { m_SceneID = 2, m_vipRank = 2 });
            scenes.Add(new AmusementSceneData { m_SceneID = 1 });
            MethodInfo sort = typeof(AmusementHall_TypeList).GetMethod("GetAmusementSceneList", BindingFlags.NonPublic | BindingFlags.Instance);
            List<AmusementSceneData> sorted = (List<AmusementSceneData>)sort.Invoke(new AmusementHall_TypeList(), null);
            List<int> ids = sorted.ConvertAll(s => s.m_SceneID);
            // Cleared before the assertion, so the shared list is emptied even when the check
            // fails.
            scenes.Clear();
            // Without a valid VIP the VIP scene cannot be created, so it goes last.
            Assert.Equal(new List<int> { 1, 3, 2 }, ids);
        }

        [Fact]
        public void CollisionConfigSetsTheParkDistances()
        {
            NetMsgObserver observer = new NetMsgObserver();
            AmusementLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Only the first two uints are checked: 6 and 3 must become the victor and loser
            // distances as floats. The third uint and the two floats are written but not checked.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(6);
            body.PutUInt(3);
            body.PutUInt(2);
            body.PutFloat(0.5f);
            body.PutFloat(0.25f);
            LogicNet.Deliver(GameMsgType.MSG_S2C_CollisionConfig, body);
            observer.Disable();
            Assert.Equal(6f, AmusementData.s_VictorDistance);
            Assert.Equal(3f, AmusementData.s_LoserDistance);
        }

        // On a love device a couple (relation 1) or a player showing their love (2) plays the couple
        // animation; a partner of any other relation plays the normal one.
        [Fact]
        public void CouplePartnersPlayTheCoupleAnimation()
        {
            GameObject go = new GameObject("Device");
            PlayerExpressLoveOnDeviceBehaviour device = go.AddComponent<PlayerExpressLoveOnDeviceBehaviour>();
            // The two private names are set by reflection so the returned string shows which one
            // the relation picked.
            typeof(PlayerExpressLoveOnDeviceBehaviour).GetField("m_BoyCoupleAniName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, "couple");
            typeof(PlayerExpressLoveOnDeviceBehaviour).GetField("m_BoyNormalAniName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, "normal");

            Assert.Equal("couple", device.GetBoyCoupleAnimation(1));
            Assert.Equal("couple", device.GetBoyCoupleAnimation(2));
            Assert.Equal("normal", device.GetBoyCoupleAnimation(0));
        }

        // A photo scale step past the limit stops the players at 2.5, and leaving photo mode starts
        // the steps from 1 again.
        [Fact]
        public void PhotoScaleStaysInItsLimitsAndLeavingPhotoModeResetsIt()
        {
            PlayerBase player = new GameObject("p").AddComponent<PlayerBase>();
            player.RoleBody = new GameObject("body");
            // The player is registered under key 7 so ChangePlayerScale reaches its body; the
            // finally block removes it again.
            AmusementData.DicPlayer[7] = player;
            try
            {
                // Setting IsPhotoMode to false is what starts the steps from 1 again. From a scale
                // of 1, a step of 2 would give 3, which is held at 2.5; after the reset, a step of
                // 0.5 gives 1 + 0.5 = 1.5.
                AmusementData.IsPhotoMode = false;
                AmusementData.ChangePlayerScale(2f);
                Assert.Equal(2.5f, player.RoleBody.transform.localScale.x);
                AmusementData.IsPhotoMode = false;
                AmusementData.ChangePlayerScale(0.5f);
                Assert.Equal(1.5f, player.RoleBody.transform.localScale.x);
            }
            finally
            {
                AmusementData.DicPlayer.Remove(7);
                Object.DestroyImmediate(player.gameObject);
            }
        }

        [Fact]
        public void AHallRowsTapAsksToEnterItsRoom()
        {
            using (WindowServer server = new WindowServer())
            {
                AmusementHall_Control wnd = TestWindows.Show<AmusementHall_Control>(UIFlag.ui_amusementhall, null);
                // The first tick lets the window send its room-list request, which the server
                // takes off next.
                UnityEngine.Engine.Tick(0.1f);
                server.Next(GameMsgType.MSG_C2S_GetAmuseRoomList);
                NetWriteBuffer list = new NetWriteBuffer();
                list.PutUShort(0);
                list.PutUShort(1);
                list.PutUShort(1);
                list.PutUInt(11);
                list.PutString("Fun");
                list.PutBool(false);
                list.PutByte(0);
                list.PutByte(1);
                list.PutByte(0);
                list.PutByte(8);
                list.PutBool(false);
                list.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetAmuseRoomListRes, list);
                // Five ticks of 0.1 give the window time to build the row for the delivered list.
                for (int i = 0; i < 5; i++)
                {
                    UnityEngine.Engine.Tick(0.1f);
                }

                // Tapping the row must send an enter request carrying 11, the uint written for the
                // room in the list above.
                wnd.GetComponentInChildren<AmusementHall_RoomItem>().gameObject.SendMessage("OnClick");
                Assert.Equal(11u, server.Next(GameMsgType.MSG_C2S_TryEnterAmuseRoom).GetUInt());
            }
        }
    }
}
