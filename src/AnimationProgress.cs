using UnityEngine;

/// <summary>
/// An animation that follows a loading progress (0-100): PlayToProgress sets the point to run to,
/// and it plays on until it gets there.
/// </summary>
public class AnimationProgress : MonoBehaviour
{
    [SerializeField]
    private float m_Speed = 100f;   // progress points a second

    private float m_Current;
    private float m_Target;

    public bool IsPlaying
    {
        get { return m_Current < m_Target; }
    }

    public void InitAniProgress()
    {
        m_Current = 0f;
        m_Target = 0f;
    }

    public void PlayToProgress(byte nProgress)
    {
        m_Target = Mathf.Max(m_Target, nProgress);
    }

    public void ResetProgress()
    {
        InitAniProgress();
    }

    void Update()
    {
        if (IsPlaying)
        {
            m_Current = Mathf.Min(m_Target, m_Current + m_Speed * Time.deltaTime);
        }
    }
}
