// Stand-in for NGUI's UISprite: a widget that shows one sprite of an atlas by name; a Filled
// sprite keeps its fill amount.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Filled,
    }

    public UIAtlas atlas;
    public string spriteName;
    public Type type = Type.Simple;
    private float m_FillAmount = 1f;

    public float fillAmount
    {
        get { return m_FillAmount; }
        set { m_FillAmount = Mathf.Clamp01(value); }
    }

    public UIAtlas.Sprite GetAtlasSprite()
    {
        return atlas == null ? null : atlas.GetSprite(spriteName);
    }

    /// <summary>Sizes the sprite to its outer rectangle in the atlas.</summary>
    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sprite = GetAtlasSprite();
        if (sprite != null)
        {
            cachedTransform.localScale = new Vector3(sprite.outer.width, sprite.outer.height, 1f);
        }
    }
}
