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
    /// A move state's clip goes by the state's name.
    /// </summary>
    public static void DestroyClip(this Animation ani, AniMoveState state)
    {
        DestroyClip(ani, state.ToString());
    }
}
