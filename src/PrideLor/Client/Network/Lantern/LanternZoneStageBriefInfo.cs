/*
 * Decodes one stage summary within a zone: index, name, boss and active flags, stars gained, a
 * float x and y position, a story flag, then the current and maximum sweep counts.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternZoneStageBriefInfo
    {
        public byte m_StageIndex;
        public string m_StageName = string.Empty;
        public bool m_IsBossStage;
        public bool m_IsActived;
        public byte m_StarGained;
        public float m_Pos_x;
        public float m_Pos_y;
        public bool m_HasStory;
        /// <summary>
        /// DoDecode does not read this field, so it stays 0 unless it is set outside decoding.
        /// </summary>
        public int m_Page;
        public uint m_CurSweepCount; // 当前扫荡次数
        public uint m_MaxSweepCount; // 最大扫荡次数
            
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_StageIndex = DataIn.GetByte();
            m_StageName = DataIn.GetPerfixString();
            m_IsBossStage = DataIn.GetBool();
            // LanternInstanceZoneCompleteInfo.IsActive checks this flag across a zone's stages.
            m_IsActived = DataIn.GetBool();
            m_StarGained = DataIn.GetByte();
            m_Pos_x = DataIn.GetFloat();
            m_Pos_y = DataIn.GetFloat();
            m_HasStory = DataIn.GetBool();
            m_CurSweepCount = DataIn.GetUInt();
            m_MaxSweepCount = DataIn.GetUInt();
        }        
    }
}
