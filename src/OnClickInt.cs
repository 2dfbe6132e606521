using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// A button that reports its own number when clicked: the owner sets Param and m_OnClick.
/// </summary>
public class OnClickInt : MonoBehaviour
{
    public Callback<int> m_OnClick = null;

    public int Param = 0;

    void OnClick()
    {
        if (m_OnClick != null)
        {
            m_OnClick(Param);
        }
    }
}
