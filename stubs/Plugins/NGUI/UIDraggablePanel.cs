// Stand-in for NGUI's UIDraggablePanel: scrolls the contents of its panel. A move shifts the
// panel's transform one way and its clip rectangle the other, so the contents move inside the
// clip; the bounds of the widgets under it keep them within the clip on the axes that scale
// allows.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public Vector3 scale = new Vector3(1f, 0f, 0f);
    public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;
    public OnDragFinished onDragFinished;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public bool shouldMoveHorizontally
    {
        get { return Bounds().width > panel.clipRange.z; }
    }

    public bool shouldMoveVertically
    {
        get { return Bounds().height > panel.clipRange.w; }
    }

    public void DisableSpring()
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }
    }

    public void MoveRelative(Vector3 relative)
    {
        MoveRelative(relative, true);
    }

    public void MoveRelative(Vector3 relative, bool updateScrollbars)
    {
        cachedTransform.localPosition += relative;
        Vector4 clip = panel.clipRange;
        clip.x -= relative.x;
        clip.y -= relative.y;
        panel.clipRange = clip;
        if (updateScrollbars)
        {
            UpdateScrollbars();
        }
    }

    /// <summary>Moves so that the point dest comes to the point dock (both in world space).</summary>
    public void JumpToDestPosition(Vector3 dest, Vector3 dock)
    {
        DisableSpring();
        MoveRelative(cachedTransform.InverseTransformPoint(dock) - cachedTransform.InverseTransformPoint(dest), true);
        RestrictWithinBounds(true);
    }

    /// <summary>Brings the contents' top left corner to the clip's top left corner.</summary>
    public void ResetPosition()
    {
        DisableSpring();
        Rect bounds = Bounds();
        Rect clip = Clip();
        Vector3 relative = new Vector3(clip.x - bounds.x, Top(clip) - Top(bounds), 0f);
        MoveRelative(Vector3.Scale(relative, Axes()), true);
    }

    /// <summary>Moves the contents back within the clip, at once or by a spring; true if they were outside.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Rect bounds = Bounds();
        Rect clip = Clip();
        Vector3 offset = new Vector3(Constrain(bounds.x, bounds.width, clip.x, clip.width, true),
            Constrain(bounds.y, bounds.height, clip.y, clip.height, false), 0f);
        offset = Vector3.Scale(offset, Axes());
        if (offset.sqrMagnitude < 0.0001f)
        {
            return false;
        }
        if (instant)
        {
            MoveRelative(offset, true);
        }
        else
        {
            SpringPanel.Begin(gameObject, cachedTransform.localPosition + offset, 13f);
        }
        return true;
    }

    /// <summary>Contents smaller than the clip keep to its top left; larger ones may not leave a gap at either end.</summary>
    private static float Constrain(float min, float size, float clipMin, float clipSize, bool horizontal)
    {
        float max = min + size;
        float clipMax = clipMin + clipSize;
        if (size <= clipSize)
        {
            return horizontal ? clipMin - min : clipMax - max;
        }
        if (min > clipMin)
        {
            return clipMin - min;
        }
        return max < clipMax ? clipMax - max : 0f;
    }

    private static float Top(Rect rect)
    {
        return rect.y + rect.height;
    }

    private Vector3 Axes()
    {
        return new Vector3(scale.x == 0f ? 0f : 1f, scale.y == 0f ? 0f : 1f, 0f);
    }

    private Rect Clip()
    {
        Vector4 clip = panel.clipRange;
        return new Rect(clip.x - clip.z * 0.5f, clip.y - clip.w * 0.5f, clip.z, clip.w);
    }

    private Rect Bounds()
    {
        return NGUIMath.CalculateRelativeWidgetBounds(cachedTransform);
    }

    private void UpdateScrollbars()
    {
        Rect bounds = Bounds();
        Rect clip = Clip();
        if (horizontalScrollBar != null && bounds.width > clip.width)
        {
            horizontalScrollBar.scrollValue = (clip.x - bounds.x) / (bounds.width - clip.width);
        }
        if (verticalScrollBar != null && bounds.height > clip.height)
        {
            verticalScrollBar.scrollValue = (Top(bounds) - Top(clip)) / (bounds.height - clip.height);
        }
    }

    internal void DragFinished()
    {
        RestrictWithinBounds(false);
        if (onDragFinished != null)
        {
            onDragFinished();
        }
    }
}
