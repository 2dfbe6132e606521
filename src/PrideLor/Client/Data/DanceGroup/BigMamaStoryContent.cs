namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// One line of a big mama story: who says it (an NPC id, 0 for the player) and the text.
    /// </summary>
    public class BigMamaStoryContent
    {
        public byte m_nNpcID;
        public string m_strContent = string.Empty;
    }
}
