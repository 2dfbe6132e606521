using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Maps each quest condition kind to the delegate that builds its object, as
    /// QuestCompleteFactory does for goals.
    /// </summary>
    public class QuestConditionFactory
    {
        Dictionary<Quest_Condition_Type, CreateQuestCondition> m_DicCondition = new Dictionary<Quest_Condition_Type, CreateQuestCondition>();

        private QuestConditionFactory()
        {
            m_DicCondition[Quest_Condition_Type.Quest_Condition_LevelMin] = QuestConditionLevelMin.Create;
            m_DicCondition[Quest_Condition_Type.Quest_Condition_VipLevel] = QuestConditionVipLevel.Create;
            m_DicCondition[Quest_Condition_Type.Quest_Condition_ObtainItem] = QuestConditionObtainItem.Create;
            m_DicCondition[Quest_Condition_Type.Quest_Condition_UseItem] = QuestConditionUseItem.Create;
            m_DicCondition[Quest_Condition_Type.Quest_Condition_Item] = QuestConditionItem.Create;
        }

        private static QuestConditionFactory m_Instance = null;
        public static QuestConditionFactory Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new QuestConditionFactory();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// A new condition of the kind, or null (with an error logged) when none is registered.
        /// </summary>
        public IQuestCondition Create(Quest_Condition_Type nType)
        {
            CreateQuestCondition cm = null;
            if (m_DicCondition.TryGetValue(nType, out cm))
            {
                return cm();
            }
            Debug.LogError("register none questcondition create func, Quest_Condition_Type type: " + nType);
            return null;
        }

        public delegate IQuestCondition CreateQuestCondition();
    }
}
