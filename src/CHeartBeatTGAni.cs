using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// The drum section's balls of the heart beat stage. CHeartBeatMatch sets the ball speed from the
/// distance to the check point and steps it each frame; each OnRoundBall event puts a ball of its
/// type on the track in its round, judged by the drum's press of its side (a red ball Left, a blue
/// one Right, the others both, LRMix); each judged ball's mark goes to the match, and the round's
/// marks and ranks with its key ball.
/// </summary>
public class CHeartBeatTGAni : CMatchBallAnimation
{
    [SerializeField]
    private CTaiguSound m_Sound;

    private void OnRoundBall(TimeLineElement tle)
    {
        TaiguBallType type = (TaiguBallType)tle.GetParamByIndex(0);
        bool keyBall = (bool)tle.GetParamByIndex(1);
        TaiguBeatType press = type == TaiguBallType.Red ? TaiguBeatType.Left : type == TaiguBallType.Blue ? TaiguBeatType.Right : TaiguBeatType.LRMix;
        Debug.Log("CHeartBeatTGAni: ball " + type + (keyBall ? ", the round's key ball" : string.Empty));
        GameObject ball = AddBall((byte)type, (byte)press, (int)tle.GetParamByIndex(2), keyBall);
        if (ball != null)
        {
            ball.name = type.ToString();
        }
    }

    private void OnBallJudged(Ball ball)
    {
        CHeartBeatMatch match = (CHeartBeatMatch)m_Match;
        match.HandleBeatMark(ball.Round, BeatMark, Combo);
        m_Sound.OnBeatResult((BeatResultRank)ball.Rank.Value, (TaiguBallType)ball.Type);
        if (ball.KeyBall)
        {
            match.HandleRoundMarkTG(ball.Round, RoundMark, ball.Rank, RoundRank);
        }
    }
}
