
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Ready 0 comes before Go 1.
    /// </summary>
    public enum MatchCountDown : byte
    {
        Ready,   
        Go,  
    }
}
