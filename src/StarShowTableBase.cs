using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// One table of the star show window (headline, agent, announcements, moments): StarShowCtrl keeps
/// them by TabType, shows the one whose tab is picked with its data and hides the one it leaves.
/// </summary>
public class StarShowTableBase : NetMonoBehaviour
{
    [SerializeField]
    private StarShowTabType m_TabType = StarShowTabType.None;

    public StarShowTabType TabType
    {
        get { return m_TabType; }
    }

    public virtual void OnShow(object data)
    {
    }

    public virtual void OnHide()
    {
    }
}
