namespace PrideLor.Client.Common
{
    /// <summary>
    /// The functions the server switches on or off (SystemManager.GetFunctionState); the value is
    /// the switch's byte in the system settings block.
    /// </summary>
    public enum FunctionSwitch : byte
    {
        BuffBar,
        BusinessCard,
        CatTreasure,
        CatWalk,
        Child,
        ClothEffect,
        DanceGroupCeremony,
        Handbook,
        HideForIos,
        Homosexual,
        LBS,
        LWStar,
        LoveFund,
        LuckyCard,
        LuckyDraw,
        MagicArray,
        MagicLamp,
        MagicLampTheme,
        Medal,
        MonthCard,
        OneYuan,
        Ranking,
        Recharge,
        SpecialMall,
        StarMentor,
        StarShow,
        Vehicle,
        Voice,
        WeddingHall,
    }
}
