namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The quest table manager.
    /// </summary>
    public class QuestMan : StaticDataMgrBase
    {
    }
}
