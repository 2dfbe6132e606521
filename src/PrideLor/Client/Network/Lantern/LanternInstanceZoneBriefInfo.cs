/*
 * Decodes a zone summary from a network buffer: index, name, picture and atlas names, fashion
 * value, state byte, a float time value, then the activation and story flags.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternInstanceZoneBriefInfo
    {
        public byte m_ZoneIndex;
        public string m_ZoneName = string.Empty;
        public string m_ZonePicName = string.Empty;
        public string m_ZonePicAtlas = string.Empty;
        public int m_ZoneFashionValue;
        public byte m_ZoneState;
        public float m_ZoneRemindTime;
        public bool m_HasActivated;
        public bool m_HasStory;

        /// <summary>
        /// Reads the fields in exactly the order they are assigned. The two booleans come last, so
        /// any change in the earlier layout shifts both flags.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_ZoneIndex = DataIn.GetByte();
            m_ZoneName = DataIn.GetPerfixString();
            m_ZonePicName = DataIn.GetPerfixString();
            m_ZonePicAtlas = DataIn.GetPerfixString();
            m_ZoneFashionValue = DataIn.GetInt();
            m_ZoneState = DataIn.GetByte();
            m_ZoneRemindTime = DataIn.GetFloat();
            m_HasActivated = DataIn.GetBool();
            m_HasStory = DataIn.GetBool();
        }        
    }
}
