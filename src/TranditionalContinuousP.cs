using UnityEngine;

/// <summary>
/// The streak counter of consecutive perfect beats: shows the count and plays its effect.
/// </summary>
public class TranditionalContinuousP : MonoBehaviour
{
    [SerializeField]
    private CSpriteNumber m_Count;
    [SerializeField]
    private Animation m_Effect;

    public void ChangeCount(int count)
    {
        if (m_Count != null)
        {
            m_Count.SetScore(count);
        }
    }

    public void PlayEffect()
    {
        if (m_Effect != null)
        {
            m_Effect.Play();
        }
    }

    public void StopEffect()
    {
        if (m_Effect != null)
        {
            m_Effect.Stop();
        }
    }
}
