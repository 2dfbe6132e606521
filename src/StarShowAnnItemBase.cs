/*
 * Base for a draggable list item that marks an announcement entry by type and lock state.
 * SetAnnType and SetTitle each keep active only the array slot whose index equals the numeric
 * value of the type. IsLockAnn shows one of two objects for the lock state.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class StarShowAnnItemBase : DragpanelItem
{
    [SerializeField]
    private GameObject[] m_GoAnnTypeArr;

    [SerializeField]
    private UILabel[] m_lbTitleArr;

    [SerializeField]
    private GameObject m_GoLockedAnn;

    [SerializeField]
    private GameObject m_GoUnLockedAnn;

    private bool m_IsLockAnn;

    protected bool IsLockAnn
    {
        get { return m_IsLockAnn; }
        // Setting the value shows the locked object and hides the unlocked one, or the reverse,
        // before storing it; null objects are skipped.
        set 
        {
            if (m_GoLockedAnn != null)
            {
                m_GoLockedAnn.SetActive(value);
            }
            if (m_GoUnLockedAnn != null)
            {
                m_GoUnLockedAnn.SetActive(!(value));
            }
            m_IsLockAnn = value;
        }
    }

    protected void SetTitle(string title,StarShowAnnType type)
    {
        if (m_lbTitleArr != null)
        {
            for (int i = 0; i < m_lbTitleArr.Length; i++)
            {
                if (m_lbTitleArr[i] != null)
                {
                    // Only the label at index (byte)type stays active, so a type of value 1 keeps
                    // label 1 and gives it the title; a value past the array end hides every label
                    // and sets no text.
                    m_lbTitleArr[i].gameObject.SetActive(((byte)type) == i);
                    if (m_lbTitleArr[i].gameObject.activeSelf)
                    {
                        m_lbTitleArr[i].text = title;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置类型
    /// </summary>
    protected void SetAnnType(StarShowAnnType type)
    {
        if (m_GoAnnTypeArr != null)
        {
            GameObject go=null;
            for (int i = 0; i < m_GoAnnTypeArr.Length; i++)
            {
                go=m_GoAnnTypeArr[i];
                if (go != null)
                {
                    go.SetActive(((byte)type) == i);
                }
            }
        }
    }
}
