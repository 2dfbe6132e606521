namespace PrideLor.Client.Common
{
    /// <summary>
    /// The results of an application to join a dance group that the info card tells apart; the two
    /// cool-downs are the one after leaving a group and the one of a new member.
    /// </summary>
    public enum ApplyEnterDanceGroupResult : byte
    {
        Success = 0,
        ErrorCDOrg,
        ErrorCDNew,
    }
}
