using System.Collections.Generic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;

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

    /// <summary>
    /// Reads the stage bytes of the match's prepare message: the song's BPM (RoomData.PlaySongBPM),
    /// the offset, ball speed, dance and match times, each a float, then the mode's own part.
    /// </summary>
    public void Load(byte[] stage)
    {
        NetReadBuffer data = new NetReadBuffer(stage);
        RoomData.PlaySongBPM = data.GetFloat();
        mOffset = data.GetFloat();
        mKSpeed = data.GetFloat();
        mDanceTime = data.GetFloat();
        mMatchTime = data.GetFloat();
        LoadMode(data);
    }

    protected abstract void LoadMode(NetReadBuffer data);

    /// <summary>
    /// A ushort count of sections, each its first and last round as ushorts.
    /// </summary>
    protected static void LoadSections<T>(NetReadBuffer data, List<T> list) where T : CTaiguShowTime, new()
    {
        list.Clear();
        ushort count = data.GetUShort();
        for (int i = 0; i < count; i++)
        {
            T section = new T();
            section.BeginTime = data.GetUShort();
            section.EndTime = data.GetUShort();
            list.Add(section);
        }
    }
}
