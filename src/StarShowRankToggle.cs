/*
 * A two-state visual switch that can show one of two GameObjects, move a target between two local
 * positions, or do both at once. Start applies the serialized initial state, and callers change
 * the state later through Toggle. Each part is optional and is skipped when it is not configured.
 */
using UnityEngine;

public class StarShowRankToggle : MonoBehaviour
{
    /// <summary>
    /// 第一种Toggle---打开节点，关闭节点
    /// </summary>
    [System.Serializable]
    private class ToggleGameObject
    {
        [SerializeField]
        private GameObject m_CheckObj = null;
        [SerializeField]
        private GameObject m_UncheckObj = null;
        /// <summary>
        /// 选择或反选按钮
        /// </summary>
        public void Toggle(bool isChecked)
        {
            if (m_CheckObj != null)
            {
                m_CheckObj.SetActive(isChecked);
            }
            if (m_UncheckObj != null)
            {
                m_UncheckObj.SetActive(!isChecked);
            }
        }
    }
    /// <summary>
    /// 第二种Toggle---节点位置
    /// </summary>
    [System.Serializable]
    private class TogglePos
    {
        [SerializeField]
        private GameObject m_Target = null;
        [SerializeField]
        private Vector3 m_CheckPos = Vector3.zero;
        [SerializeField]
        private Vector3 m_UncheckPos = Vector3.zero;
        /// <summary>
        /// 选择或反选按钮
        /// </summary>
        public void Toggle(bool isChecked)
        {
            if (m_Target != null)
            {
                // Both positions default to zero, so a target whose positions are left unset is
                // moved to its parent's origin.
                m_Target.transform.localPosition = isChecked ? m_CheckPos : m_UncheckPos;
            }
        }
    }

    [SerializeField]
    private ToggleGameObject m_ToggleObj = null;

    [SerializeField]
    private TogglePos m_TogglePos = null;

    /// <summary>
    /// Read only in Start; Toggle does not store its argument here, so this field does not track
    /// later state changes.
    /// </summary>
    [SerializeField]
    bool m_Checked = false;

    void Start()
    {
        Toggle(m_Checked);
    }

    /// <summary>
    /// Does not compare against the current state, so calling it repeatedly with the same value
    /// simply reapplies it.
    /// </summary>
    public void Toggle(bool isChecked)
    {
        if (m_ToggleObj != null)
        {
            m_ToggleObj.Toggle(isChecked);
        }
        if (m_TogglePos != null)
        {
            m_TogglePos.Toggle(isChecked);
        }
    }
}
