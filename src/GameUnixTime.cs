using UnityEngine;

/// <summary>
/// The server's clock in unix seconds. It is 0 until a server message sets it; from then on it runs
/// on from the time set, a second a second of real time.
/// </summary>
public static class GameUnixTime
{
    private static uint s_ServerTime;
    private static float s_SetAt;

    public static uint Now
    {
        get
        {
            if (s_ServerTime == 0)
            {
                return 0;
            }
            return s_ServerTime + (uint)(Time.realtimeSinceStartup - s_SetAt);
        }
        set
        {
            s_ServerTime = value;
            s_SetAt = Time.realtimeSinceStartup;
        }
    }
}
