/// <summary>
/// The dancer positions of a room: a room seats four dancers, positions 0 to 3, and Max is their
/// count.
/// </summary>
public enum DancerPositionIndex
{
    Max = 4,
}
