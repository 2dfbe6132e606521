using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The quests by ID, as the server's static quest data gives them.
    /// </summary>
    public partial class QuestMan
    {
        private Dictionary<uint, CQuestDocNew> m_Quests = new Dictionary<uint, CQuestDocNew>();

        public bool Load(XQFileStream xFs)
        {
            _Load(xFs, m_Quests);
            return true;
        }

        public CQuestDocNew GetQuestByID(ushort nID)
        {
            CQuestDocNew quest = null;
            m_Quests.TryGetValue(nID, out quest);
            return quest;
        }
    }
}
