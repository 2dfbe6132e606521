using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Match
{
    public class MatchTests
    {
        // An audition round's mark: 500 plus 50 a pair of arrows, by rank, plus half again for
        // each Perfect in a row; a missed round scores nothing and ends the row.
        [Fact]
        public void AuditionRoundMarkGrowsWithThePerfectRow()
        {
            TranditionalResult result = new TranditionalResult();
            result.InitResult(130f);
            result.AddRoundCheck(0f, 2);
            Assert.Equal(900, result.LatestRoundMark.Value);
            result.AddRoundCheck(-20f, 2);
            Assert.Equal(1200, result.LatestRoundMark.Value);
            result.AddRoundCheck(100f, 2);
            Assert.Equal((int)BeatResultRank.Good, result.LatestRoundRank.Value);
            Assert.Equal(300, result.LatestRoundMark.Value);
            result.AddRoundMiss(2);
            Assert.Equal(0, result.LatestRoundMark.Value);
            Assert.Equal(0, result.ContinuousPCount.Value);
        }

        // The combo effect steps up at 5, 10, 30, 50 and 80 hits; the drum sound marks only the
        // hit that reaches a step.
        [Fact]
        public void ComboEffectStepsAtItsThresholds()
        {
            Assert.Equal(ContinuousBeatBonus.None, CRhythmMatch.CalcComboBonus_RhythmMode(4));
            Assert.Equal(ContinuousBeatBonus.Lv3, CRhythmMatch.CalcComboBonus_RhythmMode(49));
            Assert.Equal(ContinuousBeatBonus.Lv5, CRhythmMatch.CalcComboBonus_RhythmMode(80));
            Assert.Equal(ContinuousBeatBonus.Lv1, CHeartBeatMatch.CalcuTaiguComboStep(5));
            Assert.Equal(ContinuousBeatBonus.None, CHeartBeatMatch.CalcuTaiguComboStep(6));
        }

        private class TimelineProbe : MonoBehaviour
        {
            public List<string> Got = new List<string>();

            void OnPrepareDance(TimeLineElement tle) { Got.Add("Prepare"); }
            void OnStartDance(TimeLineElement tle) { Got.Add("Dance"); }
            void OnStartCountDown(TimeLineElement tle) { Got.Add(((MatchCountDown)(byte)tle.GetParamByIndex(0)).ToString()); }
        }

        // A watcher's beat-ball match: with a 2 s round and the first round at 10 s the dancers
        // line up at 2 s (four rounds ahead), dance at 6 s, Ready shows one round ahead and Go
        // 0.3 s ahead; each event comes when the song's clock reaches it, in time order.
        [Fact]
        public void MatchTimelineSendsEachEventAtItsTime()
        {
            GameObject go = new GameObject("Rainbow");
            RainbowMatch match = go.AddComponent<RainbowMatch>();
            TimelineProbe probe = go.AddComponent<TimelineProbe>();
            CMatchMarkBoard board = new GameObject("Board").AddComponent<CMatchMarkBoard>();
            typeof(CMatchMarkBoard).GetField("m_MarkElems", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(board, new CMatchMarkElem[0]);
            typeof(CMatchBase).GetField("m_MarkBoard", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(match, board);
            typeof(RainbowMatch).GetField("m_OperatorCam", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(match, new GameObject("Op").AddComponent<Camera>());
            typeof(RainbowMatch).GetField("m_EffectCam", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(match, new GameObject("Fx").AddComponent<Camera>());
            typeof(RainbowMatch).GetField("m_btnQuitRoom", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(match, new GameObject("Quit"));
            RainbowAnimation ani = go.AddComponent<RainbowAnimation>();
            typeof(RainbowMatch).GetField("m_Animation", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(match, ani);
            foreach (string field in new[] { "m_BeginPos", "m_CheckPos" })
            {
                typeof(RainbowAnimation).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ani, new GameObject(field).transform);
            }
            typeof(CMatchBallAnimation).GetField("m_Match", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ani, match);
            float bpm = RoomData.PlaySongBPM;
            try
            {
                RoomData.PlaySongBPM = 120f;
                match.StageInfo.mOffset = 10f;
                match.StageInfo.mDanceTime = 6f;
                match.StageInfo.mMatchTime = 20f;
                IEnumerator init = match.InitMatch(UIFlag.ui_rainbow, null);
                while (init.MoveNext())
                {
                }
                for (int i = 0; i < 7; i++)
                {
                    Engine.Tick(1f);
                }
                Assert.Equal(new[] { "Prepare", "Dance" }, probe.Got);
                for (int i = 0; i < 3; i++)
                {
                    Engine.Tick(1f);
                }
                Assert.Equal(new[] { "Prepare", "Dance", "Ready", "Go" }, probe.Got);
            }
            finally
            {
                RoomData.PlaySongBPM = bpm;
                Object.DestroyImmediate(go);
                Object.DestroyImmediate(board.gameObject);
            }
        }

        // The stage's common part: BPM, offset, ball speed, dance and match times.
        private static NetWriteBuffer Stage(float bpm, float offset, float kSpeed, float danceTime, float matchTime)
        {
            NetWriteBuffer stage = new NetWriteBuffer();
            foreach (float f in new[] { bpm, offset, kSpeed, danceTime, matchTime })
            {
                stage.PutFloat(f);
            }
            return stage;
        }

        // The room's match window is shown with the prepare message's stage bytes (UIMgr.LoadMatch)
        // and its match plays them: the time left counts down from the stage's match time, and the
        // match ends there, not before.
        [Fact]
        public void TheMatchWindowPlaysItsStageUntilTheStagesMatchTime()
        {
            TestWindows.Install();
            float bpm = RoomData.PlaySongBPM;
            try
            {
                NetWriteBuffer stage = Stage(120f, 4f, 1f, 4f, 10f);
                stage.PutUShort(1);
                stage.PutByte(1);
                stage.PutByte((byte)RainbowBallType.Red);
                stage.PutUShort(0);
                IEnumerator load = UIMgr.LoadMatch(stage.ToArray());
                while (load.MoveNext())
                {
                    Engine.Tick(0.01f);
                }
                Engine.Tick(0f);
                Transform window = UIMgr.GetUIWnd(UIFlag.ui_rainbow).transform;
                RainbowMatch match = window.GetComponentInChildren<RainbowMatch>();
                UILabel seconds = window.Find("m_MatchBase/m_TopInfo/m_LabelSec").GetComponent<UILabel>();
                Assert.Equal("10", seconds.text);
                Engine.Tick(9.5f);
                Assert.Equal("01", seconds.text);
                Assert.True(match.MatchOpen);
                Engine.Tick(1f);
                Assert.Equal("00", seconds.text);
                Assert.False(match.MatchOpen);
            }
            finally
            {
                RoomData.PlaySongBPM = bpm;
                TestWindows.PutAway();
            }
        }

        // The stage reader: the BPM becomes the room's song BPM; a round is empty when no slot holds
        // a ball (None and Max are none); rounds and show times come in order; a stage read again
        // replaces the one before; the audition's rounds are numbered from 1.
        [Fact]
        public void StageBytesGiveTheTimesTheBpmAndTheRoundsInOrder()
        {
            float bpm = RoomData.PlaySongBPM;
            try
            {
                NetWriteBuffer stage = Stage(100f, 8f, 2f, 6f, 30f);
                stage.PutUShort(2);
                stage.PutByte(2);
                stage.PutByte((byte)RainbowBallType.None);
                stage.PutByte((byte)RainbowBallType.Max);
                stage.PutByte(1);
                stage.PutByte((byte)RainbowBallType.RB);
                stage.PutUShort(1);
                stage.PutUShort(3);
                stage.PutUShort(4);
                CRainbowStageInfo info = new CRainbowStageInfo();
                info.Load(stage.ToArray());
                info.Load(stage.ToArray());
                Assert.Equal(100f, RoomData.PlaySongBPM);
                Assert.Equal(2.4f, info.RoundTime, 3);
                Assert.Equal(new[] { 8f, 2f, 6f, 30f }, new[] { info.mOffset, info.mKSpeed, info.mDanceTime, info.mMatchTime });
                Assert.Equal(2, info.RoundInfoList.Count);
                Assert.True(info.RoundInfoList[0].m_bAllEmpty);
                Assert.Equal(2, info.RoundInfoList[0].BallList.Count);
                Assert.False(info.RoundInfoList[1].m_bAllEmpty);
                Assert.Equal(RainbowBallType.RB, info.RoundInfoList[1].BallList[0]);
                Assert.Single(info.ShowTimeList);
                Assert.Equal(3, info.ShowTimeList[0].BeginTime);
                Assert.Equal(4, info.ShowTimeList[0].EndTime);

                stage = Stage(100f, 8f, 1f, 6f, 30f);
                stage.PutUShort(2);
                stage.PutByte(0);
                stage.PutByte(1);
                stage.PutByte((byte)AuditionBallType.Left);
                stage.PutUShort(0);
                AuditionStageInfo audition = new AuditionStageInfo();
                audition.Load(stage.ToArray());
                Assert.True(audition.GetRoundInfoByIndex(1).m_bAllEmpty);
                Assert.Equal(AuditionBallType.Left, audition.GetRoundInfoByIndex(2).BallList[0].m_BallType);
                Assert.Null(audition.GetRoundInfoByIndex(3));
            }
            finally
            {
                RoomData.PlaySongBPM = bpm;
            }
        }

        // Audition arrows come from keypad digits: 2/4/6/8 plain, the corners super, anything else
        // none, and none is not a valid ball.
        [Fact]
        public void AuditionKeypadDigitsGiveBallTypes()
        {
            Assert.Equal(AuditionBallType.Up, CAuditionBallType.GetBallType(8));
            Assert.Equal(AuditionBallType.SuperLeft, CAuditionBallType.GetBallType(3));
            Assert.Equal(AuditionBallType.None, CAuditionBallType.GetBallType(5));
            Assert.False(CAuditionBallType.IsValid(CAuditionBallType.GetBallType(0)));
            Assert.True(CAuditionBallType.IsValid(AuditionBallType.SuperUp));
        }
    }
}
