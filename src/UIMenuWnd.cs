/*
 * Abstract window base whose UI type always reports as Menu.
 */
using PrideLor.Client.Common;

public abstract class UIMenuWnd : UIWnd 
{
    protected UIMenuWnd()
    {}

    #region Propretys

    public override UIType UIWndType
    {
        get { return UIType.Menu; }
    }

    #endregion

}
