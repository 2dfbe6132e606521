using UnityEngine;

/// <summary>
/// How an added clip plays: its wrap mode and layer; the subclasses add a weight or a start time.
/// </summary>
public class AnimStateParam
{
    public WrapMode m_WrapMode;
    public int m_Layer;

    public AnimStateParam(WrapMode wrapMode, int layer)
    {
        m_WrapMode = wrapMode;
        m_Layer = layer;
    }

    public virtual void Apply(AnimationState state)
    {
        state.wrapMode = m_WrapMode;
        state.layer = m_Layer;
    }
}
