namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// One wedding room type and its icon.
    /// </summary>
    public class WeddingRoomSceneInfo
    {
        public byte m_nWeddingType;
        public string m_strWeddingIcon = string.Empty;
    }
}
