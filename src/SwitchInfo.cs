/*
 * Holds a fixed pair of UI flags naming the window a switch leaves and the window it opens.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class SwitchInfo
{
    private UIFlag m_SwitchFrom;
    private UIFlag m_SwitchTo;

    public SwitchInfo(UIFlag switchFrom, UIFlag switchTo)
    {
        m_SwitchFrom = switchFrom;
        m_SwitchTo = switchTo;
    }

    public UIFlag From
    {
        get { return m_SwitchFrom; }
    }

    public UIFlag To
    {
        get { return m_SwitchTo; }
    }
}
