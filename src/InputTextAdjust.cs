/*
 * Snaps the scroll bar to 1 whenever its alpha is above 0 and to 0 otherwise, rechecked on each
 * alpha change and input change.
 */
using UnityEngine;

public class InputTextAdjust : MonoBehaviour
{
    [SerializeField]
    private UIScrollBar m_ScrollBar = null;

    void Awake()
    {
        m_ScrollBar.onAlphaChange = (scrollbar)=>
        {
            AdjustPanelPosition();
        };
    }

    void OnInputChanged(UIInput input)
    {
        AdjustPanelPosition();
    }

    void AdjustPanelPosition()
    {
        if ( m_ScrollBar.alpha > 0f )
            m_ScrollBar.scrollValue = 1f;
        else
            m_ScrollBar.scrollValue = 0f;
    }
}
