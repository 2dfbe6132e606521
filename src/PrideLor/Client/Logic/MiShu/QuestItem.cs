using System.Collections.Generic;
using PrideLor.Client.Data.MiShu;

namespace PrideLor.Client.Logic.MiShu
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
    }
}
