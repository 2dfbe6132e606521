namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// Amusement scene and interaction tables.
    /// </summary>
    public class AmusementDataInfoMgr : StaticDataMgrBase
    {
    }
}
