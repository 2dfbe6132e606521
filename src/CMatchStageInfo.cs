using PrideLor.Client.Logic.Room;

/// <summary>
/// The times every dance match's stage gives, in seconds from the start of the song. The mode's
/// stage info adds its rounds and sections.
/// </summary>
public abstract class CMatchStageInfo
{
    /// <summary>
    /// When the first counted round begins.
    /// </summary>
    public float mOffset;

    /// <summary>
    /// How fast the balls travel: a ball crosses its track in RoundTime / mKSpeed.
    /// </summary>
    public float mKSpeed = 1.0f;

    /// <summary>
    /// When the dancers start dancing, and when the match ends.
    /// </summary>
    public float mDanceTime;
    public float mMatchTime;

    /// <summary>
    /// One round is one bar of four beats of the song being played.
    /// </summary>
    public float RoundTime
    {
        get { return RoomData.PlaySongBPM > 0 ? 240.0f / RoomData.PlaySongBPM : 0.0f; }
    }
}
