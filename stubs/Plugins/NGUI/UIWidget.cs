// Stand-in for NGUI's UIWidget: the base of the drawn UI elements. It keeps its colour and pivot;
// its size is its transform's local scale times relativeSize, as in this version of NGUI; its panel
// is the nearest above it, made on its top object where none is there. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        Left,
        Center,
    }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    /// <summary>The panel that holds the widget: the nearest above it, else one made on its top object.</summary>
    public UIPanel panel
    {
        get
        {
            UIPanel found = NGUITools.FindInParents<UIPanel>(gameObject);
            return found != null ? found : transform.root.gameObject.AddComponent<UIPanel>();
        }
    }

    /// <summary>Where the pivot puts the widget's top-left corner, in widget sizes: x 0 to -1, y 0 to 1.</summary>
    public Vector2 pivotOffset
    {
        get { return new Vector2(pivot == Pivot.Left ? 0f : -0.5f, 0.5f); }
    }

    public virtual Vector2 relativeSize
    {
        get { return Vector2.one; }
    }

    public virtual void MakePixelPerfect()
    {
    }

    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }
}
