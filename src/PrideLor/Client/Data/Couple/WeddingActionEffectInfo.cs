namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// The action effect a wedding ring plays, and the chat command that starts it.
    /// </summary>
    public class WeddingActionEffectInfo
    {
        public int nActEffectID;
        public string nCommend = string.Empty;
    }
}
