/// <summary>
/// The common UI pieces loaded once with the common UI (ClientResourcesMgr.LoadCommonUI) and
/// shared by every screen: the name board prefab that each titled player copies, the child title
/// prefab that each NewChild copies, and the common atlas (each null while it is not loaded).
/// </summary>
public static class CommonUI
{
    public static PlayerTitle PlayerTitle;
    public static ChildTitle ChildTitle;
    public static UIAtlas AtlasCommonUIPic;
}
