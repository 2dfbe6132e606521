using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// One tab button of the star show window: it shows whether it is the open tab and whether its
/// table has something new, and a click asks the window to open its table.
/// </summary>
public class StarShowTabItem : MonoBehaviour
{
    [SerializeField]
    private StarShowTabType m_TabType = StarShowTabType.None;
    [SerializeField]
    private GameObject m_GoChecked = null;
    [SerializeField]
    private GameObject m_GoTips = null;

    public StarShowTabType TabType
    {
        get { return m_TabType; }
    }

    public void SetState(bool isChecked)
    {
        if (m_GoChecked != null)
        {
            m_GoChecked.SetActive(isChecked);
        }
    }

    public void SetTips(bool isShow)
    {
        if (m_GoTips != null)
        {
            m_GoTips.SetActive(isShow);
        }
    }

    void OnClick()
    {
        StarShowCtrl ctrl = GetComponentInParent<StarShowCtrl>();
        if (ctrl != null)
        {
            ctrl.OnCheckTab(m_TabType);
        }
    }
}
