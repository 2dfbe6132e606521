/*
 * Holds the client-side records for multiplayer amusement rooms and their players. Each record is
 * filled either by reading fields in a fixed order from a NetReadBuffer or by copying from another
 * record type. AmusementRoomInfo.DoDecode reads the room header first. It then reads each player
 * through AmusementPlayer.DoDecode, followed by the device invite pairs, the actions, the events
 * and finally the room colour, so every read must match the sender's byte layout exactly.
 * AmusementRoomBrief keeps only a per-sex head count for list display, and GetBriefAttr turns a
 * player record into a BriefAttr. The smaller classes decode interaction counts and collision
 * data.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using System.Collections.Generic;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Network.Amusement
{
    //多人游戏房间玩家信息
    public class AmusementPlayer : RoomPlayerInfo
    {
        /// <summary>
        /// A nonzero value makes IsBusy return true; neither the decode path nor the copy paths
        /// here set it.
        /// </summary>
        public int m_PoseAniID;
        /// <summary>
        /// A nonzero value also makes IsBusy return true, in the same way as the pose id.
        /// </summary>
        public int m_ItemIndex;
        public bool m_IsInviter;

        public AmusementPlayer()
        {
        }

        /// <summary>
        /// Copies the shared room-player fields one by one, while m_PoseAniID, m_ItemIndex and
        /// m_IsInviter keep their defaults of 0, 0 and false. The packets and the medal collection
        /// are assigned rather than rebuilt.
        /// </summary>
        public AmusementPlayer(RoomPlayerInfo player)
        {
            m_RoleId = player.m_RoleId;
            m_RoleName = player.m_RoleName;
            m_IsHost = player.m_IsHost;
            m_RoleSex = player.m_RoleSex;
            m_RoleSkin = player.m_RoleSkin;
            m_DanceGroupPos = player.m_DanceGroupPos;
            m_DanceGroupName = player.m_DanceGroupName;
            m_DanceGroupBadgeId = player.m_DanceGroupBadgeId;
            m_DanceGroupEffectId = player.m_DanceGroupEffectId;
            m_IsVIP = player.m_IsVIP;
            m_VIPLevel = player.m_VIPLevel;
            m_nMoveType = player.m_nMoveType;
            m_nTransformId = player.m_nTransformId;
            m_nSkinCandyColor = player.m_nSkinCandyColor;
            m_fOrient = player.m_fOrient;
            m_fPosX = player.m_fPosX;
            m_fPosY = player.m_fPosY;
            m_fPosZ = player.m_fPosZ;
            m_ItemPacket = player.m_ItemPacket;
            m_GenePacket = player.m_GenePacket;
            m_listMedalInfo = player.m_listMedalInfo;
            m_nCurVehicleID = player.m_nCurVehicleID;
            m_nCurVehicleOwnerID = player.m_nCurVehicleOwnerID;
            m_nCurVehiclePos = player.m_nCurVehiclePos;
        }

        /// <summary>
        /// Fills only the role id, role name and dance group position from the show member; every
        /// other field keeps its default value.
        /// </summary>
        public static AmusementPlayer CreateFromTShowMemberInfo(TShowMemberInfo tmi)
        {
            AmusementPlayer ap = new AmusementPlayer();
            ap.m_RoleId = tmi.nRoleID;
            ap.m_RoleName = tmi.m_strRoleName;

            ap.m_DanceGroupPos = tmi.m_DanceGroupPos;

            return ap;
        }

        //将AmusementPlayer信息从网络流数据中反序列化出来
        public void DoDecode(NetReadBuffer DataIn)
        {
            // Each Get call advances the read position, so the statement order here is the wire
            // format, and reordering any two lines shifts every later field.
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_IsHost = DataIn.GetBool();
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

            // This ushort is read and discarded; it still has to be consumed so the item and gene
            // byte blocks that follow start at the right offset.
            DataIn.GetUShort();
            // When GetFixLenBytes returns null, no new buffer is created and m_ItemPacket keeps
            // whatever it held before; the gene packet below is handled the same way.
            byte[] dataItem = DataIn.GetFixLenBytes();
            if (dataItem != null)
                m_ItemPacket = new NetReadBuffer(dataItem);
            byte[] dataGene = DataIn.GetFixLenBytes();
            if (dataGene != null)
                m_GenePacket = new NetReadBuffer(dataGene);

            // The medal count is followed by that many medal records. They are appended to the
            // existing list, so decoding twice into the same object leaves both sets of medals in
            // it.
            ushort nMedalsCount = DataIn.GetUShort();
            for (int i = 0; i < nMedalsCount; ++i)
            {
                MedalDisplayInfo info = new MedalDisplayInfo();
                info.doDecode(DataIn);
                m_listMedalInfo.Add(info);
            }
            // The vehicle id, owner id and seat position are the last three fields of a player
            // record.
            m_nCurVehicleID = DataIn.GetUInt();
            m_nCurVehicleOwnerID = DataIn.GetUInt();
            m_nCurVehiclePos = DataIn.GetInt();
        }
        public BriefAttr GetBriefAttr()
        {
            BriefAttr attr = new BriefAttr();
            attr.m_nRoleID = m_RoleId;
            attr.m_strRoleName = m_RoleName;
            // The sex byte is compared with Sex_Type.Male; any other value, including unknown
            // ones, gives a girl.
            attr.m_bIsBoy = (m_RoleSex == (byte)Sex_Type.Male) ? true : false;
            attr.m_nSkinColor = m_RoleSkin;
            attr.m_strDanceGroup = m_DanceGroupName;
            attr.m_nDanceGroupPos = m_DanceGroupPos;
            // The badge and effect ids are ushort on the wire but narrowed to byte here, so only
            // the low 8 bits survive; for example, 300 becomes 44.
            attr.m_nBadgeId = (byte)m_DanceGroupBadgeId;
            attr.m_nEffectId = (byte)m_DanceGroupEffectId;
            attr.m_bIsVIP = m_IsVIP;
            attr.m_nVIPLevel = m_VIPLevel;
            attr.m_nTransformId = m_nTransformId;
            attr.m_nSkinCandyColor = m_nSkinCandyColor;
            // The vehicle id is reported only when the player owns the vehicle. A passenger gets
            // 0, while the seat position below is still copied in either case.
            if (m_nCurVehicleOwnerID == m_RoleId)
            {
                attr.m_nVehicleID = m_nCurVehicleID;
            }
            else
            {
                attr.m_nVehicleID = 0;
            }
            attr.m_nVehiclePos = m_nCurVehiclePos;

            // Medals are keyed by type narrowed to byte, so the first medal of each type wins and
            // later ones with the same key are logged and dropped.
            for (int i = 0; i < m_listMedalInfo.Count; ++i)
            {
                byte nMedalType = (byte)m_listMedalInfo[i].m_nType;
                if (!attr.m_dicMedals.ContainsKey(nMedalType))
                {
                    attr.m_dicMedals.Add(nMedalType, m_listMedalInfo[i].m_strIcon);
                }
                else
                {
                    Debug.Log("AmusementPlayer GetBriefAttr, Medal Type has same key: " + nMedalType);
                }
            }
            return attr;
        }

        //判断这个player对象是否仍在表演动作、使用道具等
        public bool IsBusy()
        {
            // Busy means a pose animation or an item is in use; both ids at 0 gives false.
            bool a_bIsBusy = false;
            if (m_PoseAniID != 0)
                a_bIsBusy = true;
            else if (m_ItemIndex != 0)
                a_bIsBusy = true;

            return a_bIsBusy;
        }
    }

    //多人游戏房间信息
    public class AmusementRoomInfo
    {
        /// <summary>
        /// Stays false after DoDecode; only CreateAmusementRoomInfo sets it to true.
        /// </summary>
        public bool m_isCatWalk = false;
        public uint m_RoomID;
        public byte m_SceneID;
        public byte m_TitelID;
        public string m_RoomName = string.Empty;
        public bool m_HasPwd;
        public string m_RoomPwd = string.Empty;
        public bool m_IsHost;
        public byte m_RoomCapacity;
        public int m_RoomCapacityMax;
        public byte m_RoomType;
        public byte m_nRoomColor;
        public List<AmusementPlayer> m_PlayerList = new List<AmusementPlayer>();
        public List<AmusementActionParam> m_ActionList = new List<AmusementActionParam>();
        public List<AmusementEventParam> m_EventList = new List<AmusementEventParam>();
        /// <summary>
        /// Maps device type to invite type and is filled only by DoDecode.
        /// </summary>
        public Dictionary<byte, byte> m_DeviceInviteType = new Dictionary<byte, byte>();
        /// <summary>
        /// This map and m_mapPosing are assigned only by CreateAmusementRoomInfo and stay null on
        /// the DoDecode path.
        /// </summary>
        public Dictionary<uint, byte> m_mapUsingDevice;
        public Dictionary<uint, byte> m_mapPosing;

        public AmusementRoomInfo()
        {

        }

        //将AmusementRoomInfo信息从网络流数据中反序列化出来
        public void DoDecode(NetReadBuffer DataIn)
        {
            // Unlike the brief record, the password string comes before the has-password flag
            // here.
            m_RoomID = DataIn.GetUInt();
            m_RoomName = DataIn.GetPerfixString();
            m_RoomPwd = DataIn.GetPerfixString();
            m_HasPwd = DataIn.GetBool();
            m_RoomCapacityMax = DataIn.GetInt();
            m_IsHost = DataIn.GetBool();
            m_TitelID = DataIn.GetByte();
            m_SceneID = DataIn.GetByte();
            m_RoomCapacity = DataIn.GetByte();
            m_RoomType = DataIn.GetByte();
            // The same counter variable is reused for the four successive list counts: players,
            // device invites, actions and events.
            ushort uPlayerCount = DataIn.GetUShort();
            for (int i = 0; i < uPlayerCount; i++)
            {
                AmusementPlayer player = new AmusementPlayer();
                player.DoDecode(DataIn);
                m_PlayerList.Add(player);
            }
            uPlayerCount = DataIn.GetUShort();
            for (int i = 0; i < uPlayerCount; i++)
            {
                byte devType = DataIn.GetByte();
                byte inviteType = DataIn.GetByte();
                // Dictionary.Add throws if the same device type arrives twice in one record.
                m_DeviceInviteType.Add(devType, inviteType);
            }
            uPlayerCount = DataIn.GetUShort();
            for (int i = 0; i < uPlayerCount; i++)
            {
                // Only Pose and UseItem entries are decoded and kept; for any other type byte,
                // nothing beyond that byte is read for the entry.
                byte actionType = DataIn.GetByte();
                if (actionType == (byte)AmuseEventActionType.AmuseEventAction_Pose)
                {
                    AmusementActionParam_Pose param = new AmusementActionParam_Pose();
                    param.DoDecode(DataIn);
                    m_ActionList.Add(param);
                }
                else if (actionType == (byte)AmuseEventActionType.AmuseEventAction_UseItem)
                {
                    AmusementActionParam_UseItem param = new AmusementActionParam_UseItem();
                    param.DoDecode(DataIn);
                    m_ActionList.Add(param);
                }
            }
            uPlayerCount = DataIn.GetUShort();
            for (int i = 0; i < uPlayerCount; i++)
            {
                AmusementEvent eventType = (AmusementEvent)DataIn.GetByte();
                // The singleton factory maps the event byte to a parameter object. When it returns
                // null, the error is logged and none of that event's payload is read.
                AmusementEventParam param = InstanceBase<AmusementEventParamFactory>.Instance.CreateProduct(eventType);
                if (param != null)
                {
                    param.DoDecode(DataIn);
                    m_EventList.Add(param);
                }
                else
                {
                    Debug.LogError("AmusementRoomInfo.DoDecode param can not be null.");
                }
            }

            // The room colour is the final field, read only after all four lists.
            m_nRoomColor = DataIn.GetByte();
        }



        /// <summary>
        /// Builds a catwalk room from the whole-room info. The player list and the two maps are
        /// assigned directly, not rebuilt, the maximum capacity is fixed at 10, and the room is
        /// marked as catwalk.
        /// </summary>
        public static AmusementRoomInfo CreateAmusementRoomInfo(NewAmuseRoomWholeInfo roomInfo)
        {
            AmusementRoomInfo amInfo = new AmusementRoomInfo();

            amInfo.m_RoomID = roomInfo.m_nRoomID;
            amInfo.m_SceneID = roomInfo.m_nRoomScene;
            amInfo.m_RoomName = roomInfo.m_strRoomName;
            amInfo.m_HasPwd = roomInfo.m_bHasPwd;
            amInfo.m_RoomPwd = roomInfo.m_strRoomPwd;
            amInfo.m_IsHost = roomInfo.m_bHost;
            amInfo.m_RoomCapacity = roomInfo.m_nRoomCapacity;
            amInfo.m_RoomType = roomInfo.m_nRoomType;
            amInfo.m_PlayerList = roomInfo.m_listPlayers;
            amInfo.m_mapUsingDevice = roomInfo.m_mapUsingDevice;
            amInfo.m_mapPosing = roomInfo.m_mapPosing;

            amInfo.m_RoomCapacityMax = 10;
            amInfo.m_isCatWalk = true;

            return amInfo;
        }
    }

    //多人游戏房间海报信息
    public class AmusementRoomBrief
    {
        public bool m_isCatWalk = false;
        public uint m_RoomID;
        public string m_RoomName = string.Empty;
        public bool m_HasPwd;
        public byte m_Title;
        public byte m_Scene;
        public byte m_Color;
        public byte m_nCapacity;
        public bool m_IsTop;

        /// <summary>
        /// Head counts indexed by sex byte; the array is created with three slots in DoDecode.
        /// </summary>
        private int[] m_PlayerSex;

        public AmusementRoomBrief()
        {

        }

        /// <summary>
        /// Returns 0 before DoDecode has run or when the sex value is at or past the array length.
        /// </summary>
        public int GetCountBySex(Sex_Type sex)
        {
            int a_Sex = (int)sex;
            return (m_PlayerSex != null && a_Sex < m_PlayerSex.Length) ? m_PlayerSex[a_Sex] : 0;
        }
        //将AmusementRoomInfo信息从网络流数据中反序列化出来
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoomID = DataIn.GetUInt();
            m_RoomName = DataIn.GetPerfixString();
            m_HasPwd = DataIn.GetBool();
            m_Title = DataIn.GetByte();
            m_Scene = DataIn.GetByte();
            m_Color = DataIn.GetByte();
            m_nCapacity = DataIn.GetByte();
            m_IsTop = DataIn.GetBool();

            // A fresh array on each decode resets the counts. Sex bytes of 3 or more are skipped;
            // for example, sexes 1, 2, 1 give the counts [0, 2, 1].
            m_PlayerSex = new int[3];
            byte Sex = 0;
            ushort PlayerCount = DataIn.GetUShort();
            for (int i = 0; i < PlayerCount; i++)
            {
                Sex = DataIn.GetByte();
                if (Sex < m_PlayerSex.Length)
                {
                    m_PlayerSex[Sex]++;
                }
            }
        }
    }


    //多人游戏互动动作信息
    public class AmusementInteractActionInfo
    {
        public int m_nUseCount;
        public byte m_nActionId;

        public AmusementInteractActionInfo()
        {
        }

        /// <summary>
        /// Reads the use count as an int, then the action id as a byte.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nUseCount = DataIn.GetInt();
            m_nActionId = DataIn.GetByte();
        }
    }

    public class AsmusementCollisionConfig
    {
        public uint m_VictorDistance;
        public uint m_LoserDistance;
        public uint m_CantOptTime;
        public float m_VictorMoveTime;
        public float m_LoserMoveTime;

        public AsmusementCollisionConfig()
        {

        }

        /// <summary>
        /// Reads the two distances and the lock time as uint, then the two move times as float, in
        /// that order.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_VictorDistance = DataIn.GetUInt();
            m_LoserDistance = DataIn.GetUInt();
            m_CantOptTime = DataIn.GetUInt();
            m_VictorMoveTime = DataIn.GetFloat();
            m_LoserMoveTime = DataIn.GetFloat();
        }
    }

    public class AmusementCollisionInfo
    {
        public uint m_RoleId;
        public ushort m_Angle;

        public AmusementCollisionInfo()
        {

        }

        /// <summary>
        /// Reads the role id, then the angle as a ushort.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_Angle = DataIn.GetUShort();
        }
    }
}
