/*
 * Decodes one player's Lantern room state and then updates the ten-time counters locally. Free
 * uses are spent before the other count, and the reset methods overwrite each counter directly
 * with the given value.
 */
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternRoomPlayerInfo
    {
        public uint m_nRoleID;
        public ushort m_nCurCrystalCount;
        public ushort m_nMaxCrystalCount;
        public ushort m_nFreeTenCount;
        public ushort m_nTenCount;
        public byte m_nCurZoneID;
        public byte m_nCurStageID;

        /// <summary>
        /// Formats the current crystals over the maximum; for example, 3 and 10 give "3/10".
        /// </summary>
        public string CryStalWeight
        {
            get
            {
                return string.Format("{0}/{1}", m_nCurCrystalCount, m_nMaxCrystalCount);
            }
        }
               
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nCurCrystalCount = DataIn.GetUShort();
            m_nMaxCrystalCount = DataIn.GetUShort();
            m_nFreeTenCount = DataIn.GetUShort();
            m_nTenCount = DataIn.GetUShort();
            m_nCurZoneID = DataIn.GetByte();
            m_nCurStageID = DataIn.GetByte();
        }

        public void ResetFreeTenTimeCount(ushort freeCount)
        {
            m_nFreeTenCount = freeCount;
        }

        public void ResetTenTimeCount(ushort count)
        {
            m_nTenCount = count;
        }

        /// <summary>
        /// Decrements the free count if it is above zero, otherwise the other count if that is
        /// above zero. With both at zero nothing changes, so the unsigned counters never wrap. For
        /// example, free 1 and other 5 become free 0 and other 5.
        /// </summary>
        public void MinusTenTimeCount() 
        {
            if(m_nFreeTenCount > 0)
            {
                m_nFreeTenCount--;
            }
            else
            {
                if (m_nTenCount > 0) { m_nTenCount--; }
            }            
        }
    }
}
