/*
 * Read-only settings for playing one named animation clip in Unity.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public interface IAniClipInfo
    {
        string ClipName { get; }
        WrapMode AniWrapMode { get; }
        int Layer { get; }
        float Weight { get; }
    }
}
