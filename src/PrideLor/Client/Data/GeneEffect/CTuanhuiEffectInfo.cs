namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// The effect of a dance group badge.
    /// </summary>
    public class CTuanhuiEffectInfo
    {
        public string m_name = string.Empty;
    }
}
