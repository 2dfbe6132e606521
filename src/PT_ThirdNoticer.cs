// Stand-in for the platform's third-party notice SDK bridge: this build has no such SDK, so
// there is nothing to start and no notice ever arrives.
using UnityEngine;

public class PT_ThirdNoticer
{
    public static void InitThirdNoticer()
    {
        Debug.Log("PT_ThirdNoticer: no third-party notice SDK on this platform");
    }
}
