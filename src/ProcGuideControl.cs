using PrideLor.Client.Common;

/// <summary>
/// The guide of the first dance; hiding it (on a lost connection) closes the guide window.
/// </summary>
public static class ProcGuideControl
{
    public static void HideGuide()
    {
        UIMgr.HideUI(UIFlag.ui_guide);
    }
}
