using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Windows4
{
    /// <summary>
    /// The windows of the dance group hall and info, the ceremony room, the wedding hall, the red
    /// envelope and the lantern room's chooser, each opened through UIMgr as its callers open it,
    /// on the placeholders the host makes.
    /// </summary>
    public class WindowsPart4Tests : PlaceholderWindowTestBase
    {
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
                NetReadBuffer ask = wire.Next(GameMsgType.MSG_C2S_GetDanceGroupInfoList);
                Assert.Equal(0u, ask.GetUInt());
                Assert.Equal(6, ask.GetUShort());

                NetWriteBuffer list = new NetWriteBuffer();
                list.PutUInt(0);
                list.PutUShort(6);
                list.PutUInt(8);
                list.PutUShort(2);
                Append(list, Group(42, "Stars", false));
                Append(list, Group(43, "Moons", true));
                LogicNet.Deliver(GameMsgType.MSG_S2C_SendDanceGroupInfoList, list);
                Assert.Equal("Stars", TestWindows.Part<UILabel>(hall, "m_GroupItems[0]/m_LabelGroupName").text);
                Assert.Equal("5/30", TestWindows.Part<UILabel>(hall, "m_GroupItems[0]/m_LabelMemberCount").text);
                Assert.True(hall.transform.Find("m_GroupItems[0]/m_BtnApply").gameObject.activeSelf);
                Assert.True(hall.transform.Find("m_GroupItems[1]/m_BtnCancel").gameObject.activeSelf);
                Assert.False(hall.transform.Find("m_GroupItems[2]").gameObject.activeSelf);
                Assert.Equal("1/2", TestWindows.Part<UILabel>(hall, "m_LabelPage").text);

                hall.gameObject.SendMessage("OnClickNextPageBtn");
                Assert.Equal(6u, wire.Next(GameMsgType.MSG_C2S_GetDanceGroupInfoList).GetUInt());

                hall.gameObject.SendMessage("OnClickCreateBtn");
                hall.gameObject.SendMessage("OnClickCreateConfirmBtn");
                TestWindows.Part<UIInput>(hall, "m_InputGroupName").text = "Mine";
                hall.gameObject.SendMessage("OnClickCreateConfirmBtn");
                Assert.Equal("Mine", wire.Next(GameMsgType.MSG_C2S_CreateDanceGroup).GetPerfixString());
                Assert.Single(TestWindows.Boxes);
            }
        }

        // The info shows the group; only a player without a group applies, and not twice.
        [Fact]
        public void GroupInfoTakesOneApplicationFromAPlayerWithoutGroup()
        {
            DanceGroupInfo info = new DanceGroupInfo();
            info.doDecode(new NetReadBuffer(Group(42, "Stars", false).ToArray()));
            using (Loopback wire = new Loopback())
            {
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
                Assert.Equal(42u, wire.Next(GameMsgType.MSG_C2S_RequestEnterDanceGroup).GetUInt());
                NetWriteBuffer result = new NetWriteBuffer();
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
            observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoleInfo, GlobalFunc.GetOtherPlayerInfo);
            observer.Enable();
            using (Loopback wire = new Loopback())
            {
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetRoleInfo, card);
                UIWnd infocard = UIMgr.GetUIWnd(UIFlag.ui_infocard);
                Assert.Equal("Stars", TestWindows.Part<UILabel>(infocard, "m_InfomationControl/m_DanceGroup").text);
                wire.Next(GameMsgType.MSG_C2S_GetPhotoInfoReq);
                Engine.Tick(0.1f);

                infocard.transform.Find("m_InfomationControl").gameObject.SendMessage("OnClickDanceGroup");
                Assert.Equal(42u, wire.Next(GameMsgType.MSG_C2S_GetDanceGroupInfo).GetUInt());
                LogicNet.Deliver(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, Group(42, "Stars", false));
                Assert.Equal("Stars", TestWindows.Part<UILabel>(UIMgr.GetUIWnd(UIFlag.ui_dancegroupinfo), "m_LabelGroupName").text);
            }
            observer.Disable();
        }

        private static CeremonyPlayerShowInfo Guest(uint id, string name, CeremonyPlayerType type, int rookieIndex)
        {
            return new CeremonyPlayerShowInfo() { m_nPlayerID = id, m_strPlayerName = name, m_nPlayerType = (byte)type, m_nRookieIndex = rookieIndex };
        }

        // The room shows its applicant, its rookies in the order of their stands and the seconds
        // left.
        [Fact]
        public void CeremonyRoomShowsApplicantAndRookiesByStand()
        {
            CeremonyRoomInfo room = new CeremonyRoomInfo() { m_nCeremontyCD = 29.2f };
            room.m_ListCeremonyPlayers.Add(Guest(1, "Ann", CeremonyPlayerType.Applicant, 0));
            room.m_ListCeremonyPlayers.Add(Guest(2, "Second", CeremonyPlayerType.Rookie, 2));
            room.m_ListCeremonyPlayers.Add(Guest(3, "First", CeremonyPlayerType.Rookie, 1));
            DanceGroupCeremonyData.SerializeCeremonyRoom(room);
            try
            {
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
                DanceGroupCeremonyData.DestroyWholeRoom();
            }
        }

        private static GameObject Room(uint id, bool hasPwd)
        {
            GameObject go = new GameObject("Room" + id);
            WeddingRoomBriefInfo info = new WeddingRoomBriefInfo() { m_nRoomID = id, m_bHasPwd = hasPwd };
            go.AddComponent<WeddingHallUI_WeddingRoomItem>().UpdateRoom(info);
            return go;
        }

        // A room with a password asks for it before entering; one without enters at once.
        [Fact]
        public void WeddingHallAsksTheRoomPasswordOnlyWhereThereIsOne()
        {
            GameObject locked = Room(11, true);
            GameObject open = Room(12, false);
            using (Loopback wire = new Loopback())
            {
                UIMgr.ShowUISync(UIFlag.ui_weddinghall, UIFlag.ui_mishu, null, UIFlag.ui_mishu);
                UIWnd hall = UIMgr.GetUIWnd(UIFlag.ui_weddinghall);
                wire.Next(GameMsgType.MSG_C2S_RequestWeddingRoomList);
                wire.Next(GameMsgType.MSG_C2S_GetWeddingRecordList);

                hall.gameObject.SendMessage("OnClickRoom", locked);
                Assert.True(hall.transform.Find("m_PwdPanel").gameObject.activeSelf);
                TestWindows.Part<UIInput>(hall, "m_InputPwd").text = "1314";
                hall.gameObject.SendMessage("OnClickPwdConfirmBtn");
                NetReadBuffer enter = wire.Next(GameMsgType.MSG_C2S_RequestEnterWeddingRoom);
                Assert.Equal(11u, enter.GetUInt());
                Assert.Equal("1314", enter.GetPerfixString());

                hall.gameObject.SendMessage("OnClickRoom", open);
                enter = wire.Next(GameMsgType.MSG_C2S_RequestEnterWeddingRoom);
                Assert.Equal(12u, enter.GetUInt());
                Assert.Equal(string.Empty, enter.GetPerfixString());
            }
            UnityEngine.Object.DestroyImmediate(locked);
            UnityEngine.Object.DestroyImmediate(open);
        }

        // Only a whole amount above zero goes to the couple; the window goes when it is taken.
        [Fact]
        public void RedEnvelopeRefusesABadAmountAndSendsAGoodOneToThePair()
        {
            MyWeddingRoomData.m_PairID = 77;
            using (Loopback wire = new Loopback())
            {
                UIMgr.ShowUISync(UIFlag.ui_sendredenvelope, MyWeddingRoomData.m_PairID);
                UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_sendredenvelope);
                foreach (string amount in new string[] { "abc", "0", "520" })
                {
                    TestWindows.Part<UIInput>(wnd, "m_InputValue").text = amount;
                    wnd.gameObject.SendMessage("OnClickSend");
                }
                NetReadBuffer sent = wire.Next(GameMsgType.MSG_C2S_MoneyBlessingPair);
                Assert.Equal(77u, sent.GetUInt());
                Assert.Equal(520u, sent.GetUInt());
                Assert.Equal(2, TestWindows.Boxes.Count);
                LogicNet.Deliver(GameMsgType.MSG_S2C_MoneyBlessingPairSuc, new NetWriteBuffer());
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_sendredenvelope));
            }
            MyWeddingRoomData.m_PairID = 0;
        }

        private static NetWriteBuffer Zone(byte zone, params byte[] stages)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(zone);
            body.PutString("Zone" + zone);
            body.PutString(string.Empty);
            body.PutString(string.Empty);
            body.PutString(string.Empty);
            body.PutInt(0);
            body.PutByte(1);
            body.PutUShort((ushort)stages.Length);
            foreach (byte stage in stages)
            {
                body.PutByte(stage);
                body.PutString("Stage" + stage);
                body.PutBool(false);
                body.PutBool(true);
                body.PutByte(0);
                body.PutFloat(0f);
                body.PutFloat(0f);
                body.PutBool(false);
                body.PutUInt(0);
                body.PutUInt(0);
            }
            return body;
        }

        // The chooser asks for the room's zone, shows it with the room's stage chosen and the
        // arrows to the zones there are, and a stage's info opens as the room's.
        [Fact]
        public void LanternChooserShowsTheRoomsZoneAndOpensStageInfoAsTheRooms()
        {
            RoomData.ChangeLanternStage(2, 5, 0, 0);
            LanternData.m_InstanceZoneList = new List<LanternInstanceZoneBriefInfo>
            {
                new LanternInstanceZoneBriefInfo() { m_ZoneIndex = 1 },
                new LanternInstanceZoneBriefInfo() { m_ZoneIndex = 2 },
            };
            using (Loopback wire = new Loopback())
            {
                UIMgr.ShowUISync(UIFlag.ui_lantern_multi_choose, null);
                UIWnd chooser = UIMgr.GetUIWnd(UIFlag.ui_lantern_multi_choose);
                Assert.IsType<LanternMultiChooseUI_Control>(chooser);
                LanternZone_StagePageList pages = TestWindows.Part<LanternZone_StagePageList>(chooser, "m_StagePageList");
                typeof(LanternZone_StagePageList).GetField("m_Prefab", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(pages, Placeholder.Make("Page", typeof(LanternZone_StagePageItem), null));
                Engine.Tick(0.1f);
                wire.Next(GameMsgType.MSG_C2S_RequestMainStageList);

                NetWriteBuffer none = new NetWriteBuffer();
                none.PutUShort(0);
                none.PutUShort(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_RequestMainStageListRes, none);
                NetReadBuffer ask = wire.Next(GameMsgType.MSG_C2S_RequestInstanceZoneInfo);
                Assert.True(ask.GetBool());
                Assert.Equal(2, ask.GetByte());

                LogicNet.Deliver(GameMsgType.MSG_S2C_SendInstanceZoneInfo, Zone(2, 4, 5, 6));
                Assert.Equal(5, LanternData.m_ChoosedStage);
                Assert.True(chooser.transform.Find("m_BtnPrevZone").gameObject.activeSelf);
                Assert.False(chooser.transform.Find("m_BtnNextZone").gameObject.activeSelf);

                NetWriteBuffer stage = new NetWriteBuffer();
                stage.PutByte(5);
                stage.PutBool(false);
                stage.PutByte(0);
                stage.PutShort(0);
                stage.PutByte(1);
                stage.PutUShort(1);
                stage.PutString("Song");
                stage.PutByte(0);
                stage.PutByte(1);
                stage.PutUShort(0);
                stage.PutUInt(0);
                for (int i = 0; i < 5; i++)
                {
                    stage.PutUShort(0);
                }
                LogicNet.Deliver(GameMsgType.MSG_S2C_SendZoneStageInfo, stage);
                UIWnd info = UIMgr.GetUIWnd(UIFlag.ui_lantern_stage_info);
                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_lantern_stage_info));
                Assert.Equal(UIFlag.ui_lantern_multi_choose, typeof(LanternStageInfoCtrl).GetField("m_BelongTo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(info));
            }
            LanternData.ClearLanternData();
            RoomData.ChangeLanternStage(0, 0, 0, 0);
        }
    }
}
