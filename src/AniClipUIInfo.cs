/*
 * Holds one animation clip's playback settings: the name it is played under, its wrap mode, its
 * layer and its weight. They are serialized fields filled in from the Unity inspector and exposed
 * read-only through the IAniClipInfo properties. Nothing in the class changes them after
 * deserialization.
 */
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// animation剪辑片段
/// </summary>

[System.Serializable]
public class AniClipUIInfo : IAniClipInfo
{
    /// <summary>
    /// 剪辑片段名称 (播放时的名称)
    /// </summary>
    [SerializeField]
    private string m_ClipName;
    public string ClipName
    {
        get
        {
            return m_ClipName;
        }
    }
    /// <summary>
    /// animation 包装模式
    /// </summary>
    [SerializeField]
    private WrapMode m_WrapMode;
    public WrapMode AniWrapMode
    {
        get
        {
            return m_WrapMode;
        }
    }
    /// <summary>
    /// 动作层级
    /// </summary>
    [SerializeField]
    private int m_Layer;
    public int Layer
    {
        get
        {
            return m_Layer;
        }
    }
    /// <summary>
    /// 动作权重
    /// </summary>
    [SerializeField]
    private float m_Weight;
    public float Weight
    {
        get
        {
            return m_Weight;
        }
    }
}
