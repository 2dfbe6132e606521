using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Match
{
    public class MatchWindowTests : WindowTestBase
    {
        // The score window's close leaves the mark award and shows the room's reward that the
        // server sent; closing the reward brings the room's scene and window back, the room kept.
        [Fact]
        public void ClosingTheScoreShowsTheRoomsRewardThenGoesBackToTheRoom()
        {
            RoomWholeInfo room = new RoomWholeInfo() { m_strRoomName = "Alice_room", m_bIsHost = true };
            room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1001, m_RoleName = "Tester", m_nRoleType = (byte)RoleRoomType.Dancer });
            RoomData.Serialize(room, CreateRoomType.Normal);
            try
            {
                Reply(GameMsgType.MSG_S2C_RoomReward, b => b.PutUShort(2), b => { b.PutUInt(10001); b.PutUShort(1); b.PutInt(0); },
                    b => { b.PutUInt(30001); b.PutUShort(2); b.PutInt(0); });
                UIMgr.ShowUISync(UIFlag.ui_score, RoomData.GetRoomDancers());
                Tap(UIFlag.ui_score, "", "OnClickClose");
                Assert.Equal((byte)CreateRoomType.Normal, Request(GameMsgType.MSG_C2S_QuitMarkAward).GetByte());
                Assert.Equal(2, Part<UnityEngine.Transform>(UIFlag.ui_reward, "m_RewardList/m_RewardsGrid").GetComponentsInChildren<GlobUI_GoodsItem>().Length);

                Tap(UIFlag.ui_reward, "", "OnClickOK");
                for (int i = 0; i < 300 && !UIMgr.IsUIShowing(UIFlag.ui_room); i++)
                {
                    Frame();
                }
                Assert.True(UIMgr.IsUIShowing(UIFlag.ui_room));
                Assert.Equal("Alice_room", Part<UILabel>(UIFlag.ui_room, "m_RoomInfo/m_RoomName").text);
            }
            finally
            {
                RoomData.DestroyRoom();
            }
        }

        // The room's dancers dance in the stage style, as the match is loaded: the match bar's
        // effect switch refreshes each dancer's trail effect with the setting, and the lamp's banner
        // runs on the stage; the room's scene gives them the room's style back, so they walk again.
        [Fact]
        public void TheDancersDanceInTheStageStyleAndGoBackToTheRoomsStyle()
        {
            GameObject scene = new GameObject("room_scene");
            scene.AddComponent<CSceneBehaviour>();
            GameObject banner = Placeholder.SceneObject("ChatUI_ScrollAn", typeof(ChatUI_ScrollAnCtrl));
            CommonLogicData.MainPlayer = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            RoomWholeInfo room = new RoomWholeInfo() { m_strRoomName = "Alice_room", m_bIsHost = true };
            room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1001, m_RoleName = "Tester", m_nRoleType = (byte)RoleRoomType.Dancer });
            room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1002, m_RoleName = "Bob", m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = 1 });
            RoomData.Serialize(room, CreateRoomType.Normal);
            NetWriteBuffer on = LogicNet.Body(b => { b.PutUShort(1); b.PutByte((byte)FunctionSwitch.ClothEffect); b.PutBool(true); }, LogicNet.Zeros(19));
            SystemManager.SysMgr.LoadSystemSetInfo(new NetReadBuffer(on.ToArray()));
            bool hide = PlayerSetting.HideEffect;
            try
            {
                IScenceType roomScene = new RoomSceneSwitch(CreateRoomType.Normal, null).AddComponent();
                Steps.Ticking(roomScene.IEPlayerEnterScene(true));
                // BPM 120, the first round at 8 s, the end at 20 s; no rounds, no show time.
                NetWriteBuffer stage = LogicNet.Body(b => { foreach (float f in new[] { 120f, 8f, 1f, 8f, 20f }) b.PutFloat(f); }, LogicNet.Zeros(4));
                RoomData.PrepareRoom(false, 1, 1, SongMode.Taiko, SongLevel.Easy, "key", stage.ToArray(), 0);
                Steps.Ticking(UIMgr.LoadMatch(stage.ToArray()));
                Tap(UIFlag.ui_rainbow, "m_MatchBase/m_TopInfo", "OnCloseEffect");
                Assert.Equal(!hide, PlayerSetting.HideEffect);
                for (int i = 0; i < 2; i++)
                {
                    PlayerStageStyle style = Assert.IsType<PlayerStageStyle>(RoomData.GetRoomPlayerByPos(i).RoleStyle);
                    Assert.Equal(!hide, typeof(PlayerStageStyle).GetField("m_bHideTrailEffect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(style));
                }

                Reply(GameMsgType.MSG_S2C_HorseRaceLampConfig, b => { b.PutUShort(1); b.PutUShort(13); b.PutByte(2); b.PutByte(1); b.PutInt(1); });
                Reply(GameMsgType.MSG_S2C_CHAT, b => { b.PutString("Tester"); b.PutUInt(0); b.PutByte(0); b.PutBool(false); b.PutUShort(0); b.PutUShort(0); b.PutShort(1); },
                    b => { b.PutByte((byte)ChatChannel.Admin); b.PutString("Hello_lamp"); b.PutByte(0); b.PutUShort(13); });
                Frame();
                Assert.Equal("TesterAll_ColonHello_lamp", banner.transform.Find("m_ContentLabel").GetComponent<UILabel>().text);

                Steps.Ticking(roomScene.IEPlayerEnterScene(true));
                for (int i = 0; i < 2; i++)
                {
                    Assert.True(Assert.IsType<PlayerRoomStyle>(RoomData.GetRoomPlayerByPos(i).RoleStyle).CanMove);
                }
            }
            finally
            {
                PlayerSetting.HideEffect = hide;
                SystemManager.SysMgr.DestroySysData();
                ChatData.ClearAdminCache();
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
                Object.DestroyImmediate(banner);
                Object.DestroyImmediate(scene);
            }
        }

        // The room's dancer presses each beat-ball's colour as the ball reaches the check point:
        // each press is judged (a Perfect, then half again for the second in a row), its mark goes
        // on the player's row, and the round's key ball reports the round's mark and ranks.
        [Fact]
        public void ABeatBallPressedInTimeIsMarkedAndItsRoundReported()
        {
            // BPM 120 (a round of 2 s), the first round at 4 s, the end at 10 s: a round of a red and a
            // blue ball, on the check point at 4 s and 5 s, 2 s after each sets off.
            Dance(SongMode.Taiko, 1, LogicNet.Body(b => { foreach (float f in new[] { 120f, 4f, 1f, 4f, 10f }) b.PutFloat(f); },
                b => { b.PutUShort(1); b.PutByte(2); b.PutByte((byte)RainbowBallType.Red); b.PutByte((byte)RainbowBallType.Blue); b.PutUShort(0); }));
            try
            {
                Assert.Equal((byte)CreateRoomType.Normal, HitTwoBallsInTime(UIFlag.ui_rainbow, "m_MatchBase/m_Animation/m_BeatBtns", 0, 3));
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
            }
        }

        // A gap of just AdjustRound (3) empty rounds hides no part of the ball track, so the track
        // is still shown for the filled round after the gap.
        [Fact]
        public void TheBallTrackStaysShownAfterAGapOfAdjustRoundEmptyRounds()
        {
            Dance(SongMode.Taiko, 1, LogicNet.Body(b => { foreach (float f in new[] { 120f, 4f, 1f, 4f, 14f }) b.PutFloat(f); },
                b => { b.PutUShort(5); foreach (RainbowBallType t in new[] { RainbowBallType.Red, RainbowBallType.None, RainbowBallType.None, RainbowBallType.None, RainbowBallType.Red }) { b.PutByte(1); b.PutByte((byte)t); } b.PutUShort(0); }));
            try
            {
                Ticks(0.5f, 24);
                Assert.True(Part<Transform>(UIFlag.ui_rainbow, "m_MatchBase/m_Animation/m_TrackUI").gameObject.activeSelf);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
            }
        }

        // An audition round danced: its arrows pressed in order, then Space as the line crosses
        // the check line; the round is judged Perfect, its mark goes to the player's row on the
        // mark board and to the server with its rank.
        [Fact]
        public void AnAuditionRoundsPressesAreJudgedAndReported()
        {
            // BPM 120 (a round of 2 s), the first round at 4 s, the end at 10 s; one round, Up then
            // Left, open from 4.6 s to 6.2 s, its line on the check line at 6 s.
            Dance(SongMode.Audition, 1, LogicNet.Body(b => { foreach (float f in new[] { 120f, 4f, 1f, 4f, 10f }) b.PutFloat(f); },
                b => { b.PutUShort(1); b.PutByte(2); b.PutByte((byte)AuditionBallType.Up); b.PutByte((byte)AuditionBallType.Left); b.PutUShort(0); }));
            try
            {
                for (int i = 0; i < 150; i++)
                {
                    Frame();
                }
                foreach (AuditionBeatType key in new[] { AuditionBeatType.Up, AuditionBeatType.Left })
                {
                    Part<AuditionDrumBeat>(UIFlag.ui_audition, "m_MatchBase/m_Animation/m_BeatBtns[" + (int)key + "]").SendMessage("OnPress", true);
                }
                for (int i = 0; i < 30; i++)
                {
                    Frame();
                }
                Part<AuditionDrumBeat>(UIFlag.ui_audition, "m_MatchBase/m_Animation/m_BeatBtns[4]").SendMessage("OnPress", true);

                NetReadBuffer report = Request(GameMsgType.MSG_C2S_ReportRoundMark);
                Assert.Equal((byte)CreateRoomType.Normal, report.GetByte());
                Assert.Equal(1, report.GetByte());
                Assert.Equal((byte)BeatResultRank.Perfect, report.GetByte());
                // 500 and 50 * 2 * 1 for its two arrows, and half again for the first Perfect in a row.
                Assert.Equal(900u, report.GetUInt());
                Assert.Equal("900", Part<UILabel>(UIFlag.ui_audition, "m_MatchBase/m_MarkBoard/m_MarkElems[0]/m_MarkLabel").text);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
            }
        }

        // The heart beat danced in a room of three: the room's scene is the stage, so the pick's
        // time shows an item over each other dancer, and its tap picks that dancer; the server's
        // pairs and end put the pair's marks on the score window's heart beat panel.
        [Fact]
        public void TheHeartBeatPicksOnTheRoomsStageAndEndsOnTheScoresPairPanel()
        {
            GameObject scene = new GameObject("room_scene");
            scene.AddComponent<CSceneBehaviour>();
            CommonLogicData.MainPlayer = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            RoomWholeInfo room = new RoomWholeInfo() { m_strRoomName = "Alice_room", m_bIsHost = true };
            string[] names = { "Tester", "Bob", "Carol" };
            for (byte i = 0; i < names.Length; i++)
            {
                room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1001u + i, m_RoleName = names[i], m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = i });
            }
            RoomData.Serialize(room, CreateRoomType.Normal);
            try
            {
                new RoomSceneSwitch(CreateRoomType.Normal, null).AddComponent();
                // BPM 120, the first round at 4 s, the end at 10 s; the pick in rounds 1 and 2.
                NetWriteBuffer stage = LogicNet.Body(b => { foreach (float f in new[] { 120f, 4f, 1f, 4f, 10f, 4f }) b.PutFloat(f); },
                    b => { b.PutUShort(1); b.PutUShort(1); b.PutUShort(2); }, LogicNet.Zeros(8));
                RoomData.PrepareRoom(false, 1, 2, SongMode.HeartBeat, SongLevel.Easy, "key", stage.ToArray(), 0);
                Steps.Ticking(UIMgr.LoadMatch(stage.ToArray()));
                Assert.Equal(100, Request(GameMsgType.MSG_C2S_LoadingStartRoomProgress).GetByte());
                // The prefab's pick items, hidden until the pick shows one for each other dancer's
                // place (a dancer of no sex takes a girl's).
                HeartBeatSelectItem[] girls = new HeartBeatSelectItem[3];
                for (int i = 0; i < girls.Length; i++)
                {
                    girls[i] = Part<HeartBeatSelectItem>(UIFlag.ui_heartbeat, "m_MatchBase/m_SelectControl/m_SelectGirl[" + i + "]");
                }
                Assert.False(girls[0].gameObject.activeSelf);
                Reply(GameMsgType.MSG_S2C_BeginToSelectPartner);
                Engine.Tick(5f);
                Assert.True(girls[0].gameObject.activeSelf && girls[1].gameObject.activeSelf && !girls[2].gameObject.activeSelf);
                girls[0].SendMessage("OnSelectPartner");
                Assert.Equal(1002u, Request(GameMsgType.MSG_C2S_SelectPartner).GetUInt());

                Reply(GameMsgType.MSG_S2C_EndToSelectPartner, b => b.PutUShort(2), b => { b.PutByte(1); b.PutBool(true); b.PutUShort(2); b.PutUInt(1001); b.PutUInt(1002); },
                    b => { b.PutByte(2); b.PutBool(false); b.PutUShort(1); b.PutUInt(1003); });
                Engine.Tick(6f);
                Request(GameMsgType.MSG_C2S_EndRoom);
                Reply(GameMsgType.MSG_S2C_EndRoomSuc, b => { b.PutByte(1); b.PutByte(2); b.PutByte(3); b.PutByte(0); }, LogicNet.Zeros(4 + 4 * 4 * 9),
                    b => { b.PutUShort(0); b.PutUShort(1); b.PutByte(1); b.PutInt(520); b.PutInt(159700); });
                UIWnd score = TestWindows.TickUntilShown(UIFlag.ui_score);
                Assert.Equal("520", TestWindows.Text(score, "m_HeartBeatResult/m_WinHeartValue"));
                Assert.Equal("159700", TestWindows.Text(score, "m_HeartBeatResult/m_WinScore"));
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
                Object.DestroyImmediate(scene);
            }
        }

        // The heart beat's dancer drums each ball on its side as it reaches the check point (a red
        // ball Left, a blue one Right): each press is judged, its mark goes on the player's row, and
        // the round's key ball reports the round's mark and ranks.
        [Fact]
        public void ADrumBallPressedInTimeIsMarkedAndItsRoundReported()
        {
            DanceTheDrum(TaiguBallType.Red, TaiguBallType.Blue);
            try
            {
                HitTwoBallsInTime(UIFlag.ui_heartbeat, "m_MatchBase/m_TGAni/m_BeatBtns", 0, 1);
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
            }
        }

        // Five drum hits in a row reach the first combo level, reported to the room; a press of the
        // other side is a Miss and ends the combo (reported again), and a ball let past the check
        // window is a Miss, here the round's key ball.
        [Fact]
        public void AWrongSideOrABallLetByIsAMissThatEndsTheCombo()
        {
            DanceTheDrum(TaiguBallType.Red, TaiguBallType.Blue, TaiguBallType.Red, TaiguBallType.Blue, TaiguBallType.Red, TaiguBallType.Red,
                TaiguBallType.Blue, TaiguBallType.Empty);
            try
            {
                Ticks(0.25f, 16);
                for (int i = 0; i < 5; i++)
                {
                    Press(UIFlag.ui_heartbeat, "m_MatchBase/m_TGAni/m_BeatBtns[" + (i % 2) + "]");
                    Ticks(0.25f, 1);
                }
                NetReadBuffer effect = Request(GameMsgType.MSG_C2S_ReportEffectChange);
                effect.GetByte();
                Assert.Equal(new object[] { 6250u, 5 }, new object[] { effect.GetUInt(), effect.GetInt() });

                Press(UIFlag.ui_heartbeat, "m_MatchBase/m_TGAni/m_BeatBtns[1]");
                effect = Request(GameMsgType.MSG_C2S_ReportEffectChange);
                effect.GetByte();
                Assert.Equal(new object[] { 6250u, 0 }, new object[] { effect.GetUInt(), effect.GetInt() });

                Ticks(0.25f, 3);
                NetReadBuffer report = Request(GameMsgType.MSG_C2S_ReportRoundMark);
                report.GetByte();
                Assert.Equal(new object[] { 1, (int)BeatResultRank.Miss, 6250u, 7 }, new object[] { (int)report.GetByte(), (int)report.GetByte(), report.GetUInt(), (int)report.GetUShort() });
                Assert.Equal(new byte[] { 5, 5, 5, 5, 5, 1, 1 }, new[] { report.GetByte(), report.GetByte(), report.GetByte(), report.GetByte(), report.GetByte(), report.GetByte(), report.GetByte() });
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                RoomData.DestroyRoom();
            }
        }

        /// <summary>
        /// The heart beat danced by Tester (the player) and Bob, its stage (BPM 120, a round of 2 s;
        /// the end at 10 s) one drum round of these balls in equal shares of the round, the first on
        /// the check point at 4 s, each 2 s after it sets off.
        /// </summary>
        private void DanceTheDrum(params TaiguBallType[] balls)
        {
            // No pick or traditional rounds; drum round 1.
            Dance(SongMode.HeartBeat, 2, LogicNet.Body(b => { foreach (float f in new[] { 120f, 4f, 1f, 4f, 10f, 4f }) b.PutFloat(f); },
                b => { b.PutUShort(0); b.PutUShort(0); b.PutUShort(1); b.PutUShort(1); b.PutUShort(1); },
                b => { b.PutUShort(1); b.PutByte((byte)TraditionalType.Taigu); b.PutByte((byte)balls.Length); foreach (TaiguBallType ball in balls) b.PutByte((byte)ball); b.PutUShort(0); }),
                new RoomPlayerInfo() { m_RoleId = 1002, m_RoleName = "Bob", m_nRoleType = (byte)RoleRoomType.Dancer, m_nRolePos = 1 });
        }

        /// <summary>
        /// The room's match of that mode, song and stage danced by Tester (the player), with these
        /// other dancers, its window loaded and the download reported done.
        /// </summary>
        private void Dance(SongMode mode, int song, NetWriteBuffer stage, params RoomPlayerInfo[] others)
        {
            CommonLogicData.MainPlayer = PlayerManager.CreateLogic(new BriefAttr() { m_nRoleID = 1001, m_strRoleName = "Tester" });
            RoomWholeInfo room = new RoomWholeInfo() { m_strRoomName = "Alice_room", m_bIsHost = true };
            room.m_lstDancer.Add(new RoomPlayerInfo() { m_RoleId = 1001, m_RoleName = "Tester", m_nRoleType = (byte)RoleRoomType.Dancer });
            room.m_lstDancer.AddRange(others);
            RoomData.Serialize(room, CreateRoomType.Normal);
            RoomData.PrepareRoom(false, 1, song, mode, SongLevel.Easy, "key", stage.ToArray(), 0);
            Steps.Ticking(UIMgr.LoadMatch(stage.ToArray()));
            Assert.Equal(100, Request(GameMsgType.MSG_C2S_LoadingStartRoomProgress).GetByte());
        }

        /// <summary>
        /// The round's two balls, on the check point 4 s and 5 s into the song, each hit by the
        /// button of that index as it reaches it: both Perfect (the second half again for the
        /// second in a row), their marks on the player's row, the round reported with them; the
        /// report's room type.
        /// </summary>
        private byte HitTwoBallsInTime(UIFlag flag, string buttons, int first, int second)
        {
            string mark = "m_MatchBase/m_MarkBoard/m_MarkElems[0]/m_MarkLabel";
            Ticks(0.5f, 8);
            Press(flag, buttons + "[" + first + "]");
            Assert.Equal("750", Part<UILabel>(flag, mark).text);
            Ticks(0.5f, 2);
            Press(flag, buttons + "[" + second + "]");
            Assert.Equal("1750", Part<UILabel>(flag, mark).text);

            NetReadBuffer report = Request(GameMsgType.MSG_C2S_ReportRoundMark);
            byte roomType = report.GetByte();
            Assert.Equal(new object[] { 1, (int)BeatResultRank.Perfect, 1750u, 2, (int)BeatResultRank.Perfect, (int)BeatResultRank.Perfect },
                new object[] { (int)report.GetByte(), (int)report.GetByte(), report.GetUInt(), (int)report.GetUShort(), (int)report.GetByte(), (int)report.GetByte() });
            return roomType;
        }

        private static void Ticks(float seconds, int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Tick(seconds);
            }
        }

        /// <summary>A press on the button at the path in the shown window, as NGUI tells it.</summary>
        private static void Press(UIFlag flag, string path)
        {
            Part<MatchBeatButton>(flag, path).SendMessage("OnPress", true);
        }
    }
}
