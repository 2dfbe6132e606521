namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// Missing from the first commit and written from its users (the catwalk PK screens): joins
    /// the given values' text into one string (icon names, percentages, log lines).
    /// </summary>
    public static class StringUtil
    {
        public static string Concat(params object[] values)
        {
            return string.Concat(values);
        }
    }
}
