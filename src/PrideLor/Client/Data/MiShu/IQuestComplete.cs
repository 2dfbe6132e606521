using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Base of every quest goal, made by QuestCompleteFactory like the rewards by
    /// QuestRewardFactory. A subclass reports its CompleteType, reads its fields in file order in
    /// Load, and tells the goal's text, target and progress for a quest of the player. The base
    /// reports Quest_Complete_None, no text, and 0 for both counts.
    /// </summary>
    public abstract class IQuestComplete
    {
        protected IQuestComplete()
        {
        }

        public virtual Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_None; }
        }

        public virtual void Load(XQFileStream xFs)
        {
        }

        public virtual object Value
        {
            get;
            set;
        }

        public virtual string GetCompleteString(QuestItem item)
        {
            return null;
        }

        public virtual int GetCompleteTarget(QuestItem item)
        {
            return 0;
        }

        public virtual int GetCompleteCount(QuestItem item)
        {
            return 0;
        }

        /// <summary>
        /// The line the reward confirmation shows for this goal; none here.
        /// </summary>
        public virtual string GetRewardComfirmString()
        {
            return null;
        }
    }
}
