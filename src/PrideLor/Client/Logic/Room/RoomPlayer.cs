using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// A player in the room: who it is, whether it dances or watches and at which place, its state,
    /// team and marks, what it does with the room's things, and the info the server sent for it.
    /// </summary>
    public class RoomPlayer
    {
        private RoomPlayerInfo m_Info;

        public uint RoleID;
        public string RoleName = string.Empty;
        public Sex_Type RoleSex;
        public RoleRoomType RoleType;
        public int RolePos;
        public RoleRoomState RoleState;
        public RoomTeamColor TeamColor = RoomTeamColor.NONE;
        public HeartBeatTeam HBTeam = HeartBeatTeam.NONE;
        public bool IsHost;
        public bool IsBoss;
        public bool IsVIP;
        public ushort VIPLevel;
        public RoomMark MarkInfo = new RoomMark();
        public LanternRoomPlayerInfo m_LanternInfo;

        public int m_ItemIndex;
        public int m_PoseAniID;
        public bool m_IsInviter;
        // The vehicle the player rides, its owner and the seat in it; the vehicle logic updates them.
        public uint m_nCurVehicleID;
        public uint m_nCurVehicleOwnerID;
        public int m_nCurVehiclePos;
        // Where the player stands in the room scene and which way it faces.
        public float m_fPosX;
        public float m_fPosY;
        public float m_fPosZ;
        public float m_fOrient;

        public void Serialize(RoomPlayerInfo info)
        {
            m_Info = info;
            RoleID = info.m_RoleId;
            RoleName = info.m_RoleName;
            RoleSex = (Sex_Type)info.m_RoleSex;
            RoleType = (RoleRoomType)info.m_nRoleType;
            RolePos = info.m_nRolePos;
            RoleState = (RoleRoomState)info.m_nRoleState;
            TeamColor = (RoomTeamColor)info.m_nColorTeam;
            IsHost = info.m_IsHost;
            IsBoss = info.m_bIsBoss;
            IsVIP = info.m_IsVIP;
            VIPLevel = info.m_VIPLevel;
            m_LanternInfo = info.m_LanternInfo;
            m_nCurVehicleID = info.m_nCurVehicleID;
            m_nCurVehicleOwnerID = info.m_nCurVehicleOwnerID;
            m_nCurVehiclePos = info.m_nCurVehiclePos;
            m_fPosX = info.m_fPosX;
            m_fPosY = info.m_fPosY;
            m_fPosZ = info.m_fPosZ;
            m_fOrient = info.m_fOrient;
        }

        /// <summary>
        /// What building the player's avatar needs: the role, its look and dance group, VIP state,
        /// vehicle (only as its owner; a passenger keeps just the seat) and medals.
        /// </summary>
        public BriefAttr GetBriefAttr()
        {
            BriefAttr attr = new BriefAttr();
            attr.m_nRoleID = RoleID;
            attr.m_strRoleName = RoleName;
            attr.m_bIsBoy = RoleSex == Sex_Type.Male;
            attr.m_bIsVIP = IsVIP;
            attr.m_nVIPLevel = VIPLevel;
            if (m_Info != null)
            {
                attr.m_nSkinColor = m_Info.m_RoleSkin;
                attr.m_strDanceGroup = m_Info.m_DanceGroupName;
                attr.m_nDanceGroupPos = m_Info.m_DanceGroupPos;
                attr.m_nBadgeId = (byte)m_Info.m_DanceGroupBadgeId;
                attr.m_nEffectId = (byte)m_Info.m_DanceGroupEffectId;
                attr.m_nTransformId = m_Info.m_nTransformId;
                attr.m_nSkinCandyColor = m_Info.m_nSkinCandyColor;
                attr.m_nVehicleID = m_nCurVehicleOwnerID == RoleID ? m_nCurVehicleID : 0;
                attr.m_nVehiclePos = m_nCurVehiclePos;
                for (int i = 0; i < m_Info.m_listMedalInfo.Count; ++i)
                {
                    byte nMedalType = (byte)m_Info.m_listMedalInfo[i].m_nType;
                    if (!attr.m_dicMedals.ContainsKey(nMedalType))
                    {
                        attr.m_dicMedals.Add(nMedalType, m_Info.m_listMedalInfo[i].m_strIcon);
                    }
                }
            }
            return attr;
        }

        /// <summary>
        /// A player in a pose or on one of the room's things can not be asked to interact.
        /// </summary>
        public bool IsBusy()
        {
            return m_PoseAniID != 0 || m_ItemIndex != 0;
        }

        public void SetAsState(RoleRoomState state)
        {
            RoleState = state;
        }

        public void SetTeamColor(RoomTeamColor color)
        {
            TeamColor = color;
        }

        public void ChangeType(RoleRoomType type, int pos)
        {
            RoleType = type;
            RolePos = pos;
        }

        public void SetVIPInfo(bool isVIP, ushort nVIPLevel)
        {
            IsVIP = isVIP;
            VIPLevel = nVIPLevel;
        }

        public void SetAsHost()
        {
            IsHost = true;
        }

        public void DismissHost()
        {
            IsHost = false;
        }
    }
}
