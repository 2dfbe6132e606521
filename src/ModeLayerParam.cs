using UnityEngine;

/// <summary>
/// A clip with a wrap mode and a layer only.
/// </summary>
public class ModeLayerParam : AnimStateParam
{
    public ModeLayerParam(WrapMode wrapMode, int layer) : base(wrapMode, layer)
    {
    }
}
