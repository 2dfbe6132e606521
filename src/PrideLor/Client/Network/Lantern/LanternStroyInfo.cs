/*
 * Decodes one story line: a byte NPC ID followed by its text string.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternStroyInfo
    {
        public byte m_NpcID;
        public string m_StroyLine = string.Empty;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_NpcID = DataIn.GetByte();
            m_StroyLine = DataIn.GetPerfixString();
        }
    }
}
