// Stand-in for NGUI's UIAtlas: a named list of sprites (their rectangles and padding) on one
// material. A replacement atlas, when set, is used in its place.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name;
        public Rect outer;
        public Rect inner;
        public float paddingLeft;
        public float paddingRight;
        public float paddingTop;
        public float paddingBottom;
    }

    public List<Sprite> spriteList = new List<Sprite>();
    public UIAtlas replacement;
    public Material spriteMaterial;

    public virtual Sprite GetSprite(string name)
    {
        if (replacement != null)
        {
            return replacement.GetSprite(name);
        }
        return string.IsNullOrEmpty(name) ? null : spriteList.Find(s => s.name == name);
    }
}
