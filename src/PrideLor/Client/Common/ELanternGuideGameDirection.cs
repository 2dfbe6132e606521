namespace PrideLor.Client.Common
{
    /// <summary>
    /// The camera direction of a stage group, as LanternData.GetCameraDirection gives it, numbered
    /// as LanternControl.GetCameraDirection numbers them (LanternGuideMgr compares the two).
    /// </summary>
    public enum ELanternGuideGameDirection
    {
        Up = 1,
        Left = 2,
        Right = 3,
    }
}
