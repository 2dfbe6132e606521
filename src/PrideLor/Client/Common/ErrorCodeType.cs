namespace PrideLor.Client.Common
{
    /// <summary>
    /// The stage change error on which the lantern stage window closes. Its value is the one
    /// LanternRoom_WndControl shows no tip for (11), the same failure seen from the room.
    /// </summary>
    public enum ErrorCodeType : byte
    {
        HardStageNotExited = 11
    }
}
