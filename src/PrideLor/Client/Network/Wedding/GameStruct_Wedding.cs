/*
 * Defines the wedding records that the wedding messages decode field by field from a shared
 * NetReadBuffer: room summaries, the full room with its guests, guest details, blessing-rank rows,
 * wedding status rows, person data, bless-card data and bless-card styles. Each DoDecode reads its
 * fields in wire order, and nested records continue from the same buffer position, so a record
 * must consume exactly its own bytes for the next one to line up. WeddingRoomPlayer can also turn
 * itself into a PrideLor.Client.Common.BriefAttr.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Wedding
{
    /// <summary>
    /// Summary of one wedding room, as listed in GameMsg_S2C_RequestWeddingRoomListRes.
    /// </summary>
    public class WeddingRoomBriefInfo
    {
        public uint m_nRoomID;
        public string m_strRoomName = string.Empty;
        public bool m_bHasPwd = false;
        public byte m_nWeddingType;
        /// <summary>
        /// The array length fixes the layout: DoDecode reads as many bytes as the array holds,
        /// which is eight, so resizing the array changes how many bytes are consumed.
        /// </summary>
        public byte[] m_szPlayerSex = new byte[8];
        public uint m_nGroomID;
        public string m_strGroomName = string.Empty;
        public uint m_nBrideID;
        public string m_strBrideName = string.Empty;

        public WeddingRoomBriefInfo()
        {

        }
        /// <summary>
        /// Reads the room ID, name, password flag and wedding type, then the eight sex bytes, then
        /// the groom and the bride, each as an ID followed by a name.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_nWeddingType = DataIn.GetByte();

            for (int i = 0; i < m_szPlayerSex.Length; ++i)
            {
                m_szPlayerSex[i] = DataIn.GetByte();
            }
            m_nGroomID = DataIn.GetUInt();
            m_strGroomName = DataIn.GetPerfixString();
            m_nBrideID = DataIn.GetUInt();
            m_strBrideName = DataIn.GetPerfixString();
        }
    }

    /// <summary>
    /// Full state of a wedding room as delivered by GameMsg_S2C_EnterWeddingRoomSuc, including
    /// every guest.
    /// </summary>
    public class WeddingRoomWholeInfo
    {
        public uint m_nRoomID;
        public uint m_nGroomID;
        public uint m_nBrideID;
        public uint m_nPairID;
        public string m_strRoomName = string.Empty;
        public bool m_bHasPwd;
        public string m_strRoomPwd = string.Empty;
        public bool m_bIsHost = false;
        public byte m_nWeddingType;
        public float m_nWeddingTimeRemain;
        public List<WeddingRoomPlayer> m_GuestList = new List<WeddingRoomPlayer>();

        public WeddingRoomWholeInfo()
        {

        }
        /// <summary>
        /// The wire order differs from the field order: the pair ID follows the room ID, and the
        /// name comes before the groom and bride IDs.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_nPairID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_nGroomID = DataIn.GetUInt();
            m_nBrideID = DataIn.GetUInt();
            m_bHasPwd = DataIn.GetBool();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bIsHost = DataIn.GetBool();
            m_nWeddingType = DataIn.GetByte();

            // The uint duration is converted implicitly to float with no change of unit, so a
            // duration of 600 becomes 600.0f in m_nWeddingTimeRemain.
            uint duration = DataIn.GetUInt();
            m_nWeddingTimeRemain = duration;

            // Guests are appended to m_GuestList, and each guest consumes its own variable-length
            // data before the next one begins.
            ushort guestCount = DataIn.GetUShort();

            for (int i = 0; i < guestCount; ++i)
            {
                WeddingRoomPlayer tmp = new WeddingRoomPlayer();
                tmp.DoDecode(DataIn);
                m_GuestList.Add(tmp);
            }
        }
    }

    /// <summary>
    /// Details of one guest in a wedding room, covering appearance data, position, medals and
    /// vehicle seat; it is decoded from the wire and can be turned into a BriefAttr.
    /// </summary>
    public class WeddingRoomPlayer
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
        public byte m_RoleSex;
        public byte m_RoleSkin;
        public string m_DanceGroupName = string.Empty;
        public byte m_DanceGroupPos;
        public ushort m_nDnaceGroupBadge;
        public ushort m_nDanceGroupEffect;
        public bool m_IsHost = false;
        public byte m_PlayerType;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        public byte m_nMoveType;
        public float m_fOrient;
        public float m_fPosX;
        public float m_fPosY;
        public float m_fPosZ;
        public ushort m_nTransformId;    //相对是否变为了小孩，0变回来，1变小孩
        public uint m_nSkinCandyColor;	//糖果肤色   
        public uint m_nTitleId;          //称号ID
        /// <summary>
        /// Wraps the raw item bytes in their own NetReadBuffer and stays null when GetFixLenBytes
        /// yields null.
        /// </summary>
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;
        public List<PrideLor.Client.Network.Medal.MedalDisplayInfo> m_listMedalInfo = new List<MedalDisplayInfo>();	// 勋章列表

        public uint m_nCurVehicleID = 0;
        public uint m_nCurVehicleOwnerID = 0;
        public int m_nCurVehiclePos = 0;
        public object m_Player = null;
        public WeddingRoomPlayer()
        {

        }
        /// <summary>
        /// Reads identity, dance group, host and VIP data, movement and position, the transform,
        /// candy-colour skin and title values, then two byte blocks, the medal list and finally the
        /// vehicle fields, all in one fixed order.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_RoleSex = DataIn.GetByte();
            m_RoleSkin = DataIn.GetByte();

            m_DanceGroupName = DataIn.GetPerfixString();
            m_DanceGroupPos = DataIn.GetByte();
            m_nDnaceGroupBadge = DataIn.GetUShort();
            m_nDanceGroupEffect = DataIn.GetUShort();

            m_IsHost = DataIn.GetBool();
            m_PlayerType = DataIn.GetByte();

            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();

            m_nMoveType = DataIn.GetByte();
            m_fOrient = DataIn.GetFloat();
            m_fPosX = DataIn.GetFloat();
            m_fPosY = DataIn.GetFloat();
            m_fPosZ = DataIn.GetFloat();
            m_nTransformId = DataIn.GetUShort();   //相对是否变为了小孩，0变回来，1变小孩
            m_nSkinCandyColor = DataIn.GetUInt();	//糖果肤色   
            m_nTitleId = DataIn.GetUInt();         //称号ID

            // Each byte block is taken as a whole and wrapped separately, so its contents are
            // parsed from their own buffer rather than from DataIn.
            byte[] itemBytes = DataIn.GetFixLenBytes();
            if (itemBytes != null)
            {
                m_ItemPacket = new NetReadBuffer(itemBytes);
            }

            byte[] geneBytes = DataIn.GetFixLenBytes();
            if (geneBytes != null)
            {
                m_GenePacket = new NetReadBuffer(geneBytes);
            }

            // The medal count is 16-bit, and each MedalDisplayInfo decodes itself and is appended
            // in wire order. GetBriefAttr relies on that order when it keeps the first medal of
            // each type.
            ushort medalCount = DataIn.GetUShort();
            for (int i = 0; i < medalCount; i++)
            {
                MedalDisplayInfo medalDisplayData = new MedalDisplayInfo();
                medalDisplayData.doDecode(DataIn);
                this.m_listMedalInfo.Add(medalDisplayData);
            }

            m_nCurVehicleID = DataIn.GetUInt();
            m_nCurVehicleOwnerID = DataIn.GetUInt();
            m_nCurVehiclePos = DataIn.GetInt();
        }

        /// <summary>
        /// Copies the guest's fields into a new BriefAttr, narrowing some values and filtering the
        /// vehicle and medal data.
        /// </summary>
        public PrideLor.Client.Common.BriefAttr GetBriefAttr()
        {
            PrideLor.Client.Common.BriefAttr info = new PrideLor.Client.Common.BriefAttr();
            info.m_nRoleID = this.m_RoleId;
            info.m_strRoleName = this.m_RoleName;
            // Any sex byte other than Sex_Type.Male gives m_bIsBoy false.
            info.m_bIsBoy  = (this.m_RoleSex == (byte)Sex_Type.Male) ? true : false;
            info.m_nSkinColor = this.m_RoleSkin;
            info.m_strDanceGroup = this.m_DanceGroupName;
            info.m_nDanceGroupPos = this.m_DanceGroupPos;
            // Badge and effect are narrowed from ushort to byte, so only the low 8 bits survive;
            // for example, 300 becomes 44.
            info.m_nBadgeId = (byte)this.m_nDnaceGroupBadge;
            info.m_nEffectId = (byte)this.m_nDanceGroupEffect;
            info.m_bIsVIP = this.m_bIsVIP;
            info.m_nVIPLevel = this.m_nVIPLevel;
            info.m_nTransformId = this.m_nTransformId;
            info.m_nSkinCandyColor = this.m_nSkinCandyColor;
            info.m_nTitleId = this.m_nTitleId;
            // Only the owner reports the vehicle ID, and a passenger gets 0, though its seat
            // position is still copied. With owner 5 and role 5, vehicle 12 is kept; with owner 5
            // and role 8, the ID is 0.
            if (m_nCurVehicleOwnerID == m_RoleId)
            {
                info.m_nVehicleID = m_nCurVehicleID;
            }
            else
            {
                info.m_nVehicleID = 0;
            }
            info.m_nVehiclePos = m_nCurVehiclePos;

            for (int i = 0; i < this.m_listMedalInfo.Count; i++)
            {
                // The medal type is narrowed to a byte for the dictionary key. When two medals
                // share a type, the first icon is kept and later ones are only logged through
                // UnityEngine.Debug.Log.
                byte nType = (byte)this.m_listMedalInfo[i].m_nType;
                if (!info.m_dicMedals.ContainsKey(nType))
                {
                    info.m_dicMedals.Add(nType, this.m_listMedalInfo[i].m_strIcon);
                }
                else
                {
                    UnityEngine.Debug.Log("WeddingRoomPlayer GetBriefAttr, Medal Type has same key: " + nType);
                }
            }

            return info;
        }

    }

    /// <summary>
    /// One row of the blessing ranking: rank, couple ID, the groom and the bride each as an ID then
    /// a name, and the blessing value, read in that order.
    /// </summary>
    public class BlessingRankItemInfo
    {
        public uint m_nRankId;
        public uint m_nCoupleId;
        public uint m_groomId;
        public string m_strGroomName = string.Empty;
        public uint m_brideId;
        public string m_strBrideName = string.Empty;
        public uint m_nBlessingValue;
        public BlessingRankItemInfo()
        {

        }
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nRankId = DataIn.GetUInt();
            m_nCoupleId = DataIn.GetUInt();
            m_groomId = DataIn.GetUInt();
            m_strGroomName = DataIn.GetPerfixString();
            m_brideId = DataIn.GetUInt();
            m_strBrideName = DataIn.GetPerfixString();
            m_nBlessingValue = DataIn.GetUInt();
        }
    }

    /// <summary>
    /// One wedding record: pair ID, running flag, the groom and the bride each as an ID then a
    /// name, and the blessed flag, read in that order by DoDecode.
    /// </summary>
    public class WeddingStatusItemInfo
    {
        public uint m_nPairId;
        public bool m_bIsRunning = false;
        public uint m_groomId;
        public string m_strGroomName = string.Empty;
        public uint m_brideId;
        public string m_strBrideName = string.Empty;
        public bool m_bBlessed = false;
        public WeddingStatusItemInfo()
        {

        }
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nPairId = DataIn.GetUInt();
            m_bIsRunning = DataIn.GetBool();
            m_groomId = DataIn.GetUInt();
            m_strGroomName = DataIn.GetPerfixString();
            m_brideId = DataIn.GetUInt();
            m_strBrideName = DataIn.GetPerfixString();
            m_bBlessed = DataIn.GetBool();
        }
    }

    /// <summary>
    /// A role's identity together with its item and gene byte blocks, each wrapped in its own
    /// NetReadBuffer when GetFixLenBytes yields data.
    /// </summary>
    public class PersonInfo
    {
        public uint m_nRoleId;
        /// <summary>
        /// Unlike the string fields in the other records, m_roleName has no initializer, so it is
        /// null until DoDecode runs.
        /// </summary>
        public string m_roleName;
        public byte m_cSex;
        public byte m_cSkin;
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;
        public bool m_bHasPet;

        public PersonInfo()
        {

        }
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_roleName = DataIn.GetPerfixString();
            m_cSex = DataIn.GetByte();
            m_cSkin = DataIn.GetByte();

            byte[] itemBytes = DataIn.GetFixLenBytes();
            if (itemBytes != null)
            {
                m_ItemPacket = new NetReadBuffer(itemBytes);
            }
            byte[] geneBytes = DataIn.GetFixLenBytes();
            if (geneBytes != null)
            {
                m_GenePacket = new NetReadBuffer(geneBytes);
            }
        }
    }

    /// <summary>
    /// Data for a couple's bless card: ranking, both partners, several 32-bit scores, the
    /// declaration text, the blessing value, a role ID for the small figure and the card style.
    /// </summary>
    public class WeddingBlessCardInfo
    {
        public uint m_rankId;
        public uint m_coupleId;
        public uint m_maleRoleId;
        /// <summary>
        /// The name fields have no initializer, so they are null until DoDecode runs, while
        /// m_loveDeclaration starts empty.
        /// </summary>
        public string m_maleRoleName;
        public uint m_femaleRoleId;
        public string m_femaleRoleName;
        public uint m_intimacy;                  //亲密度
        public uint m_coupleData;                //恩爱大使
        public uint m_marriageData;              //婚记
        public string m_loveDeclaration = string.Empty;         //爱情宣言
        public uint m_blessingValue;             //祝福值
        public uint m_nSmallRoleId;             //小人ID
        public byte m_nSmallSex;            //小人性别
        public int m_StyleId;

        public WeddingBlessCardInfo()
        {

        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_rankId = DataIn.GetUInt();
            m_coupleId = DataIn.GetUInt();
            m_maleRoleId = DataIn.GetUInt();
            m_maleRoleName = DataIn.GetPerfixString();
            m_femaleRoleId = DataIn.GetUInt();
            m_femaleRoleName = DataIn.GetPerfixString();
            m_intimacy = DataIn.GetUInt();
            m_coupleData = DataIn.GetUInt();
            m_marriageData = DataIn.GetUInt();
            m_loveDeclaration = DataIn.GetPerfixString();
            m_blessingValue = DataIn.GetUInt();

            m_nSmallRoleId = DataIn.GetUInt();
            // m_nSmallSex is not read from the stream and is always set to Sex_Type.Male, so the
            // read that follows the small role ID is the style ID.
            m_nSmallSex = (byte)Sex_Type.Male;
            m_StyleId = DataIn.GetInt();
        }
    }

    /// <summary>
    /// One bless-card style: its ID, an intimacy value, a reward item, two texture names and an
    /// unlocked flag.
    /// </summary>
    public class BlessCardStyleInfo
    {
        public int m_StyleID = 0;
        public int m_Intimacy = 0;
        public RewardItemElem m_LoveMedal;
        public string m_SmallTextureNmae;
        public string m_BigTextureName;
        public bool m_IsUnlocked = false;
        public BlessCardStyleInfo() { }
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_StyleID = DataIn.GetInt();
            m_Intimacy = DataIn.GetInt();
            // Each decode creates a new RewardItemElem, so any previous m_LoveMedal object is
            // replaced rather than refilled.
            m_LoveMedal = new RewardItemElem();
            m_LoveMedal.doDecode(DataIn);

            // The texture names are read after the reward item's own data, so the reward item must
            // consume exactly its bytes for these strings to line up.
            m_SmallTextureNmae = DataIn.GetPerfixString();
            m_BigTextureName = DataIn.GetPerfixString();
            m_IsUnlocked = DataIn.GetBool();
        }
    }
}
