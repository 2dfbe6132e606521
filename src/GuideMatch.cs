using System.Collections;
using UnityEngine;

/// <summary>
/// The drum tutorial's three rounds, one after another: a round the player misses is played again,
/// a round done leads to the next, after a short pause.
/// </summary>
public class GuideMatch : MonoBehaviour
{
    private const int RoundCount = 3;
    private const float RoundPause = 1f;

    [SerializeField]
    private GuideAnimation m_Animation = null;

    private int m_Round;

    void Start()
    {
        m_Animation.OnMatchPrepare();
        StartRound(1);
    }

    public IEnumerator PlayerMiss()
    {
        yield return new WaitForSeconds(RoundPause);
        StartRound(m_Round);
    }

    public IEnumerator PlayerDone()
    {
        yield return new WaitForSeconds(RoundPause);
        if (m_Round < RoundCount)
        {
            StartRound(m_Round + 1);
        }
    }

    private void StartRound(int round)
    {
        m_Round = round;
        if (round == 1)
        {
            m_Animation.FirstRound();
        }
        else if (round == 2)
        {
            m_Animation.SecondRound();
        }
        else
        {
            m_Animation.ThirdRound();
        }
    }
}
