namespace PrideLor.Client.Data.Scene
{
    /// <summary>
    /// The scene table.
    /// </summary>
    public class CSceneInfoManager : StaticDataMgrBase
    {
    }
}
