namespace PrideLor.Client.Common
{
    /// <summary>
    /// The error byte of a server reply, as the client reads it; 0 is success.
    /// </summary>
    public enum EClientErrorCode : byte
    {
        Success = 0,
    }
}
