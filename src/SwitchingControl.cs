using UnityEngine;
using System.Collections;

/// <summary>
/// The switching (loading) screen shown while a scene is switched: its progress runs to a target
/// percent. What waits for the switch to end runs when the screen is hidden, or at once when no
/// switch is on.
/// </summary>
public class SwitchingControl
{
    public delegate void WaitSwitchingEnd();

    private static bool s_IsShowing;
    private static bool s_IsShowProgress;
    private static int s_TargetPercent;
    private static WaitSwitchingEnd s_WaitEnd;

    public static IEnumerator ShowSwitching(bool isShowProgress, int nPercentCount)
    {
        s_IsShowing = true;
        s_IsShowProgress = isShowProgress;
        s_TargetPercent = nPercentCount;
        Debug.Log("SwitchingControl: switching, to " + nPercentCount + "%");
        yield return null;
    }

    public static void SetSwitchingTargetPercent(int nPercent)
    {
        s_TargetPercent = nPercent;
    }

    public static void HideSwitching()
    {
        s_IsShowing = false;
        WaitSwitchingEnd waitEnd = s_WaitEnd;
        s_WaitEnd = null;
        if (waitEnd != null)
        {
            waitEnd();
        }
    }

    public static void AttachWaitEnd(WaitSwitchingEnd waitEnd)
    {
        if (s_IsShowing)
        {
            s_WaitEnd += waitEnd;
        }
        else if (waitEnd != null)
        {
            waitEnd();
        }
    }
}
