using UnityEngine;

/// <summary>
/// A label of several lines: its text wraps at MaxLineWidth, and LineCount tells how many lines
/// the text takes.
/// </summary>
public class UIMultiLable : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Label = null;
    [SerializeField]
    private int m_MaxLineWidth = 0;

    private int m_LineCount;

    public string Text
    {
        get { return m_Label.text; }
        set
        {
            m_Label.lineWidth = m_MaxLineWidth;
            m_Label.text = value;
            m_LineCount = string.IsNullOrEmpty(value) ? 0 : value.Split('\n').Length;
        }
    }

    public int MaxLineWidth
    {
        get { return m_MaxLineWidth; }
        set { m_MaxLineWidth = value; }
    }

    public int LineCount
    {
        get { return m_LineCount; }
    }
}
