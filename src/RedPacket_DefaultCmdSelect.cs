/*
 * One selectable row in the preset command list. InitData shows the command text and attaches the
 * row's checkbox to the shared radio group. A click copies the label text into the target input
 * and collapses the dropdown: it hides the radio root, zeroes the arrow rotation, and hides the
 * background and blocking objects.
 */
using UnityEngine;

public class RedPacket_DefaultCmdSelect : DragpanelItem
{
    [SerializeField]
    private UILabel m_Label;
    [SerializeField]
    private UICheckboxExtern m_Checkebox;

    private Transform m_RadioButtonRoot;
    private UIInput m_Target;
    private Transform m_Arrow;
    private GameObject m_Background;
    private GameObject m_Blocking;

    public void InitData(string text, Transform root, UIInput target, Transform arrow, GameObject background, GameObject blocking)
    {
        UIUtils.LabelShow(m_Label, text);
        if (m_Checkebox != null)
        {
            // The root is cleared, the check is dropped instantly, and then the root is set again,
            // so a row reused from the cache joins the group unchecked.
            m_Checkebox.radioButtonRoot = null;
            m_Checkebox.CheckedInstantly = false;
            m_Checkebox.radioButtonRoot = root;
        }

        m_RadioButtonRoot = root;
        m_Target = target;
        m_Arrow = arrow;

        m_Background = background;
        m_Blocking = blocking;
    }

    private void OnClickItem()
    {
        if(m_Target != null && m_Label != null)
        {
            m_Target.text = m_Label.text;
        }

        if(m_RadioButtonRoot != null)
        {
            m_RadioButtonRoot.gameObject.SetActive(false);
        }

        if (m_Arrow != null)
        {
            m_Arrow.localRotation = Quaternion.Euler(0, 0, 0);
        }

        UIUtils.SetActive(m_Background, false);
        UIUtils.SetActive(m_Blocking, false);
    }
}
