/*
 * Drives the dance group windows through their UI flows against a Loopback or WindowServer that
 * captures outgoing messages, with server replies delivered through LogicNet: the hall list and
 * create, a group's info and application, the info card's link to a group, the ceremony room, the
 * challenge score and the group shop's exchange. Group builds one group record in decoder order
 * and Append splices it into larger bodies, so list and single-group replies share one layout.
 * Global state a test sets (group id, main player, contribution, ceremony and room data, shop
 * data, observers) is reset in finally blocks or at the test's end.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.DanceGroup
{
    public class DanceGroupWindowTests : PlaceholderWindowTestBase
    {
        /// <summary>
        /// Writes one group record in decoder order; the ushort 3 shows as the level Lv 3,
        /// haveRequest decides whether the hall row offers apply or cancel, and the ushorts 5 and
        /// 30 show as the member count 5/30.
        /// </summary>
        private static NetWriteBuffer Group(uint id, string name, bool haveRequest)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(id);
            body.PutString(name);
            body.PutUInt(7);
            body.PutString("Leader");
            body.PutUShort(3);
            body.PutUShort(1);
            body.PutUInt(100);
            body.PutString("Intro");
            body.PutUInt(0);
            body.PutBool(true);
            body.PutBool(haveRequest);
            body.PutUShort(5);
            body.PutUShort(30);
            body.PutBool(false);
            body.PutUShort(0);
            body.PutUShort(0);
            return body;
        }

        /// <summary>
        /// Copied byte by byte because a list reply carries its group records inline after its own
        /// header.
        /// </summary>
        private static void Append(NetWriteBuffer body, NetWriteBuffer part)
        {
            foreach (byte b in part.ToArray())
            {
                body.PutByte(b);
            }
        }

        // The hall lists a page of groups (a row for each, the others hidden, the page of the
        // total), turns the page, and sends no group without a name.
        [Fact]
        public void HallListsAPageOfGroupsAndCreatesNoGroupWithoutName()
        {
            using (Loopback wire = new Loopback())
            {
                UIMgr.ShowUISync(UIFlag.ui_dancegrouphall);
                UIWnd hall = UIMgr.GetUIWnd(UIFlag.ui_dancegrouphall);
                // Opening the hall asks for the first page: a uint 0, which the next-page click
                // turns into 6, and a ushort 6, the number of rows a page steps by.
                NetReadBuffer ask = wire.Next(GameMsgType.MSG_C2S_GetDanceGroupInfoList);
                Assert.Equal(0u, ask.GetUInt());
                Assert.Equal(6, ask.GetUShort());

                NetWriteBuffer list = new NetWriteBuffer();
                list.PutUInt(0);
                list.PutUShort(6);
                // The reply echoes 0 and 6, then a total of 8 and a record count of 2; 8 groups at
                // 6 a page make 2 pages, shown as 1/2.
                list.PutUInt(8);
                list.PutUShort(2);
                Append(list, Group(42, "Stars", false));
                Append(list, Group(43, "Moons", true));
                LogicNet.Deliver(GameMsgType.MSG_S2C_SendDanceGroupInfoList, list);
                Assert.Equal("Stars", TestWindows.Part<UILabel>(hall, "m_GroupItems[0]/m_LabelGroupName").text);
                Assert.Equal("5/30", TestWindows.Part<UILabel>(hall, "m_GroupItems[0]/m_LabelMemberCount").text);
                // Group 42, with no request, shows apply; group 43, with one, shows cancel; the
                // third row has no record and is hidden.
                Assert.True(hall.transform.Find("m_GroupItems[0]/m_BtnApply").gameObject.activeSelf);
                Assert.True(hall.transform.Find("m_GroupItems[1]/m_BtnCancel").gameObject.activeSelf);
                Assert.False(hall.transform.Find("m_GroupItems[2]").gameObject.activeSelf);
                Assert.Equal("1/2", TestWindows.Part<UILabel>(hall, "m_LabelPage").text);

                hall.gameObject.SendMessage("OnClickNextPageBtn");
                // The next page asks from offset 6, one page of 6 past 0.
                Assert.Equal(6u, wire.Next(GameMsgType.MSG_C2S_GetDanceGroupInfoList).GetUInt());

                hall.gameObject.SendMessage("OnClickCreateBtn");
                // This confirm runs with the name input still empty; the next create message
                // captured carries Mine, so the empty confirm sent nothing.
                hall.gameObject.SendMessage("OnClickCreateConfirmBtn");
                TestWindows.Part<UIInput>(hall, "m_InputGroupName").text = "Mine";
                hall.gameObject.SendMessage("OnClickCreateConfirmBtn");
                Assert.Equal("Mine", wire.Next(GameMsgType.MSG_C2S_CreateDanceGroup).GetPerfixString());
                // Exactly one message box is recorded across both confirms.
                Assert.Single(TestWindows.Boxes);
            }
        }

        // The info shows the group; only a player without a group applies, and not twice.
        [Fact]
        public void GroupInfoTakesOneApplicationFromAPlayerWithoutGroup()
        {
            DanceGroupInfo info = new DanceGroupInfo();
            // The info window takes a DanceGroupInfo decoded from the same Group record the lists
            // use.
            info.doDecode(new NetReadBuffer(Group(42, "Stars", false).ToArray()));
            using (Loopback wire = new Loopback())
            {
                // A group id of 9 means the player already has a group, so apply is off; setting
                // it back to 0 turns it on.
                MyDanceGroupData.m_MyGroupId = 9;
                UIMgr.ShowUISync(UIFlag.ui_dancegroupinfo, info);
                UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_dancegroupinfo);
                Assert.Equal("Stars", TestWindows.Part<UILabel>(wnd, "m_LabelGroupName").text);
                Assert.Equal("Lv 3", TestWindows.Part<UILabel>(wnd, "m_LabelLevel").text);
                Assert.False(TestWindows.Part<UIImageButton>(wnd, "m_BtnApply").isEnabled);

                MyDanceGroupData.m_MyGroupId = 0;
                UIMgr.ShowUISync(UIFlag.ui_dancegroupinfo, info);
                Assert.True(TestWindows.Part<UIImageButton>(wnd, "m_BtnApply").isEnabled);
                wnd.gameObject.SendMessage("OnClickApply");
                // The application carries the group id 42.
                Assert.Equal(42u, wire.Next(GameMsgType.MSG_C2S_RequestEnterDanceGroup).GetUInt());
                NetWriteBuffer result = new NetWriteBuffer();
                // The answer is a ushort 0 and a float; after it the apply button is off again.
                result.PutUShort(0);
                result.PutFloat(0f);
                LogicNet.Deliver(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, result);
                Assert.False(TestWindows.Part<UIImageButton>(wnd, "m_BtnApply").isEnabled);
            }
        }

        // The role-info reply opens the role's info card, as MainLogic hands it on; the card's
        // dance group asks for the group, whose info opens.
        [Fact]
        public void InfoCardOfTheRoleInfoReplyOpensItsGroupsInfo()
        {
            // The card body is written field by field in decoder order; the uint 42 and Stars
            // further down are the card's dance group id and name, which its label shows and its
            // dance group click sends.
            NetWriteBuffer card = new NetWriteBuffer();
            card.PutUInt(4001);
            card.PutString("Friend");
            card.PutByte(0);
            card.PutByte(1);
            card.PutUShort(12);
            card.PutUInt(0);
            card.PutString(string.Empty);
            card.PutByte(1);
            card.PutString(string.Empty);
            card.PutUInt(0);
            card.PutByte(0);
            card.PutByte(0);
            card.PutUInt(0);
            card.PutInt(0);
            card.PutString(string.Empty);
            card.PutUShort(0);
            card.PutByte(0);
            card.PutUInt(42);
            card.PutString("Stars");
            card.PutUInt(0);
            card.PutString(string.Empty);
            // The pair and small-role ids, empty item and gene blocks, medal score, collection,
            // brilliance, three empty lists, fashion, charm level and value, the business card,
            // two empty medal lists.
            foreach (int size in new int[] { 4, 4, 4, 4, 4, 4, 4, 2, 2, 2, 4, 1, 4, 4, 4, 4, 2, 2 })
            {
                for (int i = 0; i < size; i++)
                {
                    card.PutByte(0);
                }
            }
            NetMsgObserver observer = new NetMsgObserver();
            // GlobalFunc.GetOtherPlayerInfo, the handler that opens the info card, is registered
            // directly so the delivered reply reaches a window.
            observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoleInfo, GlobalFunc.GetOtherPlayerInfo);
            observer.Enable();
            using (Loopback wire = new Loopback())
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetRoleInfo, card);
                UIWnd infocard = UIMgr.GetUIWnd(UIFlag.ui_infocard);
                Assert.Equal("Stars", TestWindows.Part<UILabel>(infocard, "m_InfomationControl/m_DanceGroup").text);
                // The card also sends a photo request, which is read off here before the group
                // request is checked.
                wire.Next(GameMsgType.MSG_C2S_GetPhotoInfoReq);
                Engine.Tick(0.1f);

                infocard.transform.Find("m_InfomationControl").gameObject.SendMessage("OnClickDanceGroup");
                Assert.Equal(42u, wire.Next(GameMsgType.MSG_C2S_GetDanceGroupInfo).GetUInt());
                // The single-group reply reuses the Group record and opens the info window with
                // its name.
                LogicNet.Deliver(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, Group(42, "Stars", false));
                Assert.Equal("Stars", TestWindows.Part<UILabel>(UIMgr.GetUIWnd(UIFlag.ui_dancegroupinfo), "m_LabelGroupName").text);
            }
            observer.Disable();
        }

        /// <summary>
        /// Builds one ceremony guest; the type is stored as a byte and rookieIndex is the stand the
        /// room orders rookies by.
        /// </summary>
        private static CeremonyPlayerShowInfo Guest(uint id, string name, CeremonyPlayerType type, int rookieIndex)
        {
            return new CeremonyPlayerShowInfo() { m_nPlayerID = id, m_strPlayerName = name, m_nPlayerType = (byte)type, m_nRookieIndex = rookieIndex };
        }

        // The room shows its applicant, its rookies in the order of their stands and the seconds
        // left.
        [Fact]
        public void CeremonyRoomShowsApplicantAndRookiesByStand()
        {
            // A cooldown of 29.2 seconds shows as 30, so the countdown rounds up to whole seconds.
            CeremonyRoomInfo room = new CeremonyRoomInfo() { m_nCeremontyCD = 29.2f };
            room.m_ListCeremonyPlayers.Add(Guest(1, "Ann", CeremonyPlayerType.Applicant, 0));
            room.m_ListCeremonyPlayers.Add(Guest(2, "Second", CeremonyPlayerType.Rookie, 2));
            // Rookies go in with stands 2 then 1; the label reading First then Second shows the
            // window orders them by stand, not by list order.
            room.m_ListCeremonyPlayers.Add(Guest(3, "First", CeremonyPlayerType.Rookie, 1));
            DanceGroupCeremonyData.SerializeCeremonyRoom(room);
            try
            {
                // ShowUIAsync returns an iterator; draining it with MoveNext runs the whole
                // opening at once.
                IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_dancegroupceremonyroom, null);
                while (itor.MoveNext())
                {
                }
                UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_dancegroupceremonyroom);
                Assert.Equal("Ann", TestWindows.Part<UILabel>(wnd, "m_LabelApplicant").text);
                Assert.Equal("First\nSecond", TestWindows.Part<UILabel>(wnd, "m_LabelRookies").text);
                Assert.Equal("30", TestWindows.Part<UILabel>(wnd, "m_LabelCountDown").text);
            }
            finally
            {
                // DestroyWholeRoom clears the room stored by SerializeCeremonyRoom, even when an
                // assert fails.
                DanceGroupCeremonyData.DestroyWholeRoom();
            }
        }

        // The challenge's score lists the stage's dancers in place order with their marks; the
        // rows of seats nobody danced in are hidden.
        [Fact]
        public void ChallengeScoreListsTheDancersInPlaceOrder()
        {
            RoomWholeInfo room = new RoomWholeInfo();
            foreach (string name in new[] { "Ann", "Bob" })
            {
                // Each dancer reads the list count before being added, so Ann gets id 900 and
                // position 0, Bob 901 and position 1.
                room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = (uint)(900 + room.m_lstDancer.Count), m_RoleName = name, m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = room.m_lstDancer.Count });
            }
            RoomData.Serialize(room, CreateRoomType.Challenge);
            int[] none = new int[4];
            // Arrays are indexed by stage position: Ann at 0 has a 2 and a mark of 700, Bob at 1
            // has a 1 and a mark of 900, and the two empty seats hold zeros; Bob fills row 0 and
            // Ann row 1.
            RoomData.SyncMark(RoleRoomType.Dancer, new byte[] { 2, 1, 0, 0 }, new byte[4], new uint[] { 700, 900, 0, 0 }, new uint[4], none, none, none, none, none, none, none);
            try
            {
                UIMgr.ShowUISync(UIFlag.ui_dancegroupchallengescore, null, UIFlag.ui_rainbow);
                UIWnd score = UIMgr.GetUIWnd(UIFlag.ui_dancegroupchallengescore);
                Assert.Equal("Bob", TestWindows.Text(score, "m_Names[0]"));
                Assert.Equal("900", TestWindows.Text(score, "m_Marks[0]"));
                Assert.Equal("Ann", TestWindows.Text(score, "m_Names[1]"));
                Assert.Equal("700", TestWindows.Text(score, "m_Marks[1]"));
                // Only two dancers were added, so the third name row is hidden.
                Assert.False(TestWindows.Part(score, "m_Names[2]").activeSelf);
            }
            finally
            {
                // DestroyRoom clears the room set by RoomData.Serialize.
                RoomData.DestroyRoom();
            }
        }

        // The shop lists its goods; a row's exchange opens the goods' detail, whose exchange asks
        // first, refuses a player with too little money and sends the exchange for one with enough.
        [Fact]
        public void TheShopsExchangeAsksRefusesTooLittleMoneyAndSends()
        {
            NetMsgObserver observer = new NetMsgObserver();
            DanceGroupShopLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // A main player with 10 Pt is created because the exchange checks the player's money;
            // it is destroyed in finally.
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { Pt = 10 };
            CommonLogicData.MainPlayer = player;
            try
            {
                using (WindowServer server = new WindowServer())
                {
                    UIMgr.ShowUISync(UIFlag.ui_dancegroupshop, UIFlag.ui_mall, null, UIFlag.ui_mall);
                    server.Next(GameMsgType.MSG_C2S_DanceGroupShopGetInfo);
                    Engine.Tick(0.03f);
                    // One entry with index 1; the uint 100 after its fixed fields is the price, so
                    // 10 Pt is too little and 1000 enough, and LogicNet.Zeros fills the remaining
                    // fields with zero bytes.
                    LogicNet.Deliver(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, LogicNet.Body(b => b.PutByte(0), b => b.PutUShort(1),
                        b => b.PutUInt(1), b => b.PutUInt(6301), b => b.PutUShort(1), b => b.PutInt(0), b => b.PutUShort(0), b => b.PutBool(false),
                        b => b.PutByte(0), b => b.PutUInt(100), LogicNet.Zeros(21)));
                    Engine.Tick(0.03f);
                    UIWnd shop = UIMgr.GetUIWnd(UIFlag.ui_dancegroupshop);
                    shop.GetComponentInChildren<DanceGroup_ShopExchangeItem>().SendMessage("OnClickExchangeBtn");
                    // The row's exchange opens this detail prefab under m_PrefabExchange, whose
                    // own exchange button the test then drives.
                    GameObject detail = TestWindows.Part(shop, "m_PrefabExchange/m_Parent/ShopExchangeDetial(Clone)");
                    detail.SendMessage("OnClickExchangeBtn");
                    Assert.NotNull(server.Tip());
                    Assert.Equal("DanceGroupShop_NotEnoughMoney", server.Tip());
                    // Idle confirms the refused exchange sent nothing.
                    Assert.True(server.Idle());

                    player.RoleAttr.Pt = 1000;
                    detail.SendMessage("OnClickExchangeBtn");
                    // With 1000 Pt a tip appears as well, and only then is the exchange for index
                    // 1 read from the server.
                    Assert.NotNull(server.Tip());
                    Assert.Equal(1u, server.Next(GameMsgType.MSG_C2S_DanceGroupShopExchange).GetUInt());
                }
            }
            finally
            {
                observer.Disable();
                CommonLogicData.MainPlayer = null;
                // The player's GameObject is destroyed at once so no main player carries into
                // later tests.
                Object.DestroyImmediate(player.gameObject);
                DanceGroupShopData.ClearData();
            }
        }

        // The detail lists the goods' costs, each against what the player holds (1000 MB of 100
        // enough, a contribution of 5 of 10 short), and turns the exchange off for too little
        // contribution.
        [Fact]
        public void TheShopsDetailListsItsCostsAndRefusesTooLittleContribution()
        {
            NetMsgObserver observer = new NetMsgObserver();
            DanceGroupShopLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { Pt = 1000 };
            CommonLogicData.MainPlayer = player;
            // A contribution of 5 against the entry's requirement of 10 makes the second cost row
            // short.
            MyDanceGroupData.m_MyContribution = 5;
            try
            {
                using (WindowServer server = new WindowServer())
                {
                    UIMgr.ShowUISync(UIFlag.ui_dancegroupshop, UIFlag.ui_mall, null, UIFlag.ui_mall);
                    server.Next(GameMsgType.MSG_C2S_DanceGroupShopGetInfo);
                    Engine.Tick(0.03f);
                    LogicNet.Deliver(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, LogicNet.Body(b => b.PutByte(0), b => b.PutUShort(1),
                        b => b.PutUInt(1), b => b.PutUInt(6301), b => b.PutUShort(1), b => b.PutInt(0), b => b.PutUShort(0), b => b.PutBool(false),
                        b => b.PutByte(0), b => b.PutUInt(100), b => b.PutUInt(10), LogicNet.Zeros(17)));
                    Engine.Tick(0.03f);
                    UIWnd shop = UIMgr.GetUIWnd(UIFlag.ui_dancegroupshop);
                    shop.GetComponentInChildren<DanceGroup_ShopExchangeItem>().SendMessage("OnClickExchangeBtn");
                    string path = "m_PrefabExchange/m_Parent/ShopExchangeDetial(Clone)/";
                    Assert.True(TestWindows.Part(shop, path + "m_ListItemRequest[0]").activeSelf);
                    Assert.StartsWith("DanceGroup_ShopItemEnough", TestWindows.Text(shop, path + "m_ListLabelItemCount[0]"));
                    Assert.True(TestWindows.Part(shop, path + "m_ListItemRequest[1]").activeSelf);
                    Assert.StartsWith("DanceGroup_ShopItemShort", TestWindows.Text(shop, path + "m_ListLabelItemCount[1]"));
                    // Money is enough but contribution short, so the exchange button is disabled
                    // without any click.
                    Assert.False(TestWindows.Part<UIImageButton>(shop, path + "m_BtnExchange").isEnabled);
                }
            }
            finally
            {
                observer.Disable();
                CommonLogicData.MainPlayer = null;
                // The contribution is static, so it is set back to 0 for later tests.
                MyDanceGroupData.m_MyContribution = 0;
                Object.DestroyImmediate(player.gameObject);
                DanceGroupShopData.ClearData();
            }
        }
    }
}
