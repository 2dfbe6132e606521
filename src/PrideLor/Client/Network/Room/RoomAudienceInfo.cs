/*
 * Audience member record decoded as role id, name, sex byte, VIP flag and VIP level, with Clone
 * building a RoomPlayerInfo from it.
 */
using System;

namespace PrideLor.Client.Network.Room
{
    public class RoomAudienceInfo
    {
        public UInt32 m_nRoleID;
        /// <summary>
        /// Starts as an empty string, so a record that was never decoded still has a non-null name.
        /// </summary>
        public string m_strRoleName = string.Empty;
        public byte m_bSex;
        public bool m_bIsVIP;
        public UInt16 m_nVIPLevel;
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_bSex = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
        }

        /// <summary>
        /// Copies only the id, name, VIP flag and VIP level; the sex byte is not set on the new
        /// RoomPlayerInfo.
        /// </summary>
        public RoomPlayerInfo Clone()
        {
            return new RoomPlayerInfo() { m_RoleId = this.m_nRoleID, m_RoleName = this.m_strRoleName, m_IsVIP = this.m_bIsVIP, m_VIPLevel = this.m_nVIPLevel };
        }
    }
}
