// Stands in for the TalkingData game analytics SDK's entry class (TalkingDataGA): the session that
// TalkingDataScript opens on Start and closes on OnDestroy. There is no analytics service here, so
// a session is only marked open or closed and nothing is sent.
public static class TalkingDataGA
{
    private static bool s_Started;

    public static void OnStart(string appId, string channelId)
    {
        s_Started = true;
    }

    public static void OnEnd()
    {
        s_Started = false;
    }
}
