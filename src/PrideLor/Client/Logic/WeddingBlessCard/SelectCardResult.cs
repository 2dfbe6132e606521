namespace PrideLor.Client.Logic.WeddingBlessCard
{
    /// <summary>
    /// The result codes of selecting a bless-card style (an int on the wire; 0 is success).
    /// </summary>
    public static class SelectCardResult
    {
        public const int OK = 0;
    }
}
