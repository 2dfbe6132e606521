namespace PrideLor.Client.Common
{
    /// <summary>
    /// Missing from the first commit and written from its caller (LanternStageInfoCtrl): the stage
    /// change error on which the stage window closes. Its value is the one LanternRoom_WndControl
    /// shows no tip for (11), the same failure seen from the room.
    /// </summary>
    public enum ErrorCodeType : byte
    {
        HardStageNotExited = 11
    }
}
