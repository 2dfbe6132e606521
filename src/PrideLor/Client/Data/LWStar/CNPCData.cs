namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// A star NPC: its index, name, head photo and full-body model.
    /// </summary>
    public class CNPCData
    {
        public uint Index;
        public string NpcName = string.Empty;
        public string NPCHead = string.Empty;
        public string NPCFullBody = string.Empty;
    }
}
