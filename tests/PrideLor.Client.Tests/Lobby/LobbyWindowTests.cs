/*
 * Tests the lobby window and the create-room dialog against a Loopback server that records what
 * the client sends. The constructor installs test windows, a UnityLogic, the main coroutine, a
 * fixed phone OS callback and a bare main player. Dispose undoes each of these, restoring the
 * UnityLogic and PhoneOSCB saved in field initializers. xUnit builds a new instance for each test,
 * so this set-up and teardown wrap every test.
 */
using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Lobby
{
    /// <summary>The lobby window (ui_lobby) as UIMgr shows it, its room list and match apply.</summary>
    public class LobbyWindowTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so these hold the values that were in
        /// place before the constructor replaces them.
        /// </summary>
        private IUnityLogic m_UnityLogic = CommonLogicData.UnityLogic;
        private CallbackReturn<Phone_OS> m_PhoneOS = CommonValue.PhoneOSCB;

        public LobbyWindowTests()
        {
            TestWindows.Install();
            CommonLogicData.RegisteredUnityLogic(new UnityLogic());
            MainCoroutine.InitMainCoroutine();
            // The phone OS callback returns default(Phone_OS), so OS checks see one fixed value.
            CommonValue.PhoneOSCB = () => default(Phone_OS);
            // A NewPlayer with an empty PlayerAttr serves as the main player that the lobby code
            // reads.
            CommonLogicData.MainPlayer = new GameObject("main").AddComponent<NewPlayer>();
            CommonLogicData.MainPlayer.RoleAttr = new PlayerAttr();
        }

        public void Dispose()
        {
            TestWindows.PutAway();
            // The player's object is destroyed while MainPlayer still points at it, and only then
            // is MainPlayer nulled.
            UnityEngine.Object.DestroyImmediate(CommonLogicData.MainPlayer.gameObject);
            CommonLogicData.MainPlayer = null;
            CommonValue.PhoneOSCB = m_PhoneOS;
            CommonLogicData.RegisteredUnityLogic(m_UnityLogic);
        }

        // A room with a boy and a girl of four places shows their seats and two empty ones; the
        // match apply asks for the ordinary match on the normal rooms' tab, which the lobby opens
        // on, and for the lantern match once the lantern tab is tapped.
        [Fact]
        public void ARoomRowShowsItsSeatsAndTheApplyAsksForTheTabsMatch()
        {
            // The required tables are loaded by ticking 0.033 s per step until the loader's
            // enumerator ends.
            IEnumerator load = ClientResourcesMgr.LoadRequiredResource();
            while (load.MoveNext())
            {
                Engine.Tick(0.033f);
            }
            using (Loopback server = new Loopback())
            {
                UIMgr.ShowUISync(UIFlag.ui_lobby);
                Transform lobby = UIMgr.GetUIWnd(UIFlag.ui_lobby).transform;
                // Showing the lobby must send the room list request by itself.
                Assert.True(server.Sent(GameMsgType.MSG_C2S_GetRoomList, 0.033f, 0));
                // The body must be written in the order the reply's decoder reads it, or every
                // later field is misread. It describes one room, id 7 named "Room", in Tradition
                // mode.
                NetWriteBuffer list = new NetWriteBuffer();
                list.PutUShort(0);
                list.PutUShort(1);
                list.PutUShort(1);
                list.PutBool(false);
                list.PutUInt(7);
                list.PutString("Room");
                list.PutBool(false);
                list.PutBool(false);
                list.PutByte(0);
                list.PutInt(0);
                list.PutByte((byte)SongMode.Tradition);
                // By the test's comment, these closing values carry the boy, the girl and the four
                // places.
                list.PutUShort(2);
                list.PutByte(1);
                list.PutByte(2);
                list.PutByte(4);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetRoomListRes, list);
                // One tick lets the lobby build its rows from the delivered list.
                Engine.Tick(0.033f);
                // The "(Clone)" parts of the path are the names Unity gives instantiated prefabs.
                Transform row = lobby.Find("m_RoomList/m_RoomGrid/LobbyUI_DRoomUnit(Clone)/m_SimpleGrid/LobbyUI_DRoomItem(Clone)");
                // Seats 2 and 3 are empty, so both use the same grey sprite.
                string[] seats = { "dating_nan", "dating_nv", "dating_huiren", "dating_huiren" };
                for (int i = 0; i < seats.Length; i++)
                {
                    Assert.Equal(seats[i], row.Find("m_RoomPlayer[" + i + "]").GetComponent<UISprite>().spriteName);
                }

                // The lobby opens on the normal rooms' tab, so this apply must send the ordinary
                // match request.
                lobby.SendMessage("OnMatchBtnClick");
                lobby.Find("m_MatchApplyUI").SendMessage("OnApplyClickEvent");
                Assert.True(server.Sent(GameMsgType.MSG_C2S_ApplyMatch, 0.033f, 0));
                // After the lantern tab is tapped, the same two clicks must send the lantern match
                // request instead.
                lobby.Find("m_CheckLanternRoom").SendMessage("OnClick");
                lobby.SendMessage("OnMatchBtnClick");
                lobby.Find("m_MatchApplyUI").SendMessage("OnApplyClickEvent");
                Assert.True(server.Sent(GameMsgType.MSG_C2S_ApplyLanternMatch, 0.033f, 0));
            }
        }

        // The create dialog's theme box, ticked by a player who may create theme rooms, asks for a
        // theme room rather than a normal one.
        [Fact]
        public void ATickedThemeBoxAsksForAThemeRoom()
        {
            GameObject dialog = Placeholder.SceneObject("CreateRoom", typeof(LobbyUI_DCreateRoom));
            try
            {
                using (Loopback server = new Loopback())
                {
                    // The dialog is prepared for a normal room, so only the ticked box can turn it
                    // into a theme room.
                    dialog.GetComponent<LobbyUI_DCreateRoom>().PrepareCreate(LobbyRoomType.NormalRoom, null);
                    dialog.transform.Find("m_RoomName").GetComponent<UIInput>().text = "Alice_room";
                    dialog.transform.Find("m_CreateThemeCheck").GetComponent<UICheckbox>().isChecked = true;
                    dialog.SendMessage("OnConfirmClick");
                    // Reads the sent body in order: the name, an empty second string, then the
                    // room type byte.
                    NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_CreateRoom);
                    Assert.Equal("Alice_room", sent.GetPerfixString());
                    Assert.Equal("", sent.GetPerfixString());
                    Assert.Equal((byte)CreateRoomType.Theme, sent.GetByte());
                }
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(dialog);
            }
        }
    }
}
