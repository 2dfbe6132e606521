using UnityEngine;

/// <summary>
/// The animation an item plays while the bag is being arranged: Play starts its tweens from the
/// beginning, Stop cancels them.
/// </summary>
public class ArrangeTween : MonoBehaviour
{
    [SerializeField]
    private UITweener[] m_Tweens = null;

    public void Play()
    {
        foreach (UITweener tween in m_Tweens)
        {
            tween.Reset();
            tween.Play(true);
        }
    }

    public void Stop()
    {
        foreach (UITweener tween in m_Tweens)
        {
            tween.Reset();
            tween.enabled = false;
        }
    }
}
