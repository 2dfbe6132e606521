namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// One record of the catwalk's history, which CatWalkHistoryData keeps by index; nothing reads
    /// a field of it.
    /// </summary>
    public class CatWalkHistoryInfo
    {
    }
}
