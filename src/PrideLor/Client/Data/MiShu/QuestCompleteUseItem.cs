using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: use the listed items, each the required number of times.
    /// </summary>
    public class QuestCompleteUseItem : IQuestComplete
    {
        private List<IQuestComplete> m_Items = new List<IQuestComplete>();

        public static IQuestComplete Create()
        {
            return new QuestCompleteUseItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseItem; }
        }

        public List<IQuestComplete> Items
        {
            get { return m_Items; }
        }

        /// <summary>
        /// A ushort count, then that many item entries, each reading its own record.
        /// </summary>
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
