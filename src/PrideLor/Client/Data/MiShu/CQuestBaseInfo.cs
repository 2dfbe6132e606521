using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The head of a quest record: ID, name, kind, group (EQuestType), sort priority and jump
    /// target (JumpType), read in that order.
    /// </summary>
    public class CQuestBaseInfo
    {
        public ushort ID;
        public string Name = string.Empty;
        public byte QuestType;
        public byte GroupID;
        public ushort m_Priority;
        public byte m_JumpTarget;

        public void Load(XQFileStream xFs)
        {
            ID = xFs.ReadUShort();
            Name = xFs.ReadString();
            QuestType = xFs.ReadByte();
            GroupID = xFs.ReadByte();
            m_Priority = xFs.ReadUShort();
            m_JumpTarget = xFs.ReadByte();
        }
    }
}
