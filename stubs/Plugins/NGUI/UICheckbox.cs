// Stand-in for NGUI's UICheckbox: keeps its checked state, which a click turns over (a box of a
// radio group it checks); checking one of a radio group (the checkboxes under radioButtonRoot)
// unchecks the others.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public Transform radioButtonRoot;
    private bool m_Checked;

    public bool isChecked
    {
        get { return m_Checked; }
        set
        {
            if (value && radioButtonRoot != null)
            {
                foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
                {
                    if (other != this && other.radioButtonRoot == radioButtonRoot)
                    {
                        other.m_Checked = false;
                    }
                }
            }
            m_Checked = value;
        }
    }

    private void OnClick()
    {
        isChecked = radioButtonRoot != null || !isChecked;
    }
}
