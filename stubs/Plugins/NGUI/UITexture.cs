// Stand-in for NGUI's UITexture: a widget that shows a whole texture with a material.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
}
