using System.Collections.Generic;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A player in a room as the server sends it: who it is and where it is in the room (dancer or
    /// audience, its place, its state and team), then its look, its position in the scene, its
    /// items and genes, its medals and its vehicle.
    /// </summary>
    public class RoomPlayerInfo
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
        public bool m_IsHost;
        public byte m_nRoleType;
        public int m_nRolePos;
        public byte m_nRoleState;
        public byte m_nColorTeam;
        public bool m_bIsBoss;

        public byte m_RoleSex;
        public byte m_RoleSkin;
        public byte m_DanceGroupPos;
        public string m_DanceGroupName = string.Empty;
        public ushort m_DanceGroupBadgeId;
        public ushort m_DanceGroupEffectId;
        public bool m_IsVIP;
        public ushort m_VIPLevel;
        public byte m_nMoveType;
        public ushort m_nTransformId;
        public uint m_nSkinCandyColor;
        public float m_fOrient;
        public float m_fPosX;
        public float m_fPosY;
        public float m_fPosZ;
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;
        public List<MedalDisplayInfo> m_listMedalInfo = new List<MedalDisplayInfo>();
        public uint m_nCurVehicleID;
        public uint m_nCurVehicleOwnerID;
        public int m_nCurVehiclePos;

        public LanternRoomPlayerInfo m_LanternInfo;

        /// <summary>
        /// The room fields (role id, name, host flag, role type, place, state, team colour), then
        /// the rest in the order of the amusement player's: sex, skin, dance group, VIP, move type,
        /// transform, skin candy colour, orientation and position, a ushort, the item and gene
        /// blocks, the medals and the vehicle.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_IsHost = DataIn.GetBool();
            m_nRoleType = DataIn.GetByte();
            m_nRolePos = DataIn.GetByte();
            m_nRoleState = DataIn.GetByte();
            m_nColorTeam = DataIn.GetByte();
            m_RoleSex = DataIn.GetByte();
            m_RoleSkin = DataIn.GetByte();
            m_DanceGroupPos = DataIn.GetByte();
            m_DanceGroupName = DataIn.GetPerfixString();
            m_DanceGroupBadgeId = DataIn.GetUShort();
            m_DanceGroupEffectId = DataIn.GetUShort();
            m_IsVIP = DataIn.GetBool();
            m_VIPLevel = DataIn.GetUShort();
            m_nMoveType = DataIn.GetByte();
            m_nTransformId = DataIn.GetUShort();
            m_nSkinCandyColor = DataIn.GetUInt();
            m_fOrient = DataIn.GetFloat();
            m_fPosX = DataIn.GetFloat();
            m_fPosY = DataIn.GetFloat();
            m_fPosZ = DataIn.GetFloat();
            DataIn.GetUShort();
            byte[] dataItem = DataIn.GetFixLenBytes();
            if (dataItem != null)
            {
                m_ItemPacket = new NetReadBuffer(dataItem);
            }
            byte[] dataGene = DataIn.GetFixLenBytes();
            if (dataGene != null)
            {
                m_GenePacket = new NetReadBuffer(dataGene);
            }
            m_listMedalInfo.Clear();
            ushort nMedalsCount = DataIn.GetUShort();
            for (int i = 0; i < nMedalsCount; ++i)
            {
                MedalDisplayInfo info = new MedalDisplayInfo();
                info.doDecode(DataIn);
                m_listMedalInfo.Add(info);
            }
            m_nCurVehicleID = DataIn.GetUInt();
            m_nCurVehicleOwnerID = DataIn.GetUInt();
            m_nCurVehiclePos = DataIn.GetInt();
        }

        /// <summary>
        /// As doDecode, then the player's lantern state.
        /// </summary>
        public void doDecode_Lantern(NetReadBuffer DataIn)
        {
            doDecode(DataIn);
            m_LanternInfo = new LanternRoomPlayerInfo();
            m_LanternInfo.doDecode(DataIn);
        }

        /// <summary>
        /// A dance group challenge player is a room player with nothing more.
        /// </summary>
        public void doDecode_Challenge(NetReadBuffer DataIn)
        {
            doDecode(DataIn);
        }
    }
}
