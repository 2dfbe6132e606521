using PrideLor.Client.Common;

/// <summary>
/// What a window passes when it opens the item bag for its own use: the window it comes from,
/// the window to set the bag up for, and that window's own value (the cat walk's outfit slot).
/// </summary>
public class UIItemBagExData
{
    public UIFlag m_FromUIFlag;
    public UIFlag m_InitFlag;
    public object m_ObjExData;
}
