using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Matches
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
    }
}
