namespace PrideLor.Client.Network.SwitchLine
{
    /// <summary>
    /// The result of a line switch; Success is 0, the rest follow in order.
    /// </summary>
    public enum SwitchOpCode : byte
    {
        Success,
        NoExist,
        Full,
        PackageDifferent,
    }
}
