using UnityEngine;
using PrideLor.Client.Logic.Lantern;

/// <summary>
/// The star reward panel of the lantern's seed window: the strip of star reward chests, docked on
/// a chest, and a chest refreshed when its reward has been taken.
/// </summary>
public class LanternStarReward : MonoBehaviour
{
    [SerializeField]
    private LanternStarRewardList m_RewardList;

    public void InitRewardList(byte rewardIndex)
    {
        m_RewardList.InitRewardList(rewardIndex);
    }

    public void ResetRewardInfo(byte rewardIndex)
    {
        m_RewardList.RefreshRewardList(rewardIndex, LanternData.GetStarRewardInfoByIndex(rewardIndex));
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
