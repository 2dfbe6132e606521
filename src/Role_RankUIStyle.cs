/*
 * Holds the animation parameters of the ranking style. RankUIStyleParam bundles a loop interval,
 * an idle clip and an array of loop clips, and RankAniClipInfo describes one clip by name, wrap
 * mode, layer and weight. All values are set in the constructors and exposed read-only.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 包厢排行榜种类动画所需参数
/// </summary>
public class RankUIStyleParam : IReviewStyleParam
{
    private float m_interval;
    private IAniClipInfo m_idleClip;
    private IAniClipInfo[] m_loopInfos;

    /// <summary>
    /// 构造函数
    /// </summary>
    public RankUIStyleParam(float interval, IAniClipInfo idleClip, IAniClipInfo[] loopInfos)
    {
        m_interval = interval;
        m_idleClip = idleClip;
        m_loopInfos = loopInfos;
    }

    /// <summary>
    /// 循环动画间隔时间
    /// </summary>
    public float IntervalDuration
    {
        get
        {
            return m_interval;
        }
    }

    /// <summary>
    /// 待机动画信息
    /// </summary>
    public IAniClipInfo IdleInfo
    {
        get
        {
	        return m_idleClip;
        }
    }

    /// <summary>
    /// 循环动画信息
    /// </summary>
    public IAniClipInfo[] LoopInfos
    {
        get
        {
	        return m_loopInfos;
        }
    }
}

/// <summary>
/// 包厢排行榜动画的清单
/// </summary>
public class RankAniClipInfo : IAniClipInfo
{
    private int m_weight;
    /// <summary>
    /// 构造函数
    /// </summary>
    public RankAniClipInfo(string name, WrapMode mode, int layer, int weight)
    {
        m_ClipName = name;
        m_mode = mode;
        m_layer = layer;
        // The weight is stored as an int and returned as a float by Weight, so a weight of 3 is
        // read as 3.0f and fractional weights cannot be given.
        m_weight = weight;
    }

    /// <summary>
    /// Field initializers run before the constructor body, so this default and the ones below are
    /// always replaced by the constructor arguments.
    /// </summary>
    private string m_ClipName = string.Empty;
    /// <summary>
    /// 动画片段名称
    /// </summary>
    public string ClipName
    {
        get
        {
            return m_ClipName;
        }
    }

    private WrapMode m_mode = WrapMode.Once;
    /// <summary>
    /// 动画循环方式
    /// </summary>
    public WrapMode AniWrapMode
    {
        get
        {
            return m_mode;
        }
    }

    private int m_layer = 1;
    /// <summary>
    /// 动画层级
    /// </summary>
    public int Layer
    {
        get
        {
            return m_layer;
        }
    }
    /// <summary>
    /// 权重（渐变时用）
    /// </summary>
    public float Weight
    {
        get
        {
            return m_weight;
        }
    }
}
