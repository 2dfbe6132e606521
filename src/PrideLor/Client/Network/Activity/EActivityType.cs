namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Activity type bytes of the activity headers, the same numbers as ActivityType's.
    /// </summary>
    public enum EActivityType : byte
    {
        ChargeReward = 1,
        CDKEY = 5,
        BindInvCode = 10,
        DanceGroupRedEnvelope = 18,
        ExchangeSeal = 19,
        ExpenseAndRecharge = 20,
        OldUserReturn = 21,
        OldUserInviteShare = 22,
    }
}
