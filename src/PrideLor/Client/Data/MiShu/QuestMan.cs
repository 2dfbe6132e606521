namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The quest table manager.
    /// </summary>
    public partial class QuestMan : StaticDataMgrBase
    {
    }
}
