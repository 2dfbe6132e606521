using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// An on/off button: a click flips its state, shows the matching mark and tells the handler
/// given to Init.
/// </summary>
public class UIToggleEx : MonoBehaviour
{
    [SerializeField]
    private GameObject m_OnMark;

    private bool m_IsOn;
    private Callback<bool> m_OnChange;

    public void Init(bool isOn, Callback<bool> onChange)
    {
        m_OnChange = onChange;
        SetState(isOn);
    }

    void OnClick()
    {
        SetState(!m_IsOn);
        if (m_OnChange != null)
        {
            m_OnChange(m_IsOn);
        }
    }

    private void SetState(bool isOn)
    {
        m_IsOn = isOn;
        if (m_OnMark != null)
        {
            m_OnMark.SetActive(isOn);
        }
    }
}
