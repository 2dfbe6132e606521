namespace PrideLor.Client.Data.ActionEffect
{
    /// <summary>
    /// Action effect table.
    /// </summary>
    public class ActionEffectDataMgr : StaticDataMgrBase
    {
    }
}
