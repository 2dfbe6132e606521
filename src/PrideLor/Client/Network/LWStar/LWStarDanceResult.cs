/*
 * Decodes one dancer's score breakdown from a network buffer and exposes the dancer's ID only when
 * the dancer is a player.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.LWStar
{
    public class LWStarDanceResult
    {
        public EDancerType m_eDanceType;
        public int m_nClothScore;
        public int m_nBeateScore;
        public int m_nAllScore;
        public int m_AssistScore;
        public int m_nBuffScore;
        uint m_nDancerID;

        public LWStarDanceResult()
        {

        }

        public uint RoleId
        {
            // Gives uint.MaxValue for any type other than EOpponentType_Player, so the stored ID
            // is never returned for other dancer types.
            get { return (EDancerType.EOpponentType_Player == m_eDanceType) ? m_nDancerID : uint.MaxValue; }
        }

        /// <summary>
        /// Reads the type, the ID, then five int scores in this exact order; reading a field out of
        /// order shifts every later value.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_eDanceType = (EDancerType)DataIn.GetInt();
            m_nDancerID = DataIn.GetUInt();
            m_nClothScore = DataIn.GetInt();
            m_nBeateScore = DataIn.GetInt();
            m_nAllScore = DataIn.GetInt();
            m_AssistScore = DataIn.GetInt();
            m_nBuffScore = DataIn.GetInt();
        }
    }
}
