namespace PrideLor.Client.Common
{
    /// <summary>
    /// The result of choosing an interaction: 0 is success, any other value a failure.
    /// </summary>
    public enum ChooseInteractActionRet : byte
    {
        ERROR_OK = 0,
    }
}
