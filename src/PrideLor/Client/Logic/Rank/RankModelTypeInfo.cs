using PrideLor.Client.Network.Ranking;

namespace PrideLor.Client.Logic.Rank
{
    /// <summary>
    /// One ranking shown by a model on the ranking stage: its type and its data (null when the
    /// ranking has none).
    /// </summary>
    public class RankModelTypeInfo
    {
        public RankingType m_rankType;

        public CRankingDataInfo m_rankInfo;
    }
}
