using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Animation helpers the player styles share.
/// </summary>
public static class AnimationExtension
{
    /// <summary>
    /// The clip is taken off the component before it is destroyed, so the component holds no
    /// reference to a destroyed clip.
    /// </summary>
    public static void DestroyClip(this Animation ani, string clipName)
    {
        AnimationClip clip = ani.GetClip(clipName);
        if (clip != null)
        {
            ani.RemoveClip(clip);
            Object.Destroy(clip);
        }
    }

    /// <summary>
    /// Adds the clip under the name with its wrap mode, layer, weight and speed; a missing clip
    /// adds nothing.
    /// </summary>
    public static AnimationState AddClip(this Animation ani, AnimationClip clip, string newName, WrapMode wrapMode, int layer, float weight = 1f, float speed = 1f)
    {
        if (clip == null)
        {
            return null;
        }
        ani.AddClip(clip, newName);
        AnimationState state = ani[newName];
        state.wrapMode = wrapMode;
        state.layer = layer;
        state.weight = weight;
        state.speed = speed;
        return state;
    }

    /// <summary>
    /// Adds the clip under the name and sets its state as the param says; returns that state, or
    /// null for a missing clip.
    /// </summary>
    public static AnimationState AddClip(this Animation ani, AnimationClip clip, string newName, AnimStateParam param)
    {
        if (clip == null)
        {
            return null;
        }
        ani.AddClip(clip, newName);
        AnimationState state = ani[newName];
        if (param != null)
        {
            param.Apply(state);
        }
        return state;
    }

    /// <summary>
    /// A move state's clip goes by the state's name.
    /// </summary>
    public static void DestroyClip(this Animation ani, AniMoveState state)
    {
        DestroyClip(ani, state.ToString());
    }

    /// <summary>
    /// A move state's clip goes by the state's name, on the base layer.
    /// </summary>
    public static AnimationState AddClip(this Animation ani, AnimationClip clip, AniMoveState state, WrapMode wrapMode)
    {
        return AddClip(ani, clip, state.ToString(), wrapMode, 0);
    }

    public static AnimationClip GetClip(this Animation ani, AniMoveState state)
    {
        return ani.GetClip(state.ToString());
    }

    public static void CrossFade(this Animation ani, AniMoveState state)
    {
        ani.CrossFade(state.ToString());
    }

    /// <summary>
    /// The clip starts again from its beginning as it is cross-faded to.
    /// </summary>
    public static void CrossFadeRewind(this Animation ani, string name, float fadeLength, PlayMode mode)
    {
        ani.Rewind(name);
        ani.CrossFade(name, fadeLength, mode);
    }
}
