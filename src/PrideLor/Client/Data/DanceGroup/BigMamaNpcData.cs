namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// An NPC of the big mama stories: its name and sex (1 a boy).
    /// </summary>
    public class BigMamaNpcData
    {
        public string m_strNpcName = string.Empty;
        public byte m_nNpcSex;
    }
}
