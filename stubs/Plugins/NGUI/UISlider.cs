// Stand-in for NGUI's UISlider: keeps its value, 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    private float m_Value = 1f;

    public float sliderValue
    {
        get { return m_Value; }
        set { m_Value = Mathf.Clamp01(value); }
    }
}
