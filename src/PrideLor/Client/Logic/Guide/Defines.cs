namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// Direction an arrow points in, for example L2R is left to right; None is 4 and draws no
    /// arrow.
    /// </summary>
    public enum GuideArrowDir:byte
    {
        L2R = 0,
        R2L,
        T2B,
        B2T,
        None,
        ButtonTop,
        // The names the world and view-guide screens give: an arrow on the target's left points
        // to the right, one below it points up.
        Left = L2R,
        Below = B2T,
    }

    public enum FunctionGuideShowType:byte
    {
        Dialog = 0,
        DialogWithArrow,
        DialogWithFinger,
        DialogWithLongPress,
        DialogWithArrowInBlocking
    }
}
