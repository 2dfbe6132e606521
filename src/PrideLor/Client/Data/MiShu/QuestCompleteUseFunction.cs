/*
 * A quest goal that names one game function. Create returns an empty instance, and Load reads the
 * function from the quest data stream as a single byte cast to CompleteUseFunction.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: use a game function, read as a byte of CompleteUseFunction.
    /// </summary>
    public class QuestCompleteUseFunction : IQuestComplete
    {
        /// <summary>
        /// Stays UF_None until Load runs.
        /// </summary>
        private CompleteUseFunction m_Function = CompleteUseFunction.UF_None;

        public static IQuestComplete Create()
        {
            return new QuestCompleteUseFunction();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseFunction; }
        }

        public CompleteUseFunction Function
        {
            get { return m_Function; }
        }

        public override void Load(XQFileStream xFs)
        {
            // The cast does not check the byte, so a byte with no named member is kept as it is.
            m_Function = (CompleteUseFunction)xFs.ReadByte();
        }
    }
}
