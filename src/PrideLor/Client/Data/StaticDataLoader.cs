namespace PrideLor.Client.Data
{
    /// <summary>
    /// Base of the loaders of binary static tables: a subclass opens the bytes with an
    /// XQFileStream and hands them to its manager. The file is fetched as a text table's is.
    /// </summary>
    public abstract class StaticDataLoader : TxtDataLoader
    {
    }
}
