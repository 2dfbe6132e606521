namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// A sprite and the atlas it is in.
    /// </summary>
    public class CSpriteInfo
    {
        public string m_AtalasName = string.Empty;
        public string m_SpriteName = string.Empty;
    }
}
