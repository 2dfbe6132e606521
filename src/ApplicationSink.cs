/// <summary>
/// The reasons the server gives, one per friend, why stamina sent by friends could not be accepted.
/// </summary>
public class ApplicationSink
{
    public enum ApplicationFail : ushort
    {
        APPLICATION_FAIL_EXCEED_DAILY_MAX_GIVE_NUM = 1,
        APPLICATION_FAIL_EXCEED_MAX_COUNT,
        APPLICATION_FAIL_NO_HAVE_VITAMIN,
    }
}
