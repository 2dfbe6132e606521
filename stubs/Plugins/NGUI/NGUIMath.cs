// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform, in its space, leaving
// out the widgets set to be ignored.
using System.Collections.Generic;
using UnityEngine;

public static class NGUIMath
{
    private static readonly HashSet<UIWidget> s_Ignored = new HashSet<UIWidget>();

    public static void AddIgnoreWidget(UIWidget widget)
    {
        s_Ignored.Add(widget);
    }

    public static void RemoveIgnoreWidget(UIWidget widget)
    {
        s_Ignored.Remove(widget);
    }

    /// <summary>
    /// This stub returns a flat Rect built from two corners of each widget, while NGUI's
    /// CalculateRelativeWidgetBounds returns a Bounds.
    /// </summary>
    internal static Rect CalculateRelativeWidgetBounds(Transform root)
    {
        bool any = false;
        float xMin = 0f, yMin = 0f, xMax = 0f, yMax = 0f;
        foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>())
        {
            if (s_Ignored.Contains(w))
            {
                continue;
            }
            Vector2 size = w.relativeSize;
            Vector2 offset = w.pivotOffset;
            Vector3 a = new Vector3(offset.x * size.x, (offset.y - 1f) * size.y, 0f);
            Vector3 b = new Vector3((offset.x + 1f) * size.x, offset.y * size.y, 0f);
            foreach (Vector3 corner in new[] { a, b })
            {
                Vector3 p = root.InverseTransformPoint(w.cachedTransform.TransformPoint(corner));
                xMin = any ? Mathf.Min(xMin, p.x) : p.x;
                yMin = any ? Mathf.Min(yMin, p.y) : p.y;
                xMax = any ? Mathf.Max(xMax, p.x) : p.x;
                yMax = any ? Mathf.Max(yMax, p.y) : p.y;
                any = true;
            }
        }
        return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }
}
