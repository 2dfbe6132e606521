namespace PrideLor.Client.Data.Lantern
{
    /// <summary>
    /// A lantern story NPC: its name and sex.
    /// </summary>
    public class LanternNpcData
    {
        public string m_NpcName = string.Empty;
        public byte m_NpcSex;
    }
}
