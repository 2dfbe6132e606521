namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error type of GameMsg_S2C_RequestGetBigMamaRewardRes as the big mama room reads it.
    /// </summary>
    public enum GetBigMamaRewardError : byte
    {
        Normal = 0,
    }
}
