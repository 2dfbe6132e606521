using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// The balls of the beat-ball stage; RainbowMatch sets their speed from the distance to the check
/// point and steps them each frame of the match. Each OnRoundBar event begins a round, counted
/// from 1 at the stage's offset, and each OnRoundBall event puts a ball of its colour on the
/// track in that round, judged by the press of its colour (RainbowBeatType, the same bits); each
/// judged ball's mark goes to the match, and the round's marks and ranks with its key ball.
/// During a long empty stretch (OnHideUIBegin to OnHideUIEnd) the ball track is hidden.
/// </summary>
public class RainbowAnimation : CMatchBallAnimation
{
    [SerializeField]
    private GameObject m_TrackUI;

    [SerializeField]
    private RainbowSound m_Sound;

    private int mRound;

    private void OnRoundBar(TimeLineElement tle)
    {
        // A bar sets off a ball's travel ahead of its round's first beat; the lead-in bars come
        // before the first round.
        CMatchStageInfo stage = m_Match.StageInfo;
        mRound = Mathf.RoundToInt((tle.m_Time + stage.RoundTime / stage.mKSpeed - stage.mOffset) / stage.RoundTime) + 1;
    }

    private void OnRoundBall(TimeLineElement tle)
    {
        RainbowBallType type = (RainbowBallType)tle.GetParamByIndex(0);
        bool keyBall = (bool)tle.GetParamByIndex(1);
        Debug.Log("RainbowAnimation: ball " + type + (keyBall ? ", the round's key ball" : string.Empty));
        GameObject ball = AddBall((byte)type, (byte)type, mRound, keyBall);
        if (ball != null)
        {
            ball.name = type.ToString();
        }
    }

    private void OnBallJudged(Ball ball)
    {
        RainbowMatch match = (RainbowMatch)m_Match;
        match.HandleBeatMark(ball.Round, BeatMark, Combo);
        m_Sound.OnBeatResult((BeatResultRank)ball.Rank.Value, (RainbowBallType)ball.Type);
        if (ball.KeyBall)
        {
            match.HandleRoundMark(ball.Round, RoundMark, ball.Rank, RoundRank);
        }
    }

    private void OnHideUIBegin(TimeLineElement tle)
    {
        if (m_TrackUI != null)
        {
            m_TrackUI.SetActive(false);
        }
    }

    private void OnHideUIEnd(TimeLineElement tle)
    {
        if (m_TrackUI != null)
        {
            m_TrackUI.SetActive(true);
        }
    }
}
