/// <summary>
/// The arrow balls of audition mode. The plain arrows are one above the matching AuditionBeatType
/// (0 is None); a super arrow is answered by the plain arrow it masks.
/// </summary>
public enum AuditionBallType : byte
{
    None,
    Up,
    Down,
    Left,
    Right,
    SuperUp,
    SuperDown,
    SuperLeft,
    SuperRight,
    Max,
}
