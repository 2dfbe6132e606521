// Stand-in for NGUI's NGUITools: the helpers the game calls to add children, sprites and
// colliders, find a component up the hierarchy and read colour codes in text.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        GameObject child = new GameObject("Sprite");
        child.layer = go.layer;
        child.transform.parent = go.transform;
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>A box collider over the widgets of the object and its children.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        Rect bounds = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
        box.center = new Vector3(bounds.x + bounds.width * 0.5f, bounds.y + bounds.height * 0.5f, 0f);
        box.size = new Vector3(bounds.width, bounds.height, 0f);
        return box;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    /// <summary>
    /// The length of the colour code at index in text: 3 for "[-]" (back to the last colour), 8
    /// for "[rrggbb]" (added to colors when given), else 0.
    /// </summary>
    public static int ParseSymbol(string text, int index, List<Color> colors, bool premultiply)
    {
        if (index + 2 < text.Length && text[index] == '[' && text[index + 1] == '-' && text[index + 2] == ']')
        {
            if (colors != null && colors.Count > 1)
            {
                colors.RemoveAt(colors.Count - 1);
            }
            return 3;
        }
        if (index + 7 < text.Length && text[index] == '[' && text[index + 7] == ']')
        {
            int rgb;
            if (int.TryParse(text.Substring(index + 1, 6), System.Globalization.NumberStyles.HexNumber, null, out rgb))
            {
                if (colors != null)
                {
                    Color c = new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, 1f);
                    if (premultiply && colors.Count > 0)
                    {
                        c.a = colors[colors.Count - 1].a;
                    }
                    colors.Add(c);
                }
                return 8;
            }
        }
        return 0;
    }
}
