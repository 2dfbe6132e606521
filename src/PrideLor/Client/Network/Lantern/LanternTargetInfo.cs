/*
 * Decodes a target's achieved flag, its description and two score strings. The achieved score is
 * read before the requested score, the reverse of their declaration order.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternTargetInfo
    {
        public bool m_IsAchieve;
        public string m_TargetDes = string.Empty;
        public string m_ScoreRequest = string.Empty;
        public string m_ScoreAchieve = string.Empty;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_IsAchieve = DataIn.GetBool();
            m_TargetDes = DataIn.GetPerfixString();
            m_ScoreAchieve = DataIn.GetPerfixString();
            m_ScoreRequest = DataIn.GetPerfixString();
        }       
    }
}
