namespace PrideLor.Client.Logic.WeddingBlessCard
{
    /// <summary>
    /// Missing from the first commit and written from its caller: the result codes of selecting a
    /// bless-card style (an int on the wire; 0 is success).
    /// </summary>
    public static class SelectCardResult
    {
        public const int OK = 0;
    }
}
