// Stand-in for NGUI's UIInput: a text field over a label. It keeps the text (shown on the label,
// or defaultText when empty), whether it has the focus, and passes a submitted text to onSubmit.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate void OnSubmit(string inputString);

    public UILabel label;
    public bool isPassword;
    public OnSubmit onSubmit;
    public bool selected;
    private string m_Text = "";
    private string m_DefaultText = "";

    public string text
    {
        get { return m_Text; }
        set
        {
            m_Text = value ?? "";
            UpdateLabel();
        }
    }

    public string defaultText
    {
        get { return m_DefaultText; }
        set
        {
            m_DefaultText = value;
            UpdateLabel();
        }
    }

    public int curCharCount
    {
        get { return m_Text.Length; }
    }

    public void ResetLabelPosX(float x)
    {
        if (label != null)
        {
            Vector3 pos = label.cachedTransform.localPosition;
            label.cachedTransform.localPosition = new Vector3(x, pos.y, pos.z);
        }
    }

    /// <summary>Typed characters: a backspace takes one off, a new line submits the text.</summary>
    private void OnInput(string input)
    {
        foreach (char c in input)
        {
            if (c == '\b')
            {
                text = m_Text.Length == 0 ? m_Text : m_Text.Substring(0, m_Text.Length - 1);
            }
            else if (c == '\n' || c == '\r')
            {
                if (onSubmit != null)
                {
                    onSubmit(m_Text);
                }
            }
            else
            {
                text = m_Text + c;
            }
        }
    }

    /// <summary>A text put at the end, as the chat window puts an emoticon's code.</summary>
    private void Append(string input)
    {
        text = m_Text + input;
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = m_Text.Length == 0 ? m_DefaultText : (isPassword ? new string('*', m_Text.Length) : m_Text);
        }
    }
}
