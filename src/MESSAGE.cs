/// <summary>
/// Names of the Messenger events that more than one part raises or listens for; each name is its
/// own value.
/// </summary>
public static class MESSAGE
{
    public const string CHECK_RECHARGE = "CHECK_RECHARGE";
    public const string CatTreasure_CloseBindMB = "CatTreasure_CloseBindMB";
    public const string FIRST_OPEN_VIP = "FIRST_OPEN_VIP";
    public const string UNLOCK_FUNCTION_FINISHSHOW = "UNLOCK_FUNCTION_FINISHSHOW";
    public const string UNLOCK_FUNCTION_STARTSHOW = "UNLOCK_FUNCTION_STARTSHOW";
    public const string WORLD_ZONE_CHANGE_BEFORE_ANIMATION = "WORLD_ZONE_CHANGE_BEFORE_ANIMATION";
}
