/// <summary>
/// The keys of audition mode: the four arrows, in AuditionBallType's order, and Space, which ends
/// the round.
/// </summary>
public enum AuditionBeatType : byte
{
    Up,
    Down,
    Left,
    Right,
    Space,
}
