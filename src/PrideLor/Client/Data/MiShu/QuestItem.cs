using System.Collections.Generic;
using PrideLor.Client.Common.Json;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// One quest in the player's log: its state and targets from the server, and its name, kind,
    /// jump target and recommendation from the quest table.
    /// </summary>
    public class QuestItem
    {
        public ushort m_nQuestID;
        public string m_strName = string.Empty;
        public byte m_nState;
        public string m_strDes = string.Empty;
        public string m_strJsonProgress = string.Empty;
        public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();
        public byte m_nType;
        public JumpType m_JumpTarget;
        public bool m_IsRecommend;

        /// <summary>
        /// The number the JSON progress holds under the key; 0 when the progress is no object or
        /// lacks the key.
        /// </summary>
        public int GetCompleteCount(string key)
        {
            JsonNode_Object itemJson = Json.Parse(m_strJsonProgress) as JsonNode_Object;
            if (itemJson != null && itemJson.ContainsKey(key))
            {
                JsonNode_ValueNumber numValue = itemJson[key] as JsonNode_ValueNumber;
                if (numValue != null)
                {
                    return (int)numValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// How many times the server counted the target with this item or music ID as done.
        /// </summary>
        public uint GetTargetTimes(uint nItem)
        {
            uint times = 0;
            for (int i = 0; i < m_listTarget.Count; ++i)
            {
                if (m_listTarget[i].m_nItem == nItem)
                {
                    times += m_listTarget[i].m_nCompleteCount;
                }
            }
            return times;
        }
    }
}
