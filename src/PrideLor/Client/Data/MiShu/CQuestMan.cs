namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The older quest table.
    /// </summary>
    public partial class CQuestMan : StaticDataMgrBase
    {
    }
}
