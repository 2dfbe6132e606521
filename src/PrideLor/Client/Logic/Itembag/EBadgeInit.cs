namespace PrideLor.Client.Logic.Itembag
{
    /// <summary>
    /// The badge slots that the junior, normal and senior badge extend items open, by position.
    /// </summary>
    public enum EBadgeInit : ushort
    {
        PreJuniorBadge,
        PreNormalBadge,
        PreSeniorBadge,
    }
}
