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
        // The names the studio screens give: an arrow at the target's upper right points left, one
        // at its middle left points right, one bobbing above it (or ahead of it) points down.
        OBJ_RIGHT_UP = R2L,
        MIDDLE_LEFT = L2R,
        UpDown = T2B,
        Forward = T2B,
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
