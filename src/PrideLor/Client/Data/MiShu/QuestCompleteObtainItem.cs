using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: obtain the listed items.
    /// </summary>
    public class QuestCompleteObtainItem : IQuestComplete
    {
        private List<IQuestComplete> m_Items = new List<IQuestComplete>();

        public static IQuestComplete Create()
        {
            return new QuestCompleteObtainItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_ObtainItem; }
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
