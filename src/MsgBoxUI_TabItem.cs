/*
 * Controls one message box tab: its checked highlight and a badge showing the new-message count.
 */
using UnityEngine;

public class MsgBoxUI_TabItem : MonoBehaviour
{
    [SerializeField]
    private UICheckboxExtern m_checkboxEx = null;
    [SerializeField]
    private GameObject m_objNewMsgCount = null;
    [SerializeField]
    private UILabel m_txtNewMsgCount = null;

    public void EnableLight(bool isEnable)
    {
        m_checkboxEx.CheckedInstantly = isEnable;
    }

    public void SetNewMsgCount(int nCount)
    {
        // Zero hides the badge; any other value is shown as text.
        if (nCount == 0)
        {
            m_objNewMsgCount.SetActive(false);
        }
        else
        {
            m_txtNewMsgCount.text = nCount.ToString();
            m_objNewMsgCount.SetActive(true);
        }
    }
}
