using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Room
{
    public class RoomSceneSwitchTests : WindowTestBase
    {
        // The switch into the room, the player its host with Nina (2001) at x; the room's scene
        // gives its dancers the room's style and walk.
        private PlayerBase EnterRoom(float x)
        {
            PlayerBase me = Amusement.AmusementWindowTests.MainPlayerWithSeal();
            Object.DontDestroyOnLoad(me.gameObject);
            RoomWholeInfo room = new RoomWholeInfo { m_bIsHost = true };
            room.m_lstDancer.Add(new RoomPlayerInfo { m_RoleId = 1001, m_RoleName = "Tester", m_IsHost = true, m_nRoleType = (byte)RoleRoomType.Dancer });
            room.m_lstDancer.Add(new RoomPlayerInfo { m_RoleId = 2001, m_RoleName = "Nina", m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = 1, m_fPosX = x });
            IEnumerator itor = SceneSwitchMgr.SwitchToScence(new RoomSceneSwitch(CreateRoomType.Normal, room));
            while (itor.MoveNext())
            {
                Frame();
            }
            Frame();
            Request(GameMsgType.MSG_C2S_GetPhotoInfoReq);
            Request(GameMsgType.MSG_C2S_GetPhotoInfoReq);
            // The player's walk tells the server where it stands, in the common room.
            Assert.Equal((byte)SceneMove.CommonRoom, Request(GameMsgType.MSG_C2S_PlayerMoveTo).GetByte());
            return me;
        }

        private static void LeaveRoom(PlayerBase me)
        {
            CommonLogicData.MainPlayer = null;
            RoomData.DestroyRoom();
            Object.DestroyImmediate(me.gameObject);
        }

        // A Hug that Nina (within the half unit the player walks up to) accepts has the player
        // walk to her and ask to start it.
        [Fact]
        public void AnAcceptedInteractionWalksThePlayerUpAndAsksToStartIt()
        {
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            PlayerBase me = EnterRoom(0.4f);
            try
            {
                Tap(UIFlag.ui_room, "m_PlayerList/m_Players[1]", "PopupChildMenus");
                Tap(UIFlag.ui_room, "m_PlayerList/m_Players[1]/m_PopupMenu", "OnInteractionBtnClick");
                Tap(UIFlag.ui_room, "RoomUI_InteractionCtrl", "OnClickGoodBtn");
                Frame();
                Part<Transform>(UIFlag.ui_room, "RoomUI_InteractionCtrl").GetComponentInChildren<RoomInteraction_Item>().SendMessage("OnClickItemSelf");
                tipsBox.SendMessage("OnClickYes");
                Request(GameMsgType.MSG_C2S_ChooseInteractAction);
                Reply(GameMsgType.MSG_S2C_ChooseRes, b => b.PutByte(0));
                Reply(GameMsgType.MSG_S2C_AgreeInteractRequset, b => b.PutByte(0), b => b.PutBool(true));
                Frame();
                Assert.Equal(1, Request(GameMsgType.MSG_C2S_StartInteractRequest).GetByte());
            }
            finally
            {
                Object.DestroyImmediate(tipsBox);
                LeaveRoom(me);
            }
        }

        // The server's stop of Nina at 0.4, in the common room's scene, stands her there.
        [Fact]
        public void TheServersMoveOfAnotherDancerMovesThem()
        {
            PlayerBase me = EnterRoom(1f);
            try
            {
                Reply(GameMsgType.MSG_S2C_PlayerMoveTo, b => b.PutUShort((ushort)SceneMove.CommonRoom), b => b.PutUInt(2001),
                    b => b.PutFloat(0f), b => b.PutFloat(0f), b => b.PutFloat(0.4f), b => b.PutFloat(0f), b => b.PutFloat(0f));
                Assert.Equal(new Vector3(0.4f, 0f, 0f), RoomData.GetRoomPlayerByID(2001).cachedTransform.position);
            }
            finally
            {
                LeaveRoom(me);
            }
        }
    }
}
