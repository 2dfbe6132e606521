/// <summary>
/// Missing from the first commit and written from its user (WorldUI_ShortCut, which counts the
/// welfare kinds open and claimable for its red point): the welfare of a kind. No class of the
/// first commit implements IWelfare, so there is none of any kind.
/// </summary>
public static class WalfareFactory
{
    public static IWelfare GetWalfareByType(EWelfareType type)
    {
        return null;
    }
}
