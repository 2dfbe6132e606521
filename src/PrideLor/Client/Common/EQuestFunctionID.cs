namespace PrideLor.Client.Common
{
    /// <summary>
    /// Function ids that screens report on the "QuestFunction" event; QuestData reads one as a
    /// CompleteUseFunction. Saving an outfit set has no code among UF_ChangeName..UF_MagicLampShopGuide
    /// (1 to 36), so it takes the next one.
    /// </summary>
    public enum EQuestFunctionID : uint
    {
        SaveClothGroup = 37,
    }
}
