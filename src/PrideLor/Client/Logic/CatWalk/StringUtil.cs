namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// Joins the given values' text into one string (icon names, percentages, log lines).
    /// </summary>
    public static class StringUtil
    {
        public static string Concat(params object[] values)
        {
            return string.Concat(values);
        }
    }
}
