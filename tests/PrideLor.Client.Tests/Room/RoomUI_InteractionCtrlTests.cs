/*
 * Drives the room window through a player's pop-up menu into its interaction menu and checks an
 * interaction request in both directions on the wire. A host room with two dancers is serialized
 * into RoomData before the window opens, so the window builds its player list from that room. Taps
 * and SendMessage calls play the clicks. Each outgoing request is read field by field in the order
 * it was written. The finally block destroys the tips box and clears the main player and the room,
 * so this static state does not reach other tests.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Room
{
    public class RoomUI_InteractionCtrlTests : WindowTestBase
    {
        // The room's interaction menu, the room window's part that a player's pop-up menu opens as
        // it hides itself: it lists the table's two intimate interactions; one asked of Nina (2001,
        // a step from the host) reaches the server, and Nina's own request shows its accept box,
        // whose yes answers it.
        [Fact]
        public void ThePopupMenuOpensTheRoomsMenuWhereOneIsAskedAndAnotherAnswered()
        {
            PlayerBase me = Amusement.AmusementWindowTests.MainPlayerWithSeal();
            // The choice made on a row goes through this box: the row is picked first, then
            // OnClickYes is sent to the box, and only after that is the choose request read.
            GameObject tipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
            try
            {
                RoomWholeInfo room = new RoomWholeInfo { m_bIsHost = true };
                room.m_lstDancer.Add(new RoomPlayerInfo { m_RoleId = 1001, m_RoleName = "Tester", m_IsHost = true, m_nRoleType = (byte)RoleRoomType.Dancer });
                // Nina sits at position 1, one unit along x from the host, and is the entry
                // m_Players[1] that the taps below address.
                room.m_lstDancer.Add(new RoomPlayerInfo { m_RoleId = 2001, m_RoleName = "Nina", m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = 1, m_fPosX = 1f });
                RoomData.Serialize(room, CreateRoomType.Normal);
                UIMgr.ShowUISync(UIFlag.ui_room, null);
                Frame();
                // The two dancers' photos.
                Request(GameMsgType.MSG_C2S_GetPhotoInfoReq);
                // Both photo requests are read before any tap, so the later reads find the
                // interaction messages first.
                Request(GameMsgType.MSG_C2S_GetPhotoInfoReq);

                Tap(UIFlag.ui_room, "m_PlayerList/m_Players[1]", "PopupChildMenus");
                Tap(UIFlag.ui_room, "m_PlayerList/m_Players[1]/m_PopupMenu", "OnInteractionBtnClick");
                // After the good button is tapped, a frame passes so the rows exist before they
                // are counted.
                Tap(UIFlag.ui_room, "RoomUI_InteractionCtrl", "OnClickGoodBtn");
                Frame();
                RoomInteraction_Item[] rows = Part<Transform>(UIFlag.ui_room, "RoomUI_InteractionCtrl").GetComponentsInChildren<RoomInteraction_Item>();
                Assert.Equal(2, rows.Length);
                rows[0].SendMessage("OnClickItemSelf");
                tipsBox.SendMessage("OnClickYes");
                // The fields come back in the order they were written: the target id 2001 first,
                // then the action byte 1.
                NetReadBuffer choose = Request(GameMsgType.MSG_C2S_ChooseInteractAction);
                Assert.Equal(2001u, choose.GetUInt());
                Assert.Equal(1, choose.GetByte());

                // The incoming request from 2001 carries the action byte 2 and a true flag; it
                // opens the accept box cloned under m_PrefabInteractAccept, which is tapped next.
                Reply(GameMsgType.MSG_S2C_InteractRequest, b => b.PutUInt(2001), b => b.PutByte(2), b => b.PutBool(true));
                Tap(UIFlag.ui_room, "RoomUI_InteractionCtrl/m_PrefabInteractAccept/m_Parent/AmusementUI_InteractAccept(Clone)", "OnClickYes");
                NetReadBuffer agree = Request(GameMsgType.MSG_C2S_AgreeInteractRequest);
                // The first byte is read and dropped, only to reach the agreement flag and the
                // action name behind it.
                agree.GetByte();
                Assert.True(agree.GetBool());
                Assert.Equal("Kiss", agree.GetPerfixString());
            }
            finally
            {
                Object.DestroyImmediate(tipsBox);
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
            }
        }
    }
}
