using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// Missing from the first commit and written from its reader (RainbowMatch): how a dance group
    /// challenge stage ended for the player.
    /// </summary>
    public class ScoreInfo
    {
        public ChallengeEndRes m_nResType;
    }
}
