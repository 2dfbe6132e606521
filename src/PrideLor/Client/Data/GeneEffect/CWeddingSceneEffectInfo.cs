namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// The effect a wedding room shows from a blessing value on.
    /// </summary>
    public class CWeddingSceneEffectInfo
    {
        public uint m_nBlessValue;
        public string m_EffectName = string.Empty;
    }
}
