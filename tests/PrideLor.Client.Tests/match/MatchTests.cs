using PrideLor.Client.Common;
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
    }
}
