namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The currency a dance group shop entry is priced in.
    /// </summary>
    public enum MOENY_TYPE : byte
    {
        MOENY_MB,
        MOENY_BINDMB,
        MOENY_GOLD,
    }
}
