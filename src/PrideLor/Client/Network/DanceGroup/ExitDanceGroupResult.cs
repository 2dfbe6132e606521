namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The result of GameMsg_S2C_ExitDanceGroupResult; 0 is a quit that went through, as the
    /// dance group window reads it.
    /// </summary>
    public enum ExitDanceGroupResult : byte
    {
        Success = 0,
    }
}
