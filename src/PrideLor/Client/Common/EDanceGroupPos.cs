namespace PrideLor.Client.Common
{
    /// <summary>
    /// A member's position in a dance group, as the players' group positions carry it; the
    /// teacher is 4 (its title sprite is wt_4).
    /// </summary>
    public enum EDanceGroupPos : byte
    {
        DanceGroupPos_Teacher = 4,
    }
}
