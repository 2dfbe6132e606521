using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The older quest table's records, filled from the older static quest data message.
    /// </summary>
    public partial class CQuestMan
    {
        private Dictionary<uint, CQuestDocNew> m_Quests = new Dictionary<uint, CQuestDocNew>();

        public bool Load(XQFileStream xFs)
        {
            _Load(xFs, m_Quests);
            return true;
        }
    }
}
