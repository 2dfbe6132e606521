using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: open a web page, whose address is read as a string.
    /// </summary>
    public class QuestCompleteOpenWeb : IQuestComplete
    {
        private string m_Url;

        public static IQuestComplete Create()
        {
            return new QuestCompleteOpenWeb();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_OpenWeb; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Url = xFs.ReadString();
        }
    }
}
