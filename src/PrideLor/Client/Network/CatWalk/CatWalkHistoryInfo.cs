namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// Missing from the first commit and written from its user (CatWalkHistoryData, which keeps
    /// these by index): one record of the catwalk's history; nothing reads a field of it.
    /// </summary>
    public class CatWalkHistoryInfo
    {
    }
}
