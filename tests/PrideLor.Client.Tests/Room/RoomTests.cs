/*
 * Covers the room's data, its window and several of its panels. Message tests register RoomLogic
 * on their own observer and check static RoomData or the message box. The room tests build a real
 * main player through PlayerManager with a registered UnityLogic. The panel tests make bare
 * GameObjects and set their private fields by reflection, so no window prefab is needed.
 */
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Room
{
    public class RoomTests
    {
        [Fact]
        public void RoomInfoAndSeatRepliesReachRoomData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            RoomLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer info = new NetWriteBuffer();
            info.PutString("Night dance");
            info.PutString("123");
            info.PutBool(true);
            // The info reply is a name, a string and a bool, and the asserts tie the bool to
            // HasPwd.
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeRoomInfoSuc, info);
            NetWriteBuffer seat = new NetWriteBuffer();
            seat.PutByte((byte)RoleRoomType.Audience);
            seat.PutByte(2);
            seat.PutByte((byte)RoomPosState.Close);
            // The seat change names the row, the place (2) and the new state.
            LogicNet.Deliver(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, seat);
            NetWriteBuffer mode = new NetWriteBuffer();
            mode.PutByte((byte)RoomDanceMode.TEAM);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc, mode);
            observer.Disable();
            Assert.Equal("Night dance", RoomData.RoomName);
            Assert.True(RoomData.HasPwd);
            Assert.Equal(RoomPosState.Close, RoomData.GetRoomPosState(RoleRoomType.Audience, 2));
            // Place 2 of the dancer row stays Open, because the change touched only the audience
            // row.
            Assert.Equal(RoomPosState.Open, RoomData.GetRoomPosState(RoleRoomType.Dancer, 2));
            Assert.Equal(RoomDanceMode.TEAM, RoomData.DanceMode);
        }

        /// <summary>
        /// Builds an invitee notice with the inviter's id first and a name made from that id. Every
        /// other field is fixed, so two notices differ only by inviter.
        /// </summary>
        private static NetWriteBuffer Invitation(uint inviterId)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(inviterId);
            body.PutByte((byte)CreateRoomType.Normal);
            body.PutUInt(300);
            body.PutByte(1);
            body.PutString("Inviter" + inviterId);
            body.PutBool(false);
            body.PutUShort(0);
            body.PutByte(2);
            return body;
        }

        [Fact]
        public void InvitationsQueueInTheMessageBoxButTheBlacklistedOnesAreDropped()
        {
            NetMsgObserver observer = new NetMsgObserver();
            RoomLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            CallbackReturn<Phone_OS> phoneOS = CommonValue.PhoneOSCB;
            // The phone OS callback returns default(Phone_OS) while the notices are delivered, and
            // it is set back afterwards.
            CommonValue.PhoneOSCB = () => default(Phone_OS);
            FriendData.m_BlackList.Add(new FriendInfo() { m_nRoleID = 9 });
            LogicNet.Deliver(GameMsgType.MSG_S2C_InviteeNotice, Invitation(9));
            // Inviter 9 is on the blacklist and 10 is not, so one new message is counted.
            LogicNet.Deliver(GameMsgType.MSG_S2C_InviteeNotice, Invitation(10));
            observer.Disable();
            FriendData.m_BlackList.Clear();
            CommonValue.PhoneOSCB = phoneOS;
            Assert.Equal(1, MsgBoxData.NewCountAll);
            // The message box cache is static, so it is cleared for the tests that follow.
            MsgBoxData.ClearMsgBoxCache();
        }

        // Each currency must cover its own price: points do not stand in for bound points.
        [Fact]
        public void MoneyCheckTakesEachCurrencyOnItsOwn()
        {
            PlayerBase me = new UnityEngine.GameObject("Me").AddComponent<PlayerBase>();
            me.RoleAttr = new PlayerAttr() { Pt = 10, PtBind = 5, Money = 100 };
            CommonLogicData.MainPlayer = me;
            Assert.True(CommonLogic.CheckMoneyEnough(10, 5, 100));
            // The 10 points could pay 6, but the 6 asked for in bound points exceeds the 5 held,
            // so the check fails.
            Assert.False(CommonLogic.CheckMoneyEnough(0, 6, 0));
            CommonLogicData.MainPlayer = null;
            // With no main player, even a zero price fails.
            Assert.False(CommonLogic.CheckMoneyEnough(0, 0, 0));
        }

        // A room shows its window as RoomData holds it: the host's own place, and the team button,
        // which a single-dance room lets its host tap. Leaving it takes the main player back with
        // its name board: the board it got from the common UI when its body was made, on the pivot
        // that faces the camera, set again to its name in the main player's colour.
        [Fact]
        public void ARoomShowsItsWindowAndLeavingItTakesTheMainPlayerBackWithItsNameBoard()
        {
            // These four are overwritten by loading the common UI and registering UnityLogic, and
            // they are set back in the finally block.
            PlayerTitle loaded = CommonUI.PlayerTitle;
            ChildTitle childTitle = CommonUI.ChildTitle;
            UIAtlas atlas = CommonUI.AtlasCommonUIPic;
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            TestWindows.Install();
            System.Collections.IEnumerator load = ClientResourcesMgr.LoadCommonUI();
            // The load is drained by MoveNext on this thread, so it finishes before the next line
            // with no frames in between.
            while (load.MoveNext())
            {
            }
            CommonLogicData.RegisteredUnityLogic(new UnityLogic());
            MainCoroutine.InitMainCoroutine();
            PlayerBase me = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            CommonLogicData.MainPlayer = me;
            try
            {
                // This is drained the same way, so the main player's world body exists before the
                // room is made.
                System.Collections.IEnumerator itor = me.CreateMainPlayerPhysics(PlayerStyleType.World);
                while (itor.MoveNext())
                {
                }
                RoomWholeInfo room = new RoomWholeInfo() { m_bIsHost = true };
                room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1001, m_RoleName = "Tester", m_nRoleType = (byte)RoleRoomType.Dancer });
                RoomData.Serialize(room, CreateRoomType.Normal);
                // The room's place 0 holds role 1001, the main player's id, so the main player
                // object itself stands there.
                Assert.Same(me, RoomData.GetRoomPlayerByPos(0));
                UIMgr.ShowUISync(UIFlag.ui_room, null);
                UnityEngine.Transform window = UIMgr.GetUIWnd(UIFlag.ui_room).transform;
                Assert.Equal("Tester", window.Find("m_PlayerList/m_Players[0]/m_PlayerName").GetComponent<UILabel>().text);
                Assert.True(window.Find("m_TeamSelect/m_SelectButton/m_Collider").GetComponent<UnityEngine.BoxCollider>().enabled);
                RoomData.DestroyRoom();
                PlayerTitle title = (PlayerTitle)me.RoleTitle;
                UILabel name = title.transform.Find("m_NameLabel").GetComponent<UILabel>();
                Assert.Same(me.RolePivot.PivotLookCamera, title.transform.parent);
                Assert.Equal("Tester", name.text);
                Assert.Equal(UnityEngine.Color.yellow, name.color);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                UnityEngine.Object.DestroyImmediate(me.gameObject);
                CommonLogicData.RegisteredUnityLogic(unityLogic);
                TestWindows.PutAway();
                CommonUI.PlayerTitle = loaded;
                CommonUI.ChildTitle = childTitle;
                CommonUI.AtlasCommonUIPic = atlas;
            }
        }

        // A dancer who enters while the main player is on the stage (no room scene, so the avatar
        // waits in the cache) and then leaves is gone from the room's places and slots.
        [Fact]
        public void ADancerWhoEntersWhileOnTheStageAndLeavesIsGoneFromTheRoom()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            CommonLogicData.RegisteredUnityLogic(new UnityLogic());
            MainCoroutine.InitMainCoroutine();
            PlayerBase me = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            CommonLogicData.MainPlayer = me;
            try
            {
                RoomWholeInfo room = new RoomWholeInfo() { m_bIsHost = true };
                room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1001, m_RoleName = "Tester", m_nRoleType = (byte)RoleRoomType.Dancer });
                RoomData.Serialize(room, CreateRoomType.Normal);
                me.CurrentStyle = PlayerStyleType.Stage;
                RoomData.EnterPlayer(new RoomPlayerInfo() { m_RoleId = 1002, m_RoleName = "Bob", m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = 1 });
                Assert.NotNull(RoomData.GetRoomPlayerByPos(1));
                RoomData.QuitPlayer(RoleRoomType.Dancer, 1);
                // Quitting clears both the place's info and its player, so the cached avatar does
                // not outlive the entry.
                Assert.Null(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1));
                Assert.Null(RoomData.GetRoomPlayerByPos(1));
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                // DestroyRoom runs in the finally block, so the room does not carry into later
                // tests even when an assert fails.
                RoomData.DestroyRoom();
                CommonLogicData.RegisteredUnityLogic(unityLogic);
            }
        }

        // The host's room settings refuse a password with Chinese in it and stay open to correct
        // it; any other password closes the panel.
        [Fact]
        public void RoomSettingsRefuseAPasswordWithChinese()
        {
            GameObject panel = new GameObject("RoomInfoSet");
            RoomUI_RoomInfomationSet set = panel.AddComponent<RoomUI_RoomInfomationSet>();
            UIInput pwd = new GameObject("Pwd").AddComponent<UIInput>();
            // Only the name and password inputs are set, and a bare component holding them is
            // enough for OnConfirmClick here.
            typeof(RoomUI_RoomInfomationSet).GetField("m_RoomName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(set, new GameObject("Name").AddComponent<UIInput>());
            typeof(RoomUI_RoomInfomationSet).GetField("m_RoomPwd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(set, pwd);
            pwd.text = "舞123";
            set.SendMessage("OnConfirmClick");
            // The panel staying active means the password was refused. With only digits, the panel
            // deactivates itself.
            Assert.True(panel.activeSelf);
            pwd.text = "123";
            set.SendMessage("OnConfirmClick");
            Assert.False(panel.activeSelf);
        }

        // The start area by place: a ready dancer sees Cancel and Watch, an audience member sees
        // an enabled Join and the watching mark, the host sees Start, Invite and a greyed Join.
        [Fact]
        public void StartAreaShowsTheButtonsOfThePlayersPlace()
        {
            RoomUI_StartAreaControl area = new GameObject("StartArea").AddComponent<RoomUI_StartAreaControl>();
            GameObject watching = new GameObject("Watching");
            typeof(RoomUI_StartAreaControl).GetField("m_Watching", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(area, watching);
            // The order matters because btns[i] matches names[i]. So in the asserts below, index 0
            // is Start, 2 is Cancel, 3 is Invite, 4 is Watch and 5 is Join.
            string[] names = { "m_StartBtn", "m_ReadyBtn", "m_CancleBtn", "m_InviteBtn", "m_WatchBtn", "m_JoinBtn" };
            UIImageButton[] btns = new UIImageButton[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // New GameObjects start active, so each false in the asserts is a button the area
                // hid.
                btns[i] = new GameObject(names[i]).AddComponent<UIImageButton>();
                typeof(RoomUI_StartAreaControl).GetField(names[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(area, btns[i]);
            }
            area.SetStartArea(false, RoleRoomType.Dancer, RoleRoomState.Ready);
            // For a ready dancer who is not host, only Cancel (2) and Watch (4) stay shown.
            Assert.Equal(new[] { false, false, true, false, true, false }, System.Array.ConvertAll(btns, b => b.gameObject.activeSelf));
            area.SetStartArea(false, RoleRoomType.Audience, RoleRoomState.Wait);
            Assert.True(btns[5].gameObject.activeSelf && btns[5].isEnabled && watching.activeSelf);
            area.SetStartArea(true, RoleRoomType.Dancer, RoleRoomState.Wait);
            Assert.True(btns[0].gameObject.activeSelf && btns[5].gameObject.activeSelf && !btns[5].isEnabled);
            Assert.True(btns[3].gameObject.activeSelf);
        }

        // The theme-room switch notice counts down one whole second of frame time at a time as
        // mm:ss after its tips, and at zero keeps the tips with no time.
        [Fact]
        public void TheSwitchNoticeCountsDownWholeSeconds()
        {
            GameObject go = new GameObject("ThemeRoomSwitch");
            UILabel label = go.AddComponent<UILabel>();
            UI_ThemeRoomSwitchCtrl ctrl = go.AddComponent<UI_ThemeRoomSwitchCtrl>();
            // The label sits on the same object as the control and is set into its private
            // m_LblCountDown field, which is the label the countdown writes.
            typeof(UI_ThemeRoomSwitchCtrl).GetField("m_LblCountDown", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ctrl, label);
            try
            {
                // 62 seconds is 1 minute and 2 seconds, shown as 01:02 after the tips and a space.
                ctrl.OnShowWnd(new WndData(new ThemeRoomSwitchParam { Tips = "Switch", CountdownTime = 62 }));
                Assert.Equal("Switch 01:02", label.text);

                Engine.Tick(0.6f);
                // 0.6 s is less than a whole second, so the time stays. The next 0.6 s brings the
                // total to 1.2 s, and one second comes off.
                Assert.Equal("Switch 01:02", label.text);
                Engine.Tick(0.6f);
                Assert.Equal("Switch 01:01", label.text);

                for (int i = 0; i < 61; i++)
                {
                    Engine.Tick(1f);
                }
                // Sixty-one more seconds take the remaining 61 to zero. The label keeps the tips
                // and the space that stood before the time.
                Assert.Equal("Switch ", label.text);
            }
            finally
            {
                Object.DestroyImmediate(go);
            }
        }
    }
}
