// Stand-in for NGUI's UIPanel: holds the widgets under it, with an alpha and a clip rectangle
// (centre x, y and size z, w, in the panel's own space). Nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public Vector4 clipRange;

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public void Refresh()
    {
    }
}
