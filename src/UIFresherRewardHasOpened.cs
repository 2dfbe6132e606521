/// <summary>
/// Whether the fresher reward window has been opened in this login; cleared on logout.
/// </summary>
public class UIFresherRewardHasOpened
{
    public static bool HasOpened_fresherReward = false;

    public static void clear()
    {
        HasOpened_fresherReward = false;
    }
}
