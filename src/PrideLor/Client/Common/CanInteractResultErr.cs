namespace PrideLor.Client.Common
{
    /// <summary>
    /// The result of starting an interaction: 0 is success, any other value a failure.
    /// </summary>
    public enum CanInteractResultErr : byte
    {
        SUCCESS = 0,
    }
}
