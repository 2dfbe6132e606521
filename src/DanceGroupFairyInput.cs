using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 输入框: a title, a line of text and an input; the confirm button hands the input to the
/// callback given to ShowInput.
/// </summary>
public class DanceGroupFairyInput : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblTitle = null;
    [SerializeField]
    private UILabel m_LblContent = null;
    [SerializeField]
    private UIInput m_Input = null;

    private Callback<string> m_OnInput;

    public void ShowInput(string title, string content, string defaultText, Callback<string> onInput)
    {
        m_OnInput = onInput;
        if (m_LblTitle != null)
        {
            m_LblTitle.text = title;
        }
        if (m_LblContent != null)
        {
            m_LblContent.text = content;
        }
        if (m_Input != null)
        {
            m_Input.text = "";
            m_Input.defaultText = defaultText;
        }
        gameObject.SetActive(true);
    }

    private void OnClickOK()
    {
        if (m_OnInput != null)
        {
            m_OnInput(m_Input != null ? m_Input.text : "");
        }
    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
