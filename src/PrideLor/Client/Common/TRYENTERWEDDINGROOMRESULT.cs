namespace PrideLor.Client.Common
{
    /// <summary>
    /// The error kinds of a failed try to enter a wedding room that the friend screen tells apart;
    /// a rejected room shows no tip.
    /// </summary>
    public enum TRYENTERWEDDINGROOMRESULT : byte
    {
        EWRR_RejectRoom,
    }
}
