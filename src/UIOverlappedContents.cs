using UnityEngine;

/// <summary>
/// Put on a widget inside a UIOverlappedGrid's page: pressing and dragging it drags the grid's
/// pages.
/// </summary>
public class UIOverlappedContents : MonoBehaviour
{
    private UIOverlappedGrid m_Grid;

    public UIOverlappedGrid Grid
    {
        get
        {
            if (m_Grid == null)
            {
                m_Grid = NGUITools.FindInParents<UIOverlappedGrid>(gameObject);
            }
            return m_Grid;
        }
        set { m_Grid = value; }
    }

    void OnPress(bool pressed)
    {
        if (enabled && Grid != null)
        {
            Grid.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && Grid != null)
        {
            Grid.Drag(delta);
        }
    }
}
