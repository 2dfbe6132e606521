/*
 * Window and scene tests of the lantern flow. Each test opens a window or switches scene, then
 * plays the server. It takes each client request with Request and answers with Reply or
 * LogicNet.Deliver, in the order the client sends them. Zone builds a zone info body from the
 * given stage ids. Lantern, room and system data are static, so each test clears what it set at
 * its end.
 */
using System.Collections;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Lantern
{
    public class LanternWindowTests : WindowTestBase
    {
        /// <summary>
        /// Builds a zone info body: the zone id, its name "Zone" plus the id, three empty strings
        /// and fixed values, then the stage count. Each stage has its id, its name "Stage" plus the
        /// id, and fixed flags and zeros. The layout must match the handler's read order field for
        /// field.
        /// </summary>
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
        // arrows to the zones there are, and a stage's info opens as the room's, with the stars
        // the stage was cleared with.
        [Fact]
        public void LanternChooserShowsTheRoomsZoneAndOpensStageInfoAsTheRooms()
        {
            // The room is set to zone 2, stage 5 before the chooser opens.
            RoomData.ChangeLanternStage(2, 5, 0, 0);
            UIMgr.ShowUISync(UIFlag.ui_lantern_multi_choose, null);
            UIWnd chooser = UIMgr.GetUIWnd(UIFlag.ui_lantern_multi_choose);
            Assert.IsType<LanternMultiChooseUI_Control>(chooser);
            LanternZone_StagePageList pages = TestWindows.Part<LanternZone_StagePageList>(chooser, "m_StagePageList");
            // The page list's prefab is swapped for a placeholder page through reflection, before
            // the first frame builds pages.
            typeof(LanternZone_StagePageList).GetField("m_Prefab", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(pages, Placeholder.Make("Page", typeof(LanternZone_StagePageItem), null));
            Frame();
            Request(GameMsgType.MSG_C2S_RequestMainStageList);

            // The main plot's zones 1 and 2.
            NetWriteBuffer zones = new NetWriteBuffer();
            // A leading ushort 0, then 2 zones, each being its id and 17 zero bytes.
            zones.PutUShort(0);
            zones.PutUShort(2);
            for (byte zone = 1; zone <= 2; zone++)
            {
                zones.PutByte(zone);
                LogicNet.Zeros(17)(zones);
            }
            LogicNet.Deliver(GameMsgType.MSG_S2C_RequestMainStageListRes, zones);
            // The chooser asks for the room's zone, 2, after a leading true.
            NetReadBuffer ask = Request(GameMsgType.MSG_C2S_RequestInstanceZoneInfo);
            Assert.True(ask.GetBool());
            Assert.Equal(2, ask.GetByte());

            // Zone 2 holds stages 4, 5 and 6, and stage 5 is chosen as the room's. Zone 1 lies
            // before zone 2, so the previous arrow shows. No zone follows, so the next arrow is
            // hidden.
            LogicNet.Deliver(GameMsgType.MSG_S2C_SendInstanceZoneInfo, Zone(2, 4, 5, 6));
            Assert.Equal(5, LanternData.m_ChoosedStage);
            Assert.True(chooser.transform.Find("m_BtnPrevZone").gameObject.activeSelf);
            Assert.False(chooser.transform.Find("m_BtnNextZone").gameObject.activeSelf);

            // Stage info for stage 5: its third field is the star count at MAX_STAR_GAINED,
            // followed by one song and five zero ushorts.
            NetWriteBuffer stage = new NetWriteBuffer();
            stage.PutByte(5);
            stage.PutBool(false);
            stage.PutByte(LanternData.MAX_STAR_GAINED);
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
            // Every star up to MAX_STAR_GAINED must be lit.
            for (int i = 0; i < LanternData.MAX_STAR_GAINED; i++)
            {
                Assert.True(info.transform.Find("m_StageInfo/m_Stars[" + i + "]").gameObject.activeSelf);
            }
            // The info window's m_BelongTo is the chooser, so it opens as the room's.
            Assert.Equal(UIFlag.ui_lantern_multi_choose, typeof(LanternStageInfoCtrl).GetField("m_BelongTo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(info));
            LanternData.ClearLanternData();
            RoomData.ChangeLanternStage(0, 0, 0, 0);
        }

        // The lantern world's switch adds the scene's LanternScene, and its level's book (the
        // placeholder's FSM, fades and stages) opens on the main plot's zone, whose stage's tap
        // asks for that stage's info.
        [Fact]
        public void TheLanternWorldsBookOpensOnTheMainPlotsZoneWhoseStageAsksForItsInfo()
        {
            // Neither plot is chosen at first, so the book opens only after the main plot's tap.
            LanternData.m_IsChooseMainPlot = false;
            LanternData.m_IsChooseThemedPlot = false;
            IEnumerator itor = SceneSwitchMgr.SwitchToScence(new LanternWorldSceneSwitch());
            while (itor.MoveNext())
            {
                Frame();
            }
            // The switch must have made the scene's LanternScene the current scene.
            Assert.Same(CSceneBehaviour.Current.GetComponent<LanternScene>(), CSceneBehaviour.Current.CurScene);
            // The world asks for friend contact info on entry. That request is taken before the
            // taps.
            Request(GameMsgType.MSG_C2S_GetFriendContactInfo);
            // The gift panel, opened from its icon, closes from its button and frees the input.
            LanternVitControl vit = UIMgr.GetUIWnd(UIFlag.ui_lanternworld).GetComponentInChildren<LanternVitControl>();
            vit.SendMessage("OnClickVitIcon");
            vit.SendMessage("OnClickClose");
            Assert.False(vit.transform.Find("m_Blocking").gameObject.activeSelf);
            // The main plot's tap asks for the stage list. An empty list of 4 zero bytes still
            // leads on to the zone request.
            Tap(UIFlag.ui_lanternworld, "", "OnClickMainPlotBtn");
            Request(GameMsgType.MSG_C2S_RequestMainStageList);
            Reply(GameMsgType.MSG_S2C_RequestMainStageListRes, LogicNet.Zeros(4));
            Request(GameMsgType.MSG_C2S_RequestInstanceZoneInfo);
            LogicNet.Deliver(GameMsgType.MSG_S2C_SendInstanceZoneInfo, Zone(1, 1, 2));
            // Thirty frames pass before Stage1 is looked up and tapped.
            for (int i = 0; i < 30; i++)
            {
                Frame();
            }
            GameObject.Find("/lantern_world/Stage1").SendMessage("OnClick");
            // The stage request carries true, zone 1 and stage 1.
            NetReadBuffer ask = Request(GameMsgType.MSG_C2S_RequestZoneStageInfo);
            Assert.True(ask.GetBool());
            Assert.Equal(1, ask.GetByte());
            Assert.Equal(1, ask.GetByte());
            LanternData.ClearLanternData();
        }

        // A story stage in the room's chooser: its story shows, and at its end the stage's info is
        // asked for.
        [Fact]
        public void LanternChooserShowsAStagesStoryThenAsksForItsInfo()
        {
            UIMgr.ShowUISync(UIFlag.ui_lantern_multi_choose, null);
            Request(GameMsgType.MSG_C2S_RequestMainStageList);
            // The story reply names zone 2 and stage 6 after a leading byte 3, then gives one
            // story line.
            Reply(GameMsgType.MSG_S2C_RequestLanternStoryRes, b => { b.PutByte(3); b.PutByte(2); b.PutByte(6); b.PutUShort(0); },
                b => { b.PutUShort(1); b.PutByte(0); b.PutString("Hello"); });
            Frame();
            Assert.Equal("Hello", Part<UILabel>(UIFlag.ui_lanternstory, "m_StroyLine").text);

            // Skipping the story asks for stage 6 of zone 2.
            Tap(UIFlag.ui_lanternstory, "", "OnClickSkipBtn");
            NetReadBuffer ask = Request(GameMsgType.MSG_C2S_RequestZoneStageInfo);
            Assert.True(ask.GetBool());
            Assert.Equal(2, ask.GetByte());
            Assert.Equal(6, ask.GetByte());
            LanternData.ClearLanternData();
        }

        // An accepted invitation's base info ends the wait and opens the lantern world on the
        // invited plot, which asks for the invited zone, its stage chosen.
        [Fact]
        public void AnAcceptedInvitationOpensTheLanternWorldOnTheInvitedZoneAndStage()
        {
            LanternData.m_MyBestZone = 1;
            Assert.NotNull(VIPData.Instance);
            // The settings body has one entry turning the MagicLamp switch on, padded with zeros.
            NetWriteBuffer switches = LogicNet.Body(b => { b.PutUShort(1); b.PutByte((byte)FunctionSwitch.MagicLamp); b.PutBool(true); }, LogicNet.Zeros(19));
            SystemManager.SysMgr.LoadSystemSetInfo(new NetReadBuffer(switches.ToArray()));
            UIMgr.ShowUISync(UIFlag.ui_lanterninvite, new LanternInviteData() { m_IsMainStage = true, m_ZoneIndex = 2, m_StageIndex = 5 });
            Tap(UIFlag.ui_lanterninvite, "", "OnClickAccept");
            Request(GameMsgType.MSG_C2S_RequestLanternBaseInfo);
            // The wait control's private m_bWaiting is set while the base info request is pending.
            // The reply must clear it.
            MsgWaitControl wait = Object.FindObjectsOfType<MsgWaitControl>()[0];
            FieldInfo waiting = typeof(MsgWaitControl).GetField("m_bWaiting", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)waiting.GetValue(wait));

            Reply(GameMsgType.MSG_S2C_GetLanternBaseInfoResult, b => { b.PutUShort(12); b.PutUShort(0); b.PutString(""); b.PutString(""); b.PutUShort(10); },
                LogicNet.Zeros(15), b => { b.PutString(""); b.PutString(""); }, LogicNet.Zeros(33));
            Assert.False((bool)waiting.GetValue(wait));
            // Waits up to 300 frames for the world window to open.
            for (int i = 0; i < 300 && !UIMgr.IsUIShowing(UIFlag.ui_lanternworld); i++)
            {
                Frame();
            }
            // On opening, the world sends enter single game and then the stage list request.
            // Friend contact info follows a frame later. The zone request comes only after the
            // stage list reply.
            Request(GameMsgType.MSG_C2S_EnterLanternSingleGame);
            Request(GameMsgType.MSG_C2S_RequestMainStageList);
            Frame();
            Request(GameMsgType.MSG_C2S_GetFriendContactInfo);
            Reply(GameMsgType.MSG_S2C_RequestMainStageListRes, LogicNet.Zeros(4));
            NetReadBuffer ask = Request(GameMsgType.MSG_C2S_RequestInstanceZoneInfo);
            // The request is for the invited zone 2, and the invited stage 5 is chosen.
            Assert.True(ask.GetBool());
            Assert.Equal(2, ask.GetByte());
            Assert.Equal(5, LanternData.m_ChoosedStage);
            LanternData.ClearLanternData();
            // IsSingle and the loaded system data are reset for later tests.
            RoomData.IsSingle = false;
            SystemManager.SysMgr.DestroySysData();
        }
    }
}
