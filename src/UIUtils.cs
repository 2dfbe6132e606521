/*
 * Null-tolerant helpers for NGUI widgets and Unity transforms. Each setter checks its target for
 * null, applies the change, and most return whether it did, so callers can skip their own checks.
 * Array overloads run the single-item version on each element through a ForEach extension and
 * return false if any element was null. Text helpers resolve a tip id through SystemTips, and the
 * sprite and texture setters also reset the widget's local scale.
 */
using PrideLor.Client.Data.Tips;
using UnityEngine;
using PrideLor.Client.Common;

public static class UIUtils  {

    public static bool InputShow(UIInput input, string id, params object[] argus)
    {
        bool ret = false;
        if (input != null)
        {
            // A null or empty id is assigned directly with no tips lookup.
            input.text = string.IsNullOrEmpty(id) ? id : SystemTips.GetTipsContent(id, argus);
            ret = true;
        }

        return ret;
    }

    /// <summary>
    /// obj.ToString() is called whenever the label exists, so a null reference-type obj throws
    /// there.
    /// </summary>
    public static bool LabelShow<T>(UILabel label, T obj)
    {
        if (label != null)
        {
            label.text = obj.ToString();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps setting the remaining labels after one is null, and returns true only if every label
    /// was set.
    /// </summary>
    public static bool LabelShow<T>(UILabel[] labels, T obj)
    {
        bool ret = true;
        labels.ForEach<UILabel>(
            (lbl) => 
            {
                if (!LabelShow<T>(lbl, obj)) ret = false;
            });

        return ret;
    }

    public static bool LabelShow(UILabel label, string id, params object[] arParam)
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(id) ? id : SystemTips.GetTipsContent(id, arParam);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Besides the name, the local scale is set to whatever GlobalFunc.SpriteScale returns for the
    /// sprite's atlas and the new name.
    /// </summary>
    public static bool SpriteShow(UISprite sprite, string spriteName)
    {
        if (sprite != null)
        {
            sprite.spriteName = spriteName;
            sprite.cachedTransform.localScale = GlobalFunc.SpriteScale(sprite.atlas, spriteName);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Generic over Component so the array overload below can serve any widget type. Unlike the
    /// GameObject version, it returns nothing.
    /// </summary>
    public static void SetActive<T>(T obj, bool isShow) where T : Component
    {
        if (obj != null)
        {
            obj.gameObject.SetActive(isShow);
        }
    }

    public static void SetActive<T>(T[] objs, bool isShow) where T : Component
    {
        objs.ForEach<T>(
            (obj) =>
            {
                SetActive<T>(obj, isShow); 
            });
    }


    public static bool SetActive(GameObject obj, bool isShow)
    {
        if (obj != null)
        {
            obj.SetActive(isShow);
            return true;
        }

        return false;
    }

    public static bool ColliderEnable(Collider col, bool enabled)
    {
        if (col != null)
        {
            col.enabled = enabled;
            return true;
        }

        return false;
    }

    public static bool ColliderEnable(BoxCollider col, bool enabled)
    {
        if (col != null)
        {
            col.enabled = enabled;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Assigning parent through the property keeps the world transform, which changes the local
    /// scale. So the scale is saved first, position and rotation are zeroed, and the saved scale is
    /// restored. The child ends up at the parent's origin with its own scale.
    /// </summary>
    public static bool SetParents(Transform trans, Transform parent)
    {
        if (trans != null && parent != null)
        {
            Vector3 localScale = trans.localScale;
            trans.parent = parent;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = localScale;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uniform scale: for example, 2 becomes (2, 2, 2).
    /// </summary>
    public static bool SetLocalScale(Transform trans, float scale)
    {
        return SetLocalScale(trans, scale * Vector3.one);
    }

    public static bool SetLocalScale(Transform trans, Vector3 scale)
    {
        if (trans != null)
        {
            trans.localScale = scale;
            return true;
        }

        return false;
    }

    public static void SetLocalPersition(Transform trans, Vector3 vec3)
    {
        if (trans != null)
        {
            trans.localPosition = vec3;
        }
    }

    /// <summary>
    /// vec3 holds Euler angles in degrees.
    /// </summary>
    public static bool SetLocalRotation(Transform trans, Vector3 vec3)
    {
        if (trans != null)
        {
            trans.localRotation = Quaternion.Euler(vec3);
            return true;
        }

        return false;
    }

    public static bool SetLocalRotation(Transform[] transes, Vector3 vec3)
    {
        bool ret = true;
        transes.ForEach<Transform>(
            (trans) =>
            {
                if (!SetLocalRotation(trans, vec3)) ret = false;
            });

        return ret;
    }

    public static bool SetButtonEnable(UIImageButton btn, bool enabled)
    {
        if (btn != null)
        {
            btn.isEnabled = enabled;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Activates the object first so the tween can run, rewinds it with Reset, then plays it
    /// forward.
    /// </summary>
    public static bool ReExecuteUITweener(UITweener tweener)
    {
        if (tweener != null)
        {
            tweener.gameObject.SetActive(true);
            tweener.Reset();
            tweener.Play(true);

            return true;
        }

        return false;
    }

    public static bool SetEnable(Behaviour behaviour, bool enabled)
    {
        if (behaviour != null)
        {
            behaviour.enabled = enabled;
            return true;
        }

        return false;
    }

    public static bool SetTextureMaterial(UITexture texture, Material mat)
    {
        if (texture != null)
        {
            texture.material = mat;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The scale changes only when a texture is given; passing null keeps the previous scale.
    /// </summary>
    public static bool SetTextureMainTexture(UITexture texture, Texture tex)
    {
        if (texture != null)
        {
            texture.mainTexture = tex;
            if (tex != null)
            {
                texture.cachedTransform.localScale = tex.GetTextureScale();
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Both arguments must be non-null; the button then sends its message to the component's
    /// GameObject.
    /// </summary>
    public static bool SetButtonMessageTarget<T>(UIButtonMessage buttonMsg, T targetObj) where T : Component
    {
        if (buttonMsg != null && targetObj != null)
        {
            buttonMsg.target = targetObj.gameObject;
            return true;
        }

        return false;
    }
}
