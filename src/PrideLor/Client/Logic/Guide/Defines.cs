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
