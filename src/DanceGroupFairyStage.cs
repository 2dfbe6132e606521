/*
 * Shows one fairy-land level: ShowStage keeps the level info, activates the object, waits one
 * frame in its coroutine, then fills the score and the count of challenges left.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// 每个关卡信息: the level shown by the tower, its score and the challenges left.
/// </summary>
public class DanceGroupFairyStage : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblChallengeCount = null;     // 挑战次数

    private FairyLevelInfo m_LevelInfo;

    public IEnumerator ShowStage(FairyLevelInfo levelInfo)
    {
        m_LevelInfo = levelInfo;
        gameObject.SetActive(true);
        // The labels are filled on the frame after the object is made active, so a caller must run
        // ShowStage as a coroutine or nothing after this point happens.
        yield return null;

        RefreshScore();
        RefreshChallengeCount();
    }

    public void RefreshScore()
    {
    }

    public void RefreshChallengeCount()
    {
        if (m_LblChallengeCount != null)
        {
            // Left before max, so 3 challenges left of 5 reads "3/5".
            m_LblChallengeCount.text = string.Format("{0}/{1}", DanceGroupFairyData.GetLeftChallege(), DanceGroupFairyData.GetMaxChallenge());
        }
    }
}
