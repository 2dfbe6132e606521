namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// Effect tables: chat horns and bubbles, room badges and styles, cloth effects.
    /// </summary>
    public class CEffectInfoMgr : StaticDataMgrBase
    {
    }
}
