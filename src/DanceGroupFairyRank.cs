using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 仙境榜: the current or the previous ranking of the fairy land, and on the previous one the
/// red dot of an unclaimed reward.
/// </summary>
public class DanceGroupFairyRank : MonoBehaviour
{
    [SerializeField]
    private GameObject m_RewardTips = null;     // 奖励红点

    private DanceGroupFairyRankType m_RankType;

    public void Init()
    {
        RefreshRewardState(PrideLor.Client.Logic.DanceGroup.DanceGroupFairyData.m_HasLastReward);
    }

    public void RefreshRankList(DanceGroupFairyRankType type)
    {
        m_RankType = type;
    }

    public void RefreshRewardState(bool hasReward)
    {
        if (m_RewardTips != null)
        {
            m_RewardTips.SetActive(hasReward && m_RankType == DanceGroupFairyRankType.LastScore);
        }
    }
}
