namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// The kind of a reward the VIP reward window shows (its tips "VipReward_Type_" + value); a
    /// quest's reward is kind 3, as the quest windows give it (GetRewardFrom.FresherQuest).
    /// </summary>
    public enum RewardWithVipType : byte
    {
        SevenSign = 2,      // the fresher seven-day sign reward (MainLogic.OnFresherAllSignReward)
        Quest = GetRewardFrom.FresherQuest,
    }
}
