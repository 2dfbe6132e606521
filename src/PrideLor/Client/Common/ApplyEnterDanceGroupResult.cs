namespace PrideLor.Client.Common
{
    /// <summary>
    /// Missing from the first commit and written from its user (InfocardUI_Control): the results of
    /// an application to join a dance group that the card tells apart; the two cool-downs are the
    /// one after leaving a group and the one of a new member.
    /// </summary>
    public enum ApplyEnterDanceGroupResult : byte
    {
        Success = 0,
        ErrorCDOrg,
        ErrorCDNew,
    }
}
