/// <summary>
/// The stage panel's ID in the star mentor window; the parclose messages reopen panel 1.
/// </summary>
public enum UIStarMentorStageEnum
{
    eUIID_Main = 1
}
