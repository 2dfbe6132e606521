/*
 * Byte codes for a challenge: how it ended (Success = 0, the rest failures), each storey's
 * progress, whether it is scored by total score or perfect count, and which ranking applies.
 */
namespace PrideLor.Client.Common
{
    public enum ChallengeEndRes : byte
    {
        Success = 0,            //胜利
        ChallengeClose = 1,     //失败;挑战关闭.
        KickOutGroup = 2,       //失败;被逐出.
        GroupRemoved = 3,       //失败;队伍被淘汰.
    }

    public enum ChallengeStoreyState : byte
    {
        NotStart = 0,
        Challenging = 1,
        Finish = 2,
    }

    public enum ChallengeType : byte
    {
        TotalScore = 0,
        PerfectCount = 1,
    }

    public enum ChallengeRankType : byte
    {
        ScoreRank = 0,
        InspireRank = 1,
    }
}
