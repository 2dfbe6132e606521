
/*
 * Read-only description of a star mentor stage: its name and target text, the song it uses with
 * its mode and level, and its item rewards.
 */
namespace PrideLor.Client.Common
{
    public interface IStarMentorStageInfo
    {
        string StageName
        {
            get;
        }

        ushort MusicId
        {
            get;
        }

        SongMode Mode
        {
            get;
        }

        SongLevel Level
        {
            get;
        }

        string Target
        {
            get;
        }

        IItemBriefInfo[] Rewards
        {
            get;
        }
    }
}
