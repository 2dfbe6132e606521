namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error type of GameMsg_S2C_RequestGetBigMamaRewardRes; 0 gives the reward.
    /// </summary>
    public enum BigMamaRewardErrorType : byte
    {
        Success = 0,
    }
}
