/*
 * Decodes dance group and ceremony data from a NetReadBuffer into plain holder classes. Each class
 * has a DoDecode or doDecode method that reads fields in a fixed wire order, and each list arrives
 * as a ushort count followed by that many nested records. Nested types decode themselves: a
 * ceremony room reads its player entries, a ceremony record reads its praise entries, and a room
 * info reads its dancers through RoomPlayerInfo. CeremonyPlayerShowInfo extends the base player
 * entry with display data and turns it into a BriefAttr. No class clears its lists, so decoding
 * the same instance twice appends to the earlier entries.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Medal;


namespace PrideLor.Client.Network.DanceGroup
{
	public class BigMamaRoomInfo
	{
		public byte m_nRoomType;
		public byte m_nSceneID;
		public short m_nSongID;
		public byte m_nMode;
		public byte m_nLevel;	
		public byte m_nSelfRoomType;
		public byte m_nDanceModeType;
		public bool m_bIsHost = true;     
		public List<RoomPlayerInfo> m_ListDancer = new List<RoomPlayerInfo>();
		
		public BigMamaRoomInfo()
		{
		
		}
		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nRoomType			= DataIn.GetByte();
			m_nSceneID			= DataIn.GetByte();
			// The song ID is a signed 16-bit value read between single-byte fields.
			m_nSongID			= DataIn.GetShort();
			m_nMode				= DataIn.GetByte();
			m_nLevel			= DataIn.GetByte();
			m_nSelfRoomType		= DataIn.GetByte();
			m_nDanceModeType	= DataIn.GetByte();
			m_bIsHost = DataIn.GetBool();
			
			// Each dancer is read with RoomPlayerInfo.doDecode_Challenge, so the bytes after this
			// count must follow that method's layout.
			int PlayerCount = DataIn.GetUShort();
			for(int i = 0; i < PlayerCount; ++i)
			{
				RoomPlayerInfo PlayerInfo = new RoomPlayerInfo();
				PlayerInfo.doDecode_Challenge(DataIn);
				m_ListDancer.Add(PlayerInfo);
			}
		}
	}
	/// <summary>
	/// 名堂玩家查看信息
	/// </summary>
	public class CeremonyPlayerBaseInfo
	{		
		public uint m_nPlayerID;
		public string m_strPlayerName = string.Empty;
		public byte m_nPlayerSex;
		public bool m_bIsVIP;
		public ushort m_nVIPLevel;
		
		public byte m_nDanceGroupPos;
		public byte m_nDanceGroupProperty;		
		public byte m_nPlayerType;
		public int m_nRookieIndex = 0;		//新秀时idx
		
		public CeremonyPlayerBaseInfo()
		{
		}
		/// <summary>
		/// Virtual so that CeremonyPlayerShowInfo can read these base fields first and then its
		/// own. m_nPlayerType, read here, decides whether the extra block follows.
		/// </summary>
		public virtual void DoDecode(NetReadBuffer DataIn)
		{
			m_nPlayerID = DataIn.GetUInt();
			m_strPlayerName = DataIn.GetPerfixString();
			m_nPlayerSex = DataIn.GetByte();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nDanceGroupPos = DataIn.GetByte();
			m_nDanceGroupProperty = DataIn.GetByte();			
			m_nPlayerType = DataIn.GetByte();
			m_nRookieIndex = DataIn.GetInt();
		}
	}
	
	public class CeremonyPlayerShowInfo : CeremonyPlayerBaseInfo
	{
		public ushort m_nDanceGroupBadgeId;
		public ushort m_nDanceGroupEffectId;
		public string m_strDanceGroupName = string.Empty;

		public byte  m_nMoveType;
		public float m_fOrient;
		public float m_fPosX;
		public float m_fPosY;
		public float m_fPosZ;		
		
		public byte  m_nPlayerSkin;
		public ushort m_nTransformId;
		public uint m_nSkinCandyColor;
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;

		public List<MedalDisplayInfo> m_listMedalInfo = new List<MedalDisplayInfo>();			
		public uint m_nCurVehicleID  = 0;
		public uint m_nCurVehicleOwnerID = 0; //交通工具主人ID
		public int m_nCurVehiclePos;
        public Object m_Player;

		public CeremonyPlayerShowInfo()
		{
		}
		public override void DoDecode(NetReadBuffer DataIn)
		{            
			base.DoDecode(DataIn);
			
			// A player type of 0 means the entry ends after the base fields. All display fields
			// then keep their defaults: null item and gene buffers, no medals and a vehicle ID of
			// 0.
			if (m_nPlayerType != 0) {
				m_nDanceGroupBadgeId = DataIn.GetUShort();
				m_nDanceGroupEffectId = DataIn.GetUShort();
				m_strDanceGroupName = DataIn.GetPerfixString();
				
				m_nMoveType = DataIn.GetByte();
				m_fOrient = DataIn.GetFloat();
				m_fPosX = DataIn.GetFloat();
				m_fPosY = DataIn.GetFloat();
				m_fPosZ = DataIn.GetFloat();
				
				m_nPlayerSkin = DataIn.GetByte();
				m_nTransformId = DataIn.GetUShort();
				m_nSkinCandyColor = DataIn.GetUInt();
                // A null result leaves the packet field null. Otherwise the bytes are wrapped in
                // their own NetReadBuffer so they can be decoded later, apart from DataIn.
                byte[] bItemPacket = DataIn.GetFixLenBytes();
                if (bItemPacket != null)
                {
                    m_ItemPacket = new NetReadBuffer(bItemPacket);
                }
                byte[] bGenePacket = DataIn.GetFixLenBytes();
                if (bGenePacket != null)
                {
                    m_GenePacket = new NetReadBuffer(bGenePacket);
                }
                // The medals follow the two packets, as a ushort count of MedalDisplayInfo
                // records.
                ushort nMedalNum = DataIn.GetUShort();
				for (ushort i = 0; i < nMedalNum; ++i) {
					MedalDisplayInfo MedalInfo = new MedalDisplayInfo();
					MedalInfo.doDecode(DataIn);
					
					m_listMedalInfo.Add(MedalInfo);
				}				
				
				m_nCurVehicleID 	= DataIn.GetUInt();
				m_nCurVehicleOwnerID = DataIn.GetUInt();
				m_nCurVehiclePos = DataIn.GetInt();
			}
		}
		
		/// <summary>
		/// Builds a BriefAttr from the decoded fields, so it should be called after DoDecode. For a
		/// type-0 entry, the display fields it copies still hold their defaults.
		/// </summary>
		public PrideLor.Client.Common.BriefAttr GetBriefAttr()
		{
			PrideLor.Client.Common.BriefAttr BriefAttr = new PrideLor.Client.Common.BriefAttr();
			BriefAttr.m_nRoleID = m_nPlayerID;
			BriefAttr.m_strRoleName = m_strPlayerName;
			// Any sex value other than Sex_Type.Male maps to false.
			BriefAttr.m_bIsBoy = m_nPlayerSex == (byte)Sex_Type.Male ? true : false;			
			BriefAttr.m_nSkinColor = m_nPlayerSkin;
			
			BriefAttr.m_strDanceGroup = m_strDanceGroupName;			
			BriefAttr.m_nDanceGroupPos = m_nDanceGroupPos;
			// Badge and effect IDs are ushort here but are cast to byte, which keeps only the low
			// 8 bits: 300 becomes 44.
			BriefAttr.m_nBadgeId = (byte)m_nDanceGroupBadgeId;
			BriefAttr.m_nEffectId = (byte)m_nDanceGroupEffectId;
			BriefAttr.m_bIsVIP = m_bIsVIP;
			BriefAttr.m_nVIPLevel = m_nVIPLevel;
			BriefAttr.m_nTransformId = m_nTransformId;
			BriefAttr.m_nSkinCandyColor = m_nSkinCandyColor;
			
			// The vehicle ID is copied only when this player owns the vehicle, so a passenger gets
			// 0, yet the seat position below is still copied.
			if (m_nCurVehicleOwnerID == m_nPlayerID) {
				BriefAttr.m_nVehicleID = m_nCurVehicleID;
			} else {
				BriefAttr.m_nVehicleID = 0;
			}

			BriefAttr.m_nVehiclePos = m_nCurVehiclePos;
			
			// 还原勋章信息 
			for (int i = 0; i < m_listMedalInfo.Count; ++i) {
				// Medals are keyed by their type narrowed to byte. When two medals share a type,
				// the first icon is kept and the later ones are only logged.
				byte nType = (byte)m_listMedalInfo[i].m_nType; 					
				if (!BriefAttr.m_dicMedals.ContainsKey(nType)) {					
					BriefAttr.m_dicMedals.Add(nType, m_listMedalInfo[i].m_strIcon);
				} else {
					UnityEngine.Debug.Log("CeremonyPlayerShowInfo GetBriefAttr, Medal Type has same key: " + nType);
				}
			}
			
			return BriefAttr;
		}
	}
	
	public class CeremonyRoomInfo
	{
		public byte m_nCeremonyState;
		public float m_nCeremontyCD;		
		public List<CeremonyPlayerShowInfo> m_ListCeremonyPlayers = new List<CeremonyPlayerShowInfo>();
		
		public CeremonyRoomInfo()
		{
		}

		public void DoDecode(NetReadBuffer DataIn)
		{			
			// The state and countdown come first, then a ushort count of players, each decoded
			// with the full show-info layout.
			m_nCeremonyState = DataIn.GetByte();
			m_nCeremontyCD   = DataIn.GetFloat();
			ushort nPlayerNum = DataIn.GetUShort();
			for (int i = 0; i < nPlayerNum; ++i) {
				CeremonyPlayerShowInfo PlayerInfo = new CeremonyPlayerShowInfo();
				PlayerInfo.DoDecode(DataIn);
				
				m_ListCeremonyPlayers.Add(PlayerInfo);
			}
		}
		
	}
	
	public class CeremonyRookieInfo
	{
		public uint m_nRoleID;	
		public int m_nRookieIndex;
		public string m_strIntruduction = string.Empty;
		public CeremonyRookieInfo()
		{
		}
		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();	
			m_nRookieIndex = DataIn.GetInt();
			
			m_strIntruduction = DataIn.GetPerfixString();
		}
	}
	
	public class CeremonyRecordInfo
	{
		public uint m_nLogID;				//名堂Id
		public uint m_nApplicantID;			//申请人
		public string m_strApplicantName = string.Empty;	//申请人rolename
		public bool m_bIsVIP;				//申请人VIP状态
		public ushort m_nVIPLevel;			//申请人VIP等级
		public uint m_nCeremonyDate;		//名堂日期		
		
		public List<CeremonyPraiseGainedInfo> m_ListPraiseInfo = new List<CeremonyPraiseGainedInfo>();	//点赞信息
		
		public CeremonyRecordInfo()
		{
		}
		
		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nLogID = DataIn.GetUInt();
			m_nApplicantID = DataIn.GetUInt(); 			
			m_strApplicantName = DataIn.GetPerfixString();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nCeremonyDate = DataIn.GetUInt();
			
			// The praise entries follow the date, each decoded as a CeremonyPraiseGainedInfo.
			ushort nLen = DataIn.GetUShort();
			for (int i = 0; i < nLen; i++) {
				CeremonyPraiseGainedInfo info = new CeremonyPraiseGainedInfo();	
				info.DoDecode(DataIn);
				m_ListPraiseInfo.Add(info);
			}
		}
	}
	
	public class CeremonyPraiseSendInfo
	{
		public uint m_nRoleID;				//被点赞的roleId
		public string m_strRoleName = string.Empty;			//被点赞人rolename
		public bool m_bIsVIP;				//被点赞人VIP状态
		public ushort m_nVIPLevel;			//被点赞人VIP等级
		public int m_nPraiseCount;			//点赞次数
		
		public CeremonyPraiseSendInfo()
		{
		}
		
		public void DoDecode(NetReadBuffer DataIn)
		{
			// Uses the same wire layout as CeremonyPraiseGainedInfo: ID, name, VIP flag, VIP
			// level, praise count.
			m_nRoleID = DataIn.GetUInt();
			m_strRoleName = DataIn.GetPerfixString();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nPraiseCount = DataIn.GetInt();
		}
	}
	
	public class CeremonyPraiseGainedInfo
	{
		public uint m_nRoleID;				//被点赞的roleId
		public string m_strRoleName = string.Empty;			//被点赞人rolename
		public bool m_bIsVIP;				//被点赞人VIP状态
		public ushort m_nVIPLevel;			//被点赞人VIP等级
		public int m_nPraiseCount;			//点赞次数
		
		public CeremonyPraiseGainedInfo()
		{
			
		}
		
		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();
			m_strRoleName = DataIn.GetPerfixString();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nPraiseCount = DataIn.GetInt();
		}
	}
	
	public class MyDanceGroupInfo
	{
		public uint      m_nGroupID;
		public uint		 m_nLeaderRoleID;
		public string    m_strGroupName = string.Empty;
		public string    m_strLeaderRoleName = string.Empty;
		public ushort    m_nLevel;
		public ushort    m_nColor;
		public ushort    m_nBadge;
		public ushort    m_nEffect;
		public uint 	 m_nResA;
		public uint      m_nResB;
		public uint      m_nResC;
		public uint 	 m_nResAMax;
		public uint      m_nResBMax;
		public uint      m_nResCMax;
		public uint 	 m_nHonor;	
		public string    m_strProfile = string.Empty;
		public string    m_strAnnouncement = string.Empty;
		public uint		 m_nCreateTime;
		public bool 	 m_bCanRequestEnter;
		public float     m_nLastDismissTime;
		public float     m_nLastCancelDismissTime;
		public uint		 m_nMaxMemberCount;
		public string    m_nTitleName1 = string.Empty;
		public string    m_nTitleName2 = string.Empty;
		public string    m_nTitleName3 = string.Empty;
		public string    m_nTitleName4 = string.Empty;
		public string    m_nTitleName5 = string.Empty;
		public int		 m_nCeremonyCount;

		public MyDanceGroupInfo()
		{
		}
		/// <summary>
		/// Full layout. The profile and announcement strings sit between the honor value and the
		/// creation time. The five title names are read before the member cap, although the fields
		/// are declared the other way round.
		/// </summary>
		public void doDecodeAll(NetReadBuffer DataIn)
		{
			m_nGroupID = DataIn.GetUInt();
			m_strGroupName = DataIn.GetPerfixString();
			m_nLeaderRoleID = DataIn.GetUInt();
			m_strLeaderRoleName = DataIn.GetPerfixString();
			m_nLevel = DataIn.GetUShort();
			m_nColor = DataIn.GetUShort();
			m_nBadge = DataIn.GetUShort();
			m_nEffect = DataIn.GetUShort();
			m_nResA = DataIn.GetUInt();
			m_nResB = DataIn.GetUInt();
			m_nResC = DataIn.GetUInt();
			m_nResAMax = DataIn.GetUInt();
			m_nResBMax = DataIn.GetUInt();
			m_nResCMax = DataIn.GetUInt();
			m_nHonor	= DataIn.GetUInt();
			m_strProfile = DataIn.GetPerfixString();
			m_strAnnouncement = DataIn.GetPerfixString();
			m_nCreateTime = DataIn.GetUInt();
			m_bCanRequestEnter = DataIn.GetBool();
			uint nLastDismissTime = DataIn.GetUInt();
			// Times arrive as uint and are stored as float. Integers up to 16,777,216 convert
			// exactly; larger ones become the nearest float.
			m_nLastDismissTime = (float)nLastDismissTime;
			uint nLastCancelTime = DataIn.GetUInt();
			m_nLastCancelDismissTime = (float)nLastCancelTime;
			m_nTitleName1 = DataIn.GetPerfixString();
			m_nTitleName2 = DataIn.GetPerfixString();
			m_nTitleName3 = DataIn.GetPerfixString();
			m_nTitleName4 = DataIn.GetPerfixString();
			m_nTitleName5 = DataIn.GetPerfixString();
			m_nMaxMemberCount = DataIn.GetUInt();
			m_nCeremonyCount = DataIn.GetInt();
		}
		/// <summary>
		/// Same as doDecodeAll but without the profile and announcement strings, so those two
		/// fields keep their earlier values. Using the wrong variant for a message shifts every
		/// field read after the honor value.
		/// </summary>
		public void doDecodeData(NetReadBuffer DataIn)
		{
			m_nGroupID = DataIn.GetUInt();
			m_strGroupName = DataIn.GetPerfixString();
			m_nLeaderRoleID = DataIn.GetUInt();
			m_strLeaderRoleName = DataIn.GetPerfixString();
			m_nLevel = DataIn.GetUShort();
			m_nColor = DataIn.GetUShort();
			m_nBadge = DataIn.GetUShort();
			m_nEffect = DataIn.GetUShort();
			m_nResA = DataIn.GetUInt();
			m_nResB = DataIn.GetUInt();
			m_nResC = DataIn.GetUInt();
			m_nResAMax = DataIn.GetUInt();
			m_nResBMax = DataIn.GetUInt();
			m_nResCMax = DataIn.GetUInt();
			m_nHonor	= DataIn.GetUInt();
			m_nCreateTime = DataIn.GetUInt();
			m_bCanRequestEnter = DataIn.GetBool();
			uint nLastDismissTime = DataIn.GetUInt();
			m_nLastDismissTime = (float)nLastDismissTime;
			uint nLastCancelTime = DataIn.GetUInt();
			m_nLastCancelDismissTime = (float)nLastCancelTime;
			m_nTitleName1 = DataIn.GetPerfixString();
			m_nTitleName2 = DataIn.GetPerfixString();
			m_nTitleName3 = DataIn.GetPerfixString();
			m_nTitleName4 = DataIn.GetPerfixString();
			m_nTitleName5 = DataIn.GetPerfixString();
			m_nMaxMemberCount = DataIn.GetUInt();
			m_nCeremonyCount = DataIn.GetInt();
		}
	}
	
	/// <summary>
	/// 舞团成员简要信息
	/// </summary>
	public class DanceGroupMember
	{
		public byte     m_nPosition;		
		public uint     m_nRoleId;
		public string   m_strRoleName = string.Empty;
		public byte     m_nSex;
		public ushort   m_nLevel;
		public byte     m_nState; // 0表示在线，1表示离线 
		public uint     m_nContribution;  // 可用贡献
		public uint     m_nTotalContibution; // 总贡献 用于计算等级
		public uint 	m_nLastOffLineTime;	// 最后离线时间
		public bool		m_bIsVIP;
		public ushort	m_nVIPLevel;
		public byte		m_nMemProperty;
		
		public DanceGroupMember()
		{
		}

		public void doDecode(NetReadBuffer DataIn)
		{
			// Fields are read in declaration order, starting with the position byte.
			m_nPosition = DataIn.GetByte();
			m_nRoleId = DataIn.GetUInt();
			m_strRoleName = DataIn.GetPerfixString();
			m_nSex = DataIn.GetByte();
			m_nLevel = DataIn.GetUShort();
			m_nState = DataIn.GetByte();
			m_nContribution = DataIn.GetUInt();
			m_nTotalContibution = DataIn.GetUInt();
			m_nLastOffLineTime = DataIn.GetUInt();
			m_bIsVIP= DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nMemProperty = DataIn.GetByte();
		}
	}
	
	/// <summary>
	/// 舞团成员动态信息
	/// </summary>
	public class DanceGroupRecordInfo
	{
		public uint   m_nGroupId;
		public uint   m_nRoleId;
		public string m_strContent;
		public uint   m_nRecordTime;
		public ushort m_nDay;
		
		public DanceGroupRecordInfo()
		{
		}
		
		public void doDecode(NetReadBuffer DataIn)
		{
			// The record text sits between the role ID and the record time, followed by the day
			// count as a ushort.
			m_nGroupId   = DataIn.GetUInt();
			m_nRoleId    = DataIn.GetUInt();
			m_strContent = DataIn.GetPerfixString();
			m_nRecordTime = DataIn.GetUInt();
			m_nDay = DataIn.GetUShort();
		}
	}
}
