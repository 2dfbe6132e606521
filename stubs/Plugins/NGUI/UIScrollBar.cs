// Stand-in for NGUI's UIScrollBar: keeps its value (0 to 1) and alpha, and tells its listeners
// when either changes.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);

    public OnScrollBarChange onChange;
    public OnScrollBarChange onAlphaChange;
    private float m_Value;
    private float m_Alpha = 1f;

    public float scrollValue
    {
        get { return m_Value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v != m_Value)
            {
                m_Value = v;
                if (onChange != null)
                {
                    onChange(this);
                }
            }
        }
    }

    public float alpha
    {
        get { return m_Alpha; }
        set
        {
            if (value != m_Alpha)
            {
                // The alpha is only stored here, unlike in NGUI, whose scroll bar also sets it on
                // its foreground and background sprites.
                m_Alpha = value;
                if (onAlphaChange != null)
                {
                    onAlphaChange(this);
                }
            }
        }
    }
}
