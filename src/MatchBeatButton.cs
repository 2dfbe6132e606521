using UnityEngine;

/// <summary>
/// A press button of a ball stage (a beat-ball colour, a drum side): its press down tells the
/// stage's animation the button's press type, a RainbowBeatType or TaiguBeatType value.
/// </summary>
public class MatchBeatButton : MonoBehaviour
{
    [SerializeField]
    private CMatchBallAnimation m_Animation;

    [SerializeField]
    private byte m_BeatType;

    /// <summary>
    /// Acts only on the press-down event, so one tap is judged once.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            m_Animation.OnBeatDown(m_BeatType);
        }
    }
}
