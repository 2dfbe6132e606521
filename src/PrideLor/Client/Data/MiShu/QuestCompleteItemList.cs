using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// A goal over a list of items (hold, obtain, use, wear them): a ushort count, then that many
    /// item entries, each reading its own record.
    /// </summary>
    public abstract class QuestCompleteItemList : IQuestComplete
    {
        private List<IQuestComplete> m_Items = new List<IQuestComplete>();

        public List<IQuestComplete> Items
        {
            get { return m_Items; }
        }

        public override void Load(XQFileStream xFs)
        {
            ushort count = xFs.ReadUShort();
            for (ushort i = 0; i < count; ++i)
            {
                IQuestComplete item = QuestCompleteFactory.Instance.Create(Quest_Complete_Type.Quest_Complete_Item);
                item.Load(xFs);
                m_Items.Add(item);
            }
        }
    }
}
