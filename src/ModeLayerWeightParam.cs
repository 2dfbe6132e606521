using UnityEngine;

/// <summary>
/// A clip with a wrap mode, a layer and a weight.
/// </summary>
public class ModeLayerWeightParam : AnimStateParam
{
    public float m_Weight;

    public ModeLayerWeightParam(WrapMode wrapMode, int layer, float weight) : base(wrapMode, layer)
    {
        m_Weight = weight;
    }

    public override void Apply(AnimationState state)
    {
        base.Apply(state);
        state.weight = m_Weight;
    }
}
