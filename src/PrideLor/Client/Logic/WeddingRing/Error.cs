namespace PrideLor.Client.Logic.WeddingRing
{
    /// <summary>
    /// The result code of the wedding ring replies; OK (0) is success.
    /// </summary>
    public enum Error
    {
        OK = 0,
    }
}
