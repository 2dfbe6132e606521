
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Ready 0 comes before Go 1; TimeLine 2 is the audition mode's timeline start.
    /// </summary>
    public enum MatchCountDown : byte
    {
        Ready,   
        Go,  
        TimeLine,
    }
}
