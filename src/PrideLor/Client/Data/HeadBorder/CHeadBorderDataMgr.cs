namespace PrideLor.Client.Data.HeadBorder
{
    /// <summary>
    /// Head border table.
    /// </summary>
    public class CHeadBorderDataMgr : StaticDataMgrBase
    {
    }
}
