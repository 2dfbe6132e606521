/// <summary>
/// The common UI pieces loaded once with the common UI (ClientResourcesMgr.LoadCommonUI) and
/// shared by every screen: the child title prefab that each NewChild copies, and the common atlas
/// (null while it is not loaded).
/// </summary>
public static class CommonUI
{
    public static ChildTitle ChildTitle;
    public static UIAtlas AtlasCommonUIPic;
}
