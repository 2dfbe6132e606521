/*
 * Tints a character's renderers with one skin color. The constructor stores an array of GameObject
 * lists. Setting SkinColor stores the color and at once pushes it to every renderer through a
 * per-renderer MaterialPropertyBlock. Refresh(Material) instead writes the stored color straight
 * into one material, and only when its shader name contains "Skin".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerComSkin
{
    /// <summary>
    /// The outer array must be non-null by the time Refresh runs; null lists and null objects
    /// inside it are skipped.
    /// </summary>
    List<GameObject>[] mRenderGoList;
    private Color mSkinColor = Color.white;

    public PlayerComSkin(List<GameObject>[] renderGoList)
    {
        mSkinColor = Color.white;
        mRenderGoList = renderGoList;
    }

    public Color SkinColor
    {
        set
        {
            mSkinColor = value;
            Refresh();
        }
    }

    public void Refresh()
    {
        SetSkinColor();
    }

    public void Refresh(Material mat)
    {
        SetMatColor(mat);
    }

    private void SetSkinColor()
    {
        SetRenderColor(mRenderGoList, mSkinColor);
    }

    private void SetRenderColor(List<GameObject>[] renderGoList, Color skinColor)
    {
        for (int j = 0; j < renderGoList.Length; j++)
        {
            List<GameObject> objList = renderGoList[j];
            if (objList == null)
                continue;
            for (int i = 0; i < objList.Count; i++)
            { 
                GameObject body = objList[i];
                if (body == null)
                {
                    Debug.LogError("PlayerComSkin Refresh failed.SkinnedMeshRenderer can not be null.");
                    continue;
                }
                Renderer renderer = body.renderer;
                if (renderer == null)
                    continue;
                SetMatPropertyColor(renderer, skinColor);
            }
        }
    }

    private void SetMatPropertyColor(Renderer renderer,Color skinColor)
    {
        // SetPropertyBlock replaces the renderer's whole block, so other per-renderer overrides
        // set on it earlier are lost; only _Color is carried.
        MaterialPropertyBlock properties = new MaterialPropertyBlock();
        properties.Clear();
        properties.SetColor("_Color", skinColor);
        renderer.SetPropertyBlock(properties);
    }

    private void SetMatColor(Material mat)
    {
        if (mat != null && mat.shader.name.Contains("Skin"))
        {
            mat.SetColor("_Color", mSkinColor);
        }
    }
}
