/// <summary>
/// The part of a camera that a TweenCameraViewRectMoveNode changes: a part of its viewport rect
/// (0-1), or its local x or y position. The position parts come last and stand side by side.
/// </summary>
public enum CameraRectPart : byte
{
    RectX,
    RectY,
    RectW,
    RectH,
    PosX,
    PosY,
}
