/*
 * Serializable UI character-animation settings. It exposes the Unity-serialized fields read-only
 * through IReviewStyleParam: an idle clip, the loop clips, and the pause before looping.
 */
using System;
using PrideLor.Client.Common;
using UnityEngine;

#region 公共变量定义

/// <summary>
/// 该配置为UI角色动画提供配置数据
/// </summary>
[Serializable]
public class ReviewStyleUIParam : IReviewStyleParam
{
    /// <summary>
    /// 循环动画之前的停顿时长
    /// </summary>
    [SerializeField]
    float m_IntervalDuration;

    [SerializeField]
    AniClipUIInfo m_IdleClipName;

    [SerializeField]
    AniClipUIInfo[] m_LoopClipName;

    public float IntervalDuration
    {
        get { return m_IntervalDuration; }
    }

    public IAniClipInfo IdleInfo
    {
        get { return m_IdleClipName; }
    }

    public IAniClipInfo[] LoopInfos
    {
        get { return m_LoopClipName; }
    }
}

#endregion
