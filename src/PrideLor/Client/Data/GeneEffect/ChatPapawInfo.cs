namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// A chat bubble: its background sprite and the colour of its text, each channel 0 to 255.
    /// </summary>
    public class ChatPapawInfo
    {
        public string m_strBGAtlasName = string.Empty;
        public string m_strGBSpriteName = string.Empty;
        public byte m_ColorR;
        public byte m_ColorG;
        public byte m_ColorB;
        public byte m_ColorA;
    }
}
