using UnityEngine;

/// <summary>
/// A progress bar with its "value/max" label. Added progress wraps past the maximum, starting the
/// bar again from the rest.
/// </summary>
public class UIProgressWithText : MonoBehaviour
{
    [SerializeField]
    private UISlider m_Slider = null;
    [SerializeField]
    private UILabel m_LblProgress = null;

    private uint m_Value;
    private uint m_Max;

    public void InitProgress(uint value, uint max)
    {
        m_Max = max;
        m_Value = max > 0 ? value % max : value;
        Refresh();
    }

    public void AddProgress(uint add)
    {
        InitProgress(m_Value + add, m_Max);
    }

    private void Refresh()
    {
        if (m_Slider != null)
        {
            m_Slider.sliderValue = m_Max > 0 ? (float)m_Value / m_Max : 0f;
        }
        if (m_LblProgress != null)
        {
            m_LblProgress.text = m_Value + "/" + m_Max;
        }
    }
}
