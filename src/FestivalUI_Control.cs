using PrideLor.Client.Common;

/// <summary>
/// The festival window that the world's Christmas tree opens while the festival runs; it only
/// closes again.
/// </summary>
public class FestivalUI_Control : UIWnd
{
    public override UIFlag UIID
    {
        get { return UIFlag.ui_festival; }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
