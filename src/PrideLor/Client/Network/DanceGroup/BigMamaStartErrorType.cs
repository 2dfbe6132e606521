namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The error type of GameMsg_S2C_RequestFightBigMamaRes; 0 starts the fight.
    /// </summary>
    public enum BigMamaStartErrorType : byte
    {
        Success = 0,
    }
}
