/*
 * Decodes one dancer's type, role ID and win count, and exposes the role ID only when the dancer
 * is a player; other types give uint.MaxValue.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.LWStar
{
    public class LWStarPVPMultiResult
    {
        public EDancerType m_eDanceType;
        public int m_nWinCount;
        uint m_nRoleId;

        public LWStarPVPMultiResult() 
        { 

        }

        public uint RoleId
        {
            get { return (EDancerType.EOpponentType_Player == m_eDanceType) ? m_nRoleId : uint.MaxValue; }
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            // A null buffer leaves every field at its current value instead of throwing.
            if (null != DataIn)
            {
                m_eDanceType = (EDancerType)DataIn.GetInt();
                m_nRoleId = DataIn.GetUInt();
                m_nWinCount = DataIn.GetInt();
            }
        }
    }
}
