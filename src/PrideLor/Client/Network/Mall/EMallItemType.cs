namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The goods types the mall is asked for by type; the child shop's goods are type 5.
    /// </summary>
    public enum EMallItemType : byte
    {
        Child = 5,
    }
}
