/*
 * Decodes one stage-end entry. The wire order is position, score, name, then assist score, which
 * differs from the order the fields are declared in.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternStageEndInfo
    {
        public int m_Pos;
        public string m_Name = string.Empty;
        public uint m_Score;
        public uint m_AssistScore;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_Pos = DataIn.GetInt();
            m_Score = DataIn.GetUInt();
            m_Name = DataIn.GetPerfixString();
            m_AssistScore = DataIn.GetUInt();
        }
    }
}
