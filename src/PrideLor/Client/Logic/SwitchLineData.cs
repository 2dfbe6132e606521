namespace PrideLor.Client.Logic
{
    /// <summary>
    /// The line the player is on, as the client records it on entering the world.
    /// </summary>
    public static class SwitchLineData
    {
        private static int s_CurrentLineID;
        private static string s_CurrentLineName = string.Empty;
        private static bool s_EnableAudition;

        public static void SetCurrentLine(int lineID, string lineName, bool enableAudition)
        {
            s_CurrentLineID = lineID;
            s_CurrentLineName = lineName;
            s_EnableAudition = enableAudition;
        }
    }
}
