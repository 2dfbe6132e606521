/*
 * Decodes a Lantern room's full state: settings, two fixed four-slot position arrays, dancer and
 * audience player lists, and three maps for device invites, devices in use and poses. Each
 * variable-length section starts with a ushort count. The sections follow strictly in that order,
 * so every earlier section must consume exactly its own bytes for the later ones to read
 * correctly.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternRoomCompleteInfo
    {
        public uint m_nRoomID;
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public bool m_bHasPwd;
        public bool m_bIsHost;
        public bool m_bSingle;
        public bool m_bTenTimes;
        public uint m_nTargetScore;
        public ushort m_nCrystalNeed;
        public byte m_nZoneID;
        public byte m_nStageID;
        public byte m_SceneID;
        public Int16 m_SongID;
        public byte m_Mode;
        public byte m_Level;
        public byte[] m_szPosDancer = new byte[4];
        public List<RoomPlayerInfo> m_lstDancer = new List<RoomPlayerInfo>();
        public byte[] m_szPosAudience = new byte[4];
        public List<RoomPlayerInfo> m_lstAudience = new List<RoomPlayerInfo>();

        /// <summary>
        /// Keyed by slot ID; the byte value is read into a local named price.
        /// </summary>
        public Dictionary<byte, byte> m_DeviceInviteType = new Dictionary<byte, byte>();
        /// <summary>
        /// Keyed by role ID, with a device ID byte as the value.
        /// </summary>
        public Dictionary<uint, byte> m_MapUsingDevices = new Dictionary<uint, byte>();
        /// <summary>
        /// Keyed by role ID, with a pose byte as the value.
        /// </summary>
        public Dictionary<uint, byte> m_MapPosing = new Dictionary<uint, byte>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_bIsHost = DataIn.GetBool();
            m_bSingle = DataIn.GetBool();
            m_bTenTimes = DataIn.GetBool();
            m_nTargetScore = DataIn.GetUInt();
            m_nCrystalNeed = DataIn.GetUShort();
            m_nZoneID = DataIn.GetByte();
            m_nStageID = DataIn.GetByte();
            m_SceneID = DataIn.GetByte();
            m_SongID = DataIn.GetShort();
            m_Mode = DataIn.GetByte();
            m_Level = DataIn.GetByte();

            // Reads a fixed four bytes for each array, independent of any count in the buffer. The
            // arrays are overwritten in place.
            for (int i = 0; i < 4; ++i)
            {
                m_szPosDancer[i] = DataIn.GetByte();
            }
            for (int i = 0; i < 4; ++i)
            {
                m_szPosAudience[i] = DataIn.GetByte();
            }

            // DancerList
            int length = DataIn.GetUShort();
            // Each player uses RoomPlayerInfo's doDecode_Lantern, which has to consume exactly one
            // player's bytes. Players are appended to the list, not replaced.
            for (int i = 0; i < length; i++)
            {
                RoomPlayerInfo playerInfo = new RoomPlayerInfo();
                playerInfo.doDecode_Lantern(DataIn);
                m_lstDancer.Add(playerInfo);
            }

            // AudienceList
            length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                RoomPlayerInfo playerInfo = new RoomPlayerInfo();
                playerInfo.doDecode_Lantern(DataIn);
                m_lstAudience.Add(playerInfo);
            }

            // DeviceInviteMode
            length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                byte slotID = DataIn.GetByte();
                byte price = DataIn.GetByte();
                // Dictionary.Add throws ArgumentException on a repeated key, so a duplicate slot
                // ID, or decoding twice into the same instance, stops the decode here.
                m_DeviceInviteType.Add(slotID, price);
            }

            // MapUsingDevices
            length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                uint roleid = DataIn.GetUInt();
                byte deviceID = DataIn.GetByte();
                // The same duplicate-key rule applies: a role ID that appears twice makes Add
                // throw, and the remaining sections are not read.
                m_MapUsingDevices.Add(roleid, deviceID);
            }

            // MapPosing
            length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                uint roleid = DataIn.GetUInt();
                byte pose = DataIn.GetByte();
                // The pose map is the last section, so it is filled only if every earlier count
                // and record was read correctly.
                m_MapPosing.Add(roleid, pose);
            }
        }
    }
}
