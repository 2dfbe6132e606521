using UnityEngine;

/// <summary>
/// Short messages shown for a moment over the screens. The stand-in screen is the log.
/// </summary>
public class ToastTips
{
    public static void ShowToast(string toast)
    {
        Debug.Log("Toast: " + toast);
    }

    public static void ShowToastMulti(string toast)
    {
        ShowToastMulti(toast, 2f);
    }

    public static void ShowToastMulti(string toast, float duration)
    {
        Debug.Log("Toast (" + duration + "s): " + toast);
    }
}
