using PrideLor.Client.Common;

/// <summary>
/// The activity window that the world's xuliang building opens while the festival runs; it only
/// closes again.
/// </summary>
public class ActivityXuLiangUI_Control : UIWnd
{
    public override UIFlag UIID
    {
        get { return UIFlag.ui_activityxuliang; }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
