/// <summary>
/// Panel IDs of the star mentor window's sub-panels, as UIBaseMgr.ShowUISole takes them.
/// </summary>
public enum UIStarMentorEnum
{
    eUIID_Invite = 2
}
