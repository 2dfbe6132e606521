namespace PrideLor.Client.Network.SwitchLine
{
    /// <summary>
    /// Missing from the first commit and written from RoomLogic, which reads it: the result of a
    /// line switch; Success is 0, the rest follow in order.
    /// </summary>
    public enum SwitchOpCode : byte
    {
        Success,
        NoExist,
        Full,
        PackageDifferent,
    }
}
