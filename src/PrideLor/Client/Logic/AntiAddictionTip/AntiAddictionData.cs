namespace PrideLor.Client.Logic.AntiAddictionTip
{
    /// <summary>
    /// Anti-addiction state: whether the player is an adult (no tips then), whether the world has
    /// been entered, and the tip texts saved before it was, to be shown on entering.
    /// </summary>
    public class AntiAddictionData
    {
        public static bool HasLegalize;
        public static bool HasEnterWorld;
        public static bool NeedShowTips;
        public static string AntiAddictionTips = "";
        public static string ChatAntiAddictionTips = "";

        public static void SetLegalizeValue(byte isAdult)
        {
            HasLegalize = isAdult != 0;
        }

        public static void ClearData()
        {
            HasLegalize = false;
            HasEnterWorld = false;
            NeedShowTips = false;
            AntiAddictionTips = "";
            ChatAntiAddictionTips = "";
        }
    }
}
