using PrideLor.Client.Common;

/// <summary>
/// Missing from the first commit and written from its user (MainLogic, on a disconnect): the
/// guide of the first dance; hiding it closes the guide window.
/// </summary>
public static class ProcGuideControl
{
    public static void HideGuide()
    {
        UIMgr.HideUI(UIFlag.ui_guide);
    }
}
