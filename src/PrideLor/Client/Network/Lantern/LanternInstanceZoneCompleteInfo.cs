/*
 * Decodes a zone's full detail, including its list of stage summaries, and reports whether any
 * stage is active. DoDecode reads the header fields and forces a zero current stage index to 1. It
 * then reads a ushort count followed by that many LanternZoneStageBriefInfo records, which it
 * appends to m_StageList. IsActive later scans that same list.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternInstanceZoneCompleteInfo
    {
        public byte m_ZoneIndex;
        public string m_ZoneName = string.Empty;
        public string m_ZoneSubName;
        public string m_ZoneMapName = string.Empty;
        public string m_ZoneMapAtlas = string.Empty;
        public int m_ZoneFashionValue;
        public byte m_CurStageIndex;
        public List<LanternZoneStageBriefInfo> m_StageList = new List<LanternZoneStageBriefInfo>();

        /// <summary>
        /// Scans the stages in order and stops at the first one whose m_IsActived is set. An empty
        /// list gives false.
        /// </summary>
        public bool IsActive
        {
            get
            {
                bool activeF = false;
                if(null != m_StageList)
                {
                    LanternZoneStageBriefInfo stage = null;
                    for (int i = 0; i < m_StageList.Count; i++)
                    {
                        stage = m_StageList[i];
                        if(stage.m_IsActived)
                        {
                            activeF = true;
                            break;
                        }
                    }
                }

                return activeF;
            }
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_ZoneIndex = DataIn.GetByte();
            m_ZoneName = DataIn.GetPerfixString();
            m_ZoneSubName = DataIn.GetPerfixString();
            m_ZoneMapName = DataIn.GetPerfixString();
            m_ZoneMapAtlas = DataIn.GetPerfixString();
            m_ZoneFashionValue = DataIn.GetInt();
            m_CurStageIndex = DataIn.GetByte();
            // A zero index from the buffer becomes 1, so the stored current stage is never 0. For
            // example, 0 becomes 1 and 3 stays 3.
            if (0 == m_CurStageIndex)
            {
                m_CurStageIndex = 1; // for init
            }
            ushort stageCount = DataIn.GetUShort();
			for (int i = 0; i < stageCount; i++)
            {
                LanternZoneStageBriefInfo stage = new LanternZoneStageBriefInfo();
                stage.DoDecode(DataIn);
                // Entries are appended to the existing list, which DoDecode does not clear first.
                m_StageList.Add(stage);
            }
        }
    }
}
