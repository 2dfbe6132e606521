/*
 * On-screen drum button for one beat type. A press forwards its type to
 * AuditionAnimation.OnDrumDown. ShowEffect and OnShowTimeHide control its hit effect, which starts
 * hidden.
 */
using UnityEngine;

public class AuditionDrumBeat : MonoBehaviour
{
    [SerializeField]
    private AuditionAnimation m_AuditionAnimation;

    /// <summary>
    /// effect
    /// </summary>
    [SerializeField]
    private GameObject m_Effect;

    /// <summary>
    /// which beat type
    /// </summary>
    [SerializeField]
    private AuditionBeatType m_BeatType = AuditionBeatType.Down;

    private void Start()
    {
        m_Effect.SetActive(false);
    }

    /// <summary>
    /// Only the press-down edge sends a beat, and release is ignored.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            m_AuditionAnimation.OnDrumDown(m_BeatType);
        }
    }

    public void ShowEffect()
    {
        // Toggling off then on restarts the effect even while it is still showing.
        m_Effect.SetActive(false);
        m_Effect.SetActive(true);
    }

    public void OnShowTimeHide()
    {
        m_Effect.SetActive(false);
    }
}
