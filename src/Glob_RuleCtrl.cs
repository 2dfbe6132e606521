/*
 * A scrollable rule-text popup. SetRule fills the text, resets the scroll and leaves the object
 * hidden, so the caller must activate it separately. The close button runs the hide callback
 * first, then resets the scroll and hides the popup.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class Glob_RuleCtrl : MonoBehaviour
{
    /// <summary>
    /// 规则文本
    /// </summary>
    [SerializeField]
    UILabel m_LblRule = null;

    /// <summary>
    /// 控制文本的拖拽控件
    /// </summary>
    [SerializeField]
    UIDraggablePanel m_DragPanel = null;

    /// <summary>
    /// Replaced, not added to, by each SetOnHide call.
    /// </summary>
    Callback m_OnHideCallBack = null;

    public void SetRule(string content)
    {
        if(m_LblRule != null)
            m_LblRule.text = content;

        if(m_DragPanel != null)
            m_DragPanel.ResetPosition();

        // Setting the rule also hides the popup.
        gameObject.SetActive(false);
    }

    public void SetOnHide(Callback onHide)
    {
        m_OnHideCallBack = onHide;
    }

    void OnClickCloseBtn()
    {
        if (m_OnHideCallBack != null)
        {
            m_OnHideCallBack();
        }

        // Resetting on close means the next opening starts from the panel's reset position.
        m_DragPanel.ResetPosition();

        gameObject.SetActive(false);
    }
}
