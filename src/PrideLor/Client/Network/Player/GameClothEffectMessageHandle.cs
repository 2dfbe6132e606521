/*
 * Client-side message classes for constellation and signature changes, cloth effects and their
 * transforms, titles, head borders and photo info. Each class passes its GameMsgType to the
 * GameMsgBase constructor. Outgoing C2S classes write their public fields in doEncode, and
 * incoming S2C classes fill them in doDecode. The order of Get/Put calls in each method fixes the
 * field order of the payload, so it must match the other side exactly. Most incoming classes also
 * have a static CreateMsg that returns a new, empty instance to decode into.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Player
{
	/// <summary>
	/// Reply to a constellation change, carrying a result byte, a birthday string and a
	/// constellation byte.
	/// </summary>
	public class GameMsg_S2C_ChangeConstellationRes : GameMsgBase
	{
		public byte m_nRes;
		public string m_birthday;
		public byte m_constellation;
		/// <summary>
		/// Until doDecode runs, a new instance holds zeros and empty strings rather than nulls.
		/// </summary>
		public GameMsg_S2C_ChangeConstellationRes() : base(GameMsgType.MSG_S2C_ChangeConstellationRes)
		{
			m_nRes = 0;
			m_birthday = string.Empty;
			m_constellation = 0;
		}
		/// <summary>
		/// Returns a new, empty instance for the caller to decode into; nothing is read here.
		/// </summary>
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeConstellationRes();
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Reads the result byte first, then the string, then the constellation byte. Swapping
			// any two reads would shift every later value.
			m_nRes = DataIn.GetByte();
			m_birthday = DataIn.GetPerfixString();
			m_constellation = DataIn.GetByte();
			return true;
		}
	}
	/// <summary>
	/// Outgoing request whose whole payload is the new signature text; the class only overrides
	/// doEncode.
	/// </summary>
	public class GameMsg_C2S_ChangeSignature: GameMsgBase	
	{
		public string m_strChangeSignature;
		public GameMsg_C2S_ChangeSignature() : base(GameMsgType.MSG_C2S_ChangeSignature)
		{
			m_strChangeSignature = string.Empty;
		}
        
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutString(m_strChangeSignature);
			return true;
		}
	}
	/// <summary>
	/// Reply to a signature change: a result byte followed by a string.
	/// </summary>
	public class GameMsg_S2C_ChangeSignature : GameMsgBase
	{
		public byte m_nRes;
		public string m_str;
		public GameMsg_S2C_ChangeSignature() : base(GameMsgType.MSG_S2C_ChangeSignatureRes)
		{
			m_nRes = 0;
			m_str = string.Empty;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeSignature();
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRes = DataIn.GetByte();
			m_str = DataIn.GetPerfixString();
			return true;
		}
	}
	/// <summary>
	/// Request to put effect m_nEffectId on the cloth item found at column m_nClothColumn and slot
	/// m_nClothSlot.
	/// </summary>
	public class GameMsg_C2S_ReplaceClothEffect : GameMsgBase
	{
		public ushort m_nClothColumn;
		public ushort m_nClothSlot;
		public uint m_nEffectId;

		public GameMsg_C2S_ReplaceClothEffect() : base(GameMsgType.MSG_C2S_ReplaceClothEffect)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// Writes two ushorts for column then slot, followed by the uint effect id.
			DataOut.PutUShort(m_nClothColumn);
			DataOut.PutUShort(m_nClothSlot);
			DataOut.PutUInt(m_nEffectId);

			return true;
		}
	}

	/// <summary>
	/// Reply to a replace-effect request that carries no fields.
	/// </summary>
	public class GameMsg_S2C_ReplaceClothEffectResult : GameMsgBase
	{
		public GameMsg_S2C_ReplaceClothEffectResult() : base(GameMsgType.MSG_S2C_ReplaceClothEffectResult)
		{
		}

		/// <summary>
		/// Reads nothing from the buffer and returns true, so the message type is all this message
		/// carries.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ReplaceClothEffectResult();
		}
	}

	/// <summary>
	/// Failure reply for a replace-effect request, holding one signed int error code.
	/// </summary>
	public class GameMsg_S2C_ReplaceClothEffectFail : GameMsgBase
	{
		public int m_nError;

		public GameMsg_S2C_ReplaceClothEffectFail() : base(GameMsgType.MSG_S2C_ReplaceClothEffectFail)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nError = DataIn.GetInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ReplaceClothEffectFail();
		}
	}

	/// <summary>
	/// Level-up request that names an item only by its column and slot, with no effect id.
	/// </summary>
	public class GameMsg_C2S_LevelUpEffect : GameMsgBase
	{
		public ushort m_nColumn;
		public ushort m_nSlot;

		public GameMsg_C2S_LevelUpEffect()
			: base(GameMsgType.MSG_C2S_LevelUpEffect)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nColumn);
			DataOut.PutUShort(m_nSlot);
			return true;
		}
	}

	/// <summary>
	/// Failure reply for a level-up request, holding one signed int error code.
	/// </summary>
	public class GameMsg_S2C_LevelUpEffectFail : GameMsgBase
	{
		public int m_nError;

		public GameMsg_S2C_LevelUpEffectFail()
			: base(GameMsgType.MSG_S2C_LevelUpEffectFail)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nError = DataIn.GetInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_LevelUpEffectFail();
		}
	}

	/// <summary>
	/// Level-up reply carrying the item type and the new effect id.
	/// </summary>
	public class GameMsg_S2C_LevelUpEffectResult : GameMsgBase
	{
		public uint m_ItemType;
		public uint m_EffectId;

		public GameMsg_S2C_LevelUpEffectResult()
			: base(GameMsgType.MSG_S2C_LevelUpEffectResult)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Reads item type before effect id, both as uints.
			m_ItemType = DataIn.GetUInt();
			m_EffectId = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_LevelUpEffectResult();
		}
	}

	/// <summary>
	/// Tells this client that another role's item effect changed. It registers under
	/// MSG_S2C_RefreshEffectChangeToOthersNew, which differs from the class name.
	/// </summary>
	public class GameMsg_S2C_RefreshEffectChangeToOther : GameMsgBase
	{
		public uint m_RoleID;
		public uint m_ItemType;
		public uint m_EffectId;

		public GameMsg_S2C_RefreshEffectChangeToOther()
			: base(GameMsgType.MSG_S2C_RefreshEffectChangeToOthersNew)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The order is role id, item type, then effect id, all uints.
			m_RoleID = DataIn.GetUInt();
			m_ItemType = DataIn.GetUInt();
			m_EffectId = DataIn.GetUInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RefreshEffectChangeToOther();
		}
	}

	/// <summary>
	/// The progress object is created along with the message, so m_HandbookProgress is never null
	/// when doDecode calls into it.
	/// </summary>
	public class GameMsg_S2C_RefreshClothEffectHandbookProgress : GameMsgBase
	{
		public ClothEffectHandbookProgress m_HandbookProgress = new ClothEffectHandbookProgress();
		public GameMsg_S2C_RefreshClothEffectHandbookProgress()
			: base(GameMsgType.MSG_S2C_RefreshClothEffectHandbookProgress)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The nested decode reads the whole payload, and true is returned once it finishes.
			m_HandbookProgress.doDecode(DataIn);
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RefreshClothEffectHandbookProgress();
		}
	}

	public class GameMsg_S2C_RefreshSevenColorProgress : GameMsgBase
	{
		/// <summary>
		/// The object is created with the message so the nested decode always has a target.
		/// </summary>
		public ClothEffectSevenColorProgress m_SevenColorInfo = new ClothEffectSevenColorProgress();
		public GameMsg_S2C_RefreshSevenColorProgress()
			: base(GameMsgType.MSG_S2C_RefreshSevenColorProgress)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_SevenColorInfo.doDecode(DataIn);
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RefreshSevenColorProgress();
		}
	}

	/// <summary>
	/// Tells this client about another role's lit colour. It registers under
	/// MSG_S2C_RefreshColorProgressToOthersNew.
	/// </summary>
	public class GameMsg_S2C_RefreshSevenColorProgressForOther : GameMsgBase
	{
		public uint m_RoleID;			// 玩家ID
		public uint m_SuitId;			// 穿的是哪套套装
		public ClothEffectSevenColorType m_ColorType;	// 亮了什么颜色
		public GameMsg_S2C_RefreshSevenColorProgressForOther()
			: base(GameMsgType.MSG_S2C_RefreshColorProgressToOthersNew)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_RoleID = DataIn.GetUInt();
			// Read as a ushort and widened into the uint field, so m_SuitId only ranges from 0 to
			// 65535.
			m_SuitId = DataIn.GetUShort();
			// The byte is cast straight to the enum. C# does not check the cast, so any value from
			// 0 to 255 is stored, even one with no named member.
			m_ColorType = (ClothEffectSevenColorType)DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RefreshSevenColorProgressForOther();
		}
	}

	/// <summary>
	/// Full sync of the player's cloth-effect suits plus the selected transform id and title.
	/// </summary>
	public class GameMsg_S2C_SyncClothEffectTransformInfo : GameMsgBase
	{
		public List<PlayerClothEffectSuit> mListSuitInfo;
		public uint mSelectTransformID;
		public uint mSelectTransfromTitle;

		public GameMsg_S2C_SyncClothEffectTransformInfo()
			: base(GameMsgType.MSG_S2C_SyncClothEffectTransformInfo)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// A new list replaces any earlier one on each decode, so entries never pile up across
			// calls.
			mListSuitInfo = new List<PlayerClothEffectSuit>();
			// A ushort count caps the list at 65535 suits. A count of 0 leaves the list empty, and
			// the next read is the transform id.
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; i++)
			{
				PlayerClothEffectSuit pSuitInfo = new PlayerClothEffectSuit();
				pSuitInfo.doDecode(DataIn);
				mListSuitInfo.Add(pSuitInfo);
			}

			// These two uints come after the suit list. For example, a count of 2 means two suit
			// decodes, then the transform id, then the title.
			mSelectTransformID = DataIn.GetUInt();
			mSelectTransfromTitle = DataIn.GetUInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncClothEffectTransformInfo();
		}
	}

	/// <summary>
	/// Request to transform into the given cloth-effect transform id.
	/// </summary>
	public class GameMsg_C2S_Transform : GameMsgBase
	{
		public uint m_ClothEffectTransformID;

		public GameMsg_C2S_Transform()
			: base(GameMsgType.MSG_C2S_Transform)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_ClothEffectTransformID);
			return true;
		}
	}

	/// <summary>
	/// Reply to a transform request, holding a uint error code.
	/// </summary>
	public class GameMsg_S2C_TransformResult : GameMsgBase
	{
		public uint m_ErrorCode;

		public GameMsg_S2C_TransformResult()
			: base(GameMsgType.MSG_S2C_TransformResult)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorCode = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
            return new GameMsg_S2C_TransformResult();
		}
	}


	/// <summary>
	/// Tells this client that another role has transformed. Unlike the other classes here, its
	/// fields have no m_ prefix.
	/// </summary>
	public class GameMsg_S2C_TransformToOther : GameMsgBase
	{
		public uint RoleID;
		public uint TransformID;
		public uint TransformTitle;

		public GameMsg_S2C_TransformToOther()
			: base(GameMsgType.MSG_S2C_TransformToOther)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			RoleID = DataIn.GetUInt();
			TransformID = DataIn.GetUInt();
			TransformTitle = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TransformToOther();
		}
	}

	public class GameMsg_C2S_CancelTransform : GameMsgBase
	{
		public GameMsg_C2S_CancelTransform()
			: base(GameMsgType.MSG_C2S_CancelTransform)
		{
		}
		/// <summary>
		/// The cancel request has no payload, so nothing is written.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}


	public class GameMsg_S2C_CancelTransformResult : GameMsgBase
	{
		public uint m_ErrorCode;

		public GameMsg_S2C_CancelTransformResult()
			: base(GameMsgType.MSG_S2C_CancelTransformResult)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorCode = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_CancelTransformResult();
		}
	}

	/// <summary>
	/// Request to select a transform title; the uint sent is the value in m_ClothEffectTransformID.
	/// </summary>
	public class GameMsg_C2S_SelectTransformTitle : GameMsgBase
	{
		public uint m_ClothEffectTransformID;

		public GameMsg_C2S_SelectTransformTitle()
			: base(GameMsgType.MSG_C2S_SelectTransformTitle)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_ClothEffectTransformID);
			return true;
		}
	}


	/// <summary>
	/// Reply to a select-title request, holding a uint error code.
	/// </summary>
	public class GameMsg_S2C_SelectTransformTitleResult : GameMsgBase
	{
		public uint m_ErrorCode;

		public GameMsg_S2C_SelectTransformTitleResult()
			: base(GameMsgType.MSG_S2C_SelectTransformTitleResult)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorCode = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SelectTransformTitleResult();
		}
	}

	public class GameMsg_C2S_CancelTransformTitle : GameMsgBase
	{
		public GameMsg_C2S_CancelTransformTitle()
			: base(GameMsgType.MSG_C2S_CancelTransformTitle)
		{
		}
		/// <summary>
		/// The cancel-title request has no payload.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_CancelTransformTitleResult : GameMsgBase
	{
		public uint m_ErrorCode;

		public GameMsg_S2C_CancelTransformTitleResult()
			: base(GameMsgType.MSG_S2C_CancelTransformTitleResult)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorCode = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_CancelTransformTitleResult();
		}
	}

	/// <summary>
	/// Request to change the title; the payload is the single uint m_nTittleID.
	/// </summary>
	public class GameMsg_C2S_ChangeTitle : GameMsgBase
	{
		public uint m_nTittleID;

		public GameMsg_C2S_ChangeTitle() : base(GameMsgType.MSG_C2S_ChangeTitle)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nTittleID);
			return true;
		}
	}

	public class GameMsg_S2C_ChangeTitleResult : GameMsgBase
	{
		public uint m_TitleID;
		public uint m_ErrorCode;

		public GameMsg_S2C_ChangeTitleResult() : base(GameMsgType.MSG_S2C_ChangeTitleResult)
		{
		}
		/// <summary>
		/// Reads the title id first, then the error code.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_TitleID = DataIn.GetUInt();
			m_ErrorCode = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeTitleResult();
		}
	}


	/// <summary>
	/// Sync of the current title with a signed int duration.
	/// </summary>
	public class GameMsg_S2C_SyncTitleInfo : GameMsgBase
	{
		public uint m_nTitleID;
		public int m_nDurationTime;

		public GameMsg_S2C_SyncTitleInfo() : base(GameMsgType.MSG_S2C_SyncTitleInfo)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nTitleID = DataIn.GetUInt();
			m_nDurationTime = DataIn.GetInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncTitleInfo();
		}
	}



	/// <summary>
	/// Tells this client which title another role now shows.
	/// </summary>
	public class GameMsg_S2C_SyncTitleToOthers : GameMsgBase
	{
		public uint m_nRoleId;
		public uint m_nTitleId;

		public GameMsg_S2C_SyncTitleToOthers() : base(GameMsgType.MSG_S2C_SyncTitleToOthers)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRoleId = DataIn.GetUInt();
			m_nTitleId = DataIn.GetUInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncTitleToOthers();
		}
	}

	public class GameMsg_S2C_HeadBorder_InitDataRes : GameMsgBase
    {
        public ushort m_nCurrentPhotoBox;
        public List<MsgHeadBoderInfo> m_listOwnHeadBoder;
        public GameMsg_S2C_HeadBorder_InitDataRes()
            : base(GameMsgType.MSG_S2C_HeadBorder_InitDataRes)
        {

        }

        /// <summary>
        /// Returns false and reads nothing when DataIn is null. Otherwise it reads the current
        /// border as a ushort, then a ushort-counted list of MsgHeadBoderInfo.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_nCurrentPhotoBox = DataIn.GetUShort();
                // A new list replaces any earlier one on each decode.
                m_listOwnHeadBoder = new List<MsgHeadBoderInfo>();
                MsgHeadBoderInfo tmpInfo = null;
                // The ushort count is widened to int and counted down to zero, so exactly that
                // many entries are read. For example, 3 gives three DoDecode calls.
                int nCount = DataIn.GetUShort();
                for (; nCount > 0; --nCount)
                {
                    // A new object is made on each pass, so the list holds separate entries even
                    // though the local variable is reused.
                    tmpInfo = new MsgHeadBoderInfo();
                    tmpInfo.DoDecode(DataIn);
                    m_listOwnHeadBoder.Add(tmpInfo);
                }
                return true;
            }
            return false;
        }
    }

    public class GameMsg_C2S_HeadBorder_Change : GameMsgBase
    {
        public ushort m_nHeadBorderID;
        public GameMsg_C2S_HeadBorder_Change()
            : base(GameMsgType.MSG_C2S_HeadBoder_Change)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Returns false and writes nothing when DataOut is null.
            if (null != DataOut)
            {
                DataOut.PutUShort(m_nHeadBorderID);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Reply to a head-border change, holding a single error byte. Its type constant is
    /// MSG_S2C_HeadBoder_Change.
    /// </summary>
    public class GameMsg_S2C_HeadBorder_Change : GameMsgBase
    {
        public byte m_nError;
        public GameMsg_S2C_HeadBorder_Change()
            : base(GameMsgType.MSG_S2C_HeadBoder_Change)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_nError = DataIn.GetByte();
                return true;
            }
            return false;
        }
    }

    public class GameMsg_S2C_HeadBoder_Sync : GameMsgBase
    {
        public ushort m_nHeadBoderID;
        public int m_nDuration;//获取天数
        public GameMsg_S2C_HeadBoder_Sync()
            : base(GameMsgType.MSG_S2C_HeadBorder_Sync)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                // Reads the ushort border id before the int duration.
                m_nHeadBoderID = DataIn.GetUShort();
                m_nDuration = DataIn.GetInt();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Outgoing message naming a single head border by its ushort id.
    /// </summary>
    public class GameMsg_C2S_HeadBorder_Checked : GameMsgBase
    {
        public ushort m_nHeadBorderId;
        public GameMsg_C2S_HeadBorder_Checked()
            : base(GameMsgType.MSG_C2S_HeadBorder_Checked)
        {

        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutUShort(m_nHeadBorderId);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Request for the photo information of the role given in m_nRoleId.
    /// </summary>
    public class GameMsg_C2S_GetPhotoInfoReq : GameMsgBase
    {
        public uint m_nRoleId;
        public GameMsg_C2S_GetPhotoInfoReq()
            : base(GameMsgType.MSG_C2S_GetPhotoInfoReq)
        {

        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutUInt(m_nRoleId);
                return true;
            }
            return false;
        }
    }

    public class GameMsg_S2C_GetPhotoInfoRes : GameMsgBase
    {
        public uint m_nRoleId;
        public ushort m_nGeneId;
        public ushort m_nHeadBorderID;
        public GameMsg_S2C_GetPhotoInfoRes()
            : base(GameMsgType.MSG_S2C_GetPhotoInfoRes)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                // The order is role id (uint), then gene id and head border id (ushort each).
                m_nRoleId = DataIn.GetUInt();
                m_nGeneId = DataIn.GetUShort();
                m_nHeadBorderID = DataIn.GetUShort();
                return true;
            }
            return false;
        }
    }
}
