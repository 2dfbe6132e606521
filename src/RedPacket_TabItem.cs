using UnityEngine;

/// <summary>
/// A tab of the red packet window; checking it opens its page through its checkbox.
/// </summary>
public class RedPacket_TabItem : MonoBehaviour
{
    [SerializeField]
    private UICheckbox m_Checkbox = null;

    public bool Checked
    {
        set
        {
            if (m_Checkbox != null)
            {
                m_Checkbox.isChecked = value;
            }
        }
    }
}
