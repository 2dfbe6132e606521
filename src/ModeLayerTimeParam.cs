using UnityEngine;

/// <summary>
/// A clip that starts at a time into it: a behaviour joined while it runs starts where the
/// others are.
/// </summary>
public class ModeLayerTimeParam : AnimStateParam
{
    public float m_Time;

    public ModeLayerTimeParam() : base(WrapMode.Once, 0)
    {
    }

    public ModeLayerTimeParam(WrapMode wrapMode, int layer, float time) : base(wrapMode, layer)
    {
        m_Time = time;
    }

    public override void Apply(AnimationState state)
    {
        base.Apply(state);
        state.time = m_Time;
    }
}
