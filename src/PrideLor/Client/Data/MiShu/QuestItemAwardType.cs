namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The kind of a quest reward (RewardItemAndMoney.m_nRewardType): 1 marks the VIP reward, as
    /// DailyQuestItem sets it.
    /// </summary>
    public enum QuestItemAwardType : byte
    {
        VipAward = 1,
    }
}
