namespace PrideLor.Client.Data.Cloth
{
    /// <summary>
    /// One cloth effect: its level, the suit it belongs to and the effect it levels up to (0 at
    /// the top).
    /// </summary>
    public class ClothEffectInfo
    {
        public uint m_EffectID;
        public ushort m_Level;
        public uint m_SuitID;
        public uint m_NextEffectID;
        public string m_EffectName = string.Empty;
    }
}
