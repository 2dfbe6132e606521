namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// The effect a wedding ring item shows on its wearer.
    /// </summary>
    public class CWeddingRingEffectInfo
    {
        public string m_RingEffectName = string.Empty;
    }
}
