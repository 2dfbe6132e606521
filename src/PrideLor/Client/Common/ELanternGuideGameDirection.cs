namespace PrideLor.Client.Common
{
    /// <summary>
    /// Missing from the first commit and written from LanternData.GetCameraDirection: the camera
    /// direction of a stage group, numbered as LanternControl.GetCameraDirection numbers them
    /// (LanternGuideMgr compares the two).
    /// </summary>
    public enum ELanternGuideGameDirection
    {
        Up = 1,
        Left = 2,
        Right = 3,
    }
}
