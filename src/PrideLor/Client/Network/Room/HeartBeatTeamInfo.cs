/*
 * Decodes a team record as a team byte, a mutual-selection flag, then a ushort count followed by
 * that many uint member ids.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    public class HeartBeatTeamInfo
    {
        public byte m_HeartBeatTeam;
        public bool m_SelectEachOther;
        /// <summary>
        /// The list is created with the object and never cleared, so decoding the same instance
        /// twice appends the ids again.
        /// </summary>
        public System.Collections.Generic.List<uint> m_TeamMember = new System.Collections.Generic.List<uint>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_HeartBeatTeam = DataIn.GetByte();
            m_SelectEachOther = DataIn.GetBool();
       
            // Example: a count of 3 means three uint ids follow; a count of 0 adds nothing.
            UInt16 playerCount = DataIn.GetUShort();
            for (int i = 0; i < playerCount; ++i)
            {
                uint playerid = DataIn.GetUInt();
                m_TeamMember.Add(playerid);
            }
        }
    }
}
