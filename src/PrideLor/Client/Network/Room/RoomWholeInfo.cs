/*
 * Decodes a full room snapshot from one buffer in strict wire order. First come fixed-size header
 * fields, then two 4-byte seat arrays. After that come five sections, each led by a 2-byte count:
 * dancers, audience, slot-to-device pairs, role-to-device pairs and role-to-pose pairs. Every read
 * depends on the width of the one before, so adding or reordering a field shifts everything after
 * it.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A whole room as the server sends it, laid out as LanternRoomCompleteInfo is.
    /// </summary>
    public class RoomWholeInfo
    {
        public uint m_nRoomID;
        public string m_strRoomName = string.Empty;
        public byte m_nRoomColor;
        public string m_strRoomPwd = string.Empty;
        public bool m_bHasPwd;
        public bool m_bIsHost;
        public int m_WaitRoomSceneId;
        public byte m_nScene;
        public Int16 m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;
        public byte m_nRoomDanceMode;
        public uint m_ClothEffectTransformID;
        /// <summary>
        /// Both seat arrays always hold exactly 4 bytes, and decode fills all four positions
        /// whatever the player counts are.
        /// </summary>
        public byte[] m_szPosDancer = new byte[4];
        public List<RoomPlayerInfo> m_lstDancer = new List<RoomPlayerInfo>();
        public byte[] m_szPosAudience = new byte[4];
        public List<RoomPlayerInfo> m_lstAudience = new List<RoomPlayerInfo>();

        /// <summary>
        /// These are keyed maps, not lists. If a key repeats on the wire, the later value replaces
        /// the earlier one.
        /// </summary>
        public Dictionary<byte, byte> m_lstDevices = new Dictionary<byte, byte>();
        public Dictionary<uint, byte> m_MapUsingDevices = new Dictionary<uint, byte>();
        public Dictionary<uint, byte> m_MapPosing = new Dictionary<uint, byte>();

        /// <summary>
        /// The dancer and audience lists and the three maps are only added to, never cleared, so
        /// decode into a fresh instance.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_nRoomColor = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_bIsHost = DataIn.GetBool();
            m_WaitRoomSceneId = DataIn.GetInt();
            m_nScene = DataIn.GetByte();
            // The music value is a signed 2-byte integer, unlike the unsigned counts read later.
            m_nMusic = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_nRoomDanceMode = DataIn.GetByte();
            m_ClothEffectTransformID = DataIn.GetUInt();

            for (int i = 0; i < 4; ++i)
            {
                m_szPosDancer[i] = DataIn.GetByte();
            }
            for (int i = 0; i < 4; ++i)
            {
                m_szPosAudience[i] = DataIn.GetByte();
            }

            // The same local holds each section's count in turn. For example, counts of 2 dancers
            // and 0 audience read two RoomPlayerInfo records, then go straight to the device
            // count.
            int length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                RoomPlayerInfo playerInfo = new RoomPlayerInfo();
                playerInfo.doDecode(DataIn);
                m_lstDancer.Add(playerInfo);
            }
            length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                RoomPlayerInfo playerInfo = new RoomPlayerInfo();
                playerInfo.doDecode(DataIn);
                m_lstAudience.Add(playerInfo);
            }
            length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                // The slot ID must be read before its value byte, because the indexer line takes
                // the next byte as the value.
                byte slotID = DataIn.GetByte();
                m_lstDevices[slotID] = DataIn.GetByte();
            }
            length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                // The role ID is a 4-byte unsigned value followed by one value byte, so each entry
                // in these two role maps takes 5 bytes.
                uint roleid = DataIn.GetUInt();
                m_MapUsingDevices[roleid] = DataIn.GetByte();
            }
            length = DataIn.GetUShort();
            for (int i = 0; i < length; i++)
            {
                uint roleid = DataIn.GetUInt();
                m_MapPosing[roleid] = DataIn.GetByte();
            }
        }
    }
}
