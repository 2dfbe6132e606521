/*
 * Decodes one entry of a room list: ID, name, password and started flags, zone and stage,
 * capacity, three more flags, then one sex byte per slot.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternRoomBriefInfo
    {
        public uint m_nRoomID;
        public string m_strRoomName = string.Empty;
        public bool m_bHasPwd;
        public bool m_bHasStart;
        public byte m_nZoneID;
        public byte m_nStageID;
        /// <summary>
        /// Holds 4 until doDecode overwrites it with the byte from the buffer.
        /// </summary>
        public byte m_nRoomCapacity = 4;
        public byte[] m_szPlayerSex = new byte[4];
        public bool m_bTop;
        public bool m_bSingle;
        public bool m_bTenTimes;

        public void doDecode(NetReadBuffer DataIn) 
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_bHasStart = DataIn.GetBool();
            m_nZoneID = DataIn.GetByte();
            m_nStageID = DataIn.GetByte();
            m_nRoomCapacity = DataIn.GetByte();
            m_bTop = DataIn.GetBool();
            m_bSingle = DataIn.GetBool();
            m_bTenTimes = DataIn.GetBool();
            // Always reads exactly four sex bytes, the fixed array length, whatever
            // m_nRoomCapacity holds. For example, a capacity of 2 still consumes four bytes.
            for(int i = 0; i < m_szPlayerSex.Length; i++)
            {
                m_szPlayerSex[i] = DataIn.GetByte();
            }
        }
    }
}
