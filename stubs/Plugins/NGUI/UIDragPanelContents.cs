// Stand-in for NGUI's UIDragPanelContents: put on a widget inside a draggable panel, it passes
// the drags on that widget to the panel.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    private void OnDrag(Vector2 delta)
    {
        if (draggablePanel != null)
        {
            draggablePanel.MoveRelative(Vector3.Scale(delta, draggablePanel.scale), true);
        }
    }

    private void OnPress(bool pressed)
    {
        if (draggablePanel != null && !pressed)
        {
            draggablePanel.DragFinished();
        }
    }
}
