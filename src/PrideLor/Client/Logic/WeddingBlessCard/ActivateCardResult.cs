namespace PrideLor.Client.Logic.WeddingBlessCard
{
    /// <summary>
    /// The result codes of activating a bless-card style (an int on the wire). 4 is the code the
    /// card screen treats apart: the style is already there, so it is unlocked like OK.
    /// </summary>
    public static class ActivateCardResult
    {
        public const int OK = 0;
        public const int Present = 4;
    }
}
