using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// How a dance group challenge stage ended for the player.
    /// </summary>
    public class ScoreInfo
    {
        public ChallengeEndRes m_nResType;
    }
}
