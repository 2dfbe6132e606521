namespace PrideLor.Client.Data
{
    /// <summary>
    /// Base of the loaders of binary static tables: a subclass opens the bytes with an
    /// XQFileStream and hands them to its manager.
    /// </summary>
    public abstract class StaticDataLoader
    {
        public abstract void LoadDataFromBuffer(byte[] bytes);
    }
}
