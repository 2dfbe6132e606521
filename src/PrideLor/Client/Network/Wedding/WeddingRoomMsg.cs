/*
 * Defines the client's wedding-room network messages as subclasses of GameMsgBase, each bound to
 * its GameMsgType in the constructor. Client-to-server classes hold request fields that doEncode
 * writes into a NetWriteBuffer. Server-to-client classes read their fields back in doDecode, and
 * most also offer a static CreateMsg that returns a new instance typed as the base message. The
 * order of the Put and Get calls in each method is the wire layout and must match the server's
 * exactly, because a reordered or missing field shifts every later read. WeddingGiftInfo is not a
 * message; it is one decoded entry of the red envelope gift reply.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using NetDef = PrideLor.Client.Network;

namespace PrideLor.Client.Network.Wedding
{
    /// <summary>
    /// Request whose body is only the couple ID.
    /// </summary>
    public class GameMsg_C2S_GetCoupleInfo : NetDef.GameMsgBase
    {
        public uint coupleID;

        public GameMsg_C2S_GetCoupleInfo() : base(GameMsgType.MSG_C2S_GetCoupleInfo)
        {	
		}
        /// <summary>
        /// Always returns true; no field is checked before it is written.
        /// </summary>
        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(coupleID);
            return true;
        }
    }

    public class GameMsg_S2C_GetCoupleInfoResult : NetDef.GameMsgBase
    {
        /// <summary>
        /// Created with the message, so decoding can fill it in place without a null check.
        /// </summary>
        public WeddingBlessCardInfo m_BlessCardInfo = new WeddingBlessCardInfo();

        public GameMsg_S2C_GetCoupleInfoResult() : base(GameMsgType.MSG_S2C_GetCoupleInfoResult)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            // The bless card info object reads its own fields from the buffer, so this reply's
            // layout is set by that object's DoDecode.
            m_BlessCardInfo.DoDecode(DataIn);
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleInfoResult();
        }
    }

    /// <summary>
    /// Same single couple ID layout as the couple info request; only the message type differs.
    /// </summary>
    public class GameMsg_C2S_GetBlessingValue : NetDef.GameMsgBase
    {
        public uint coupleID;

        public GameMsg_C2S_GetBlessingValue():base(GameMsgType.MSG_C2S_GetBlessingValue)
        {
		}
        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(coupleID);
            return true;
        }
    }

    public class GameMsg_S2C_GetBlessingValueResult : NetDef.GameMsgBase
    {
        public int m_nBlessingValue;
        public ushort m_nCurrentLine;
        public string m_nCurrentLineName;

        public GameMsg_S2C_GetBlessingValueResult():base(GameMsgType.MSG_S2C_GetBlessingValueResult)
        {

        }

        /// <summary>
        /// Fields are read in wire order: blessing value, line number, then line name.
        /// </summary>
        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_nBlessingValue = DataIn.GetInt();
            m_nCurrentLine = DataIn.GetUShort();
            m_nCurrentLineName = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBlessingValueResult();
        }
    }

    /// <summary>
    /// Request carrying only the couple ID. The server answers with either the success message or
    /// the blessing error below.
    /// </summary>
    public class GameMsg_C2S_BlessingPair : NetDef.GameMsgBase
    {
        public uint coupleID;

        public GameMsg_C2S_BlessingPair():base(GameMsgType.MSG_C2S_BlessingPair)
        {
		}

        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(coupleID);
            return true;
        }
    }

    /// <summary>
    /// Has no payload: receiving this message type is itself the success signal.
    /// </summary>
    public class GameMsg_S2C_BlessingPairSuc : NetDef.GameMsgBase
    {
        public GameMsg_S2C_BlessingPairSuc() : base(GameMsgType.MSG_S2C_BlessingPairSuc)
        {
		}
		/// <summary>
		/// Reads nothing and returns true, so an empty body decodes cleanly.
		/// </summary>
		public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlessingPairSuc();
        }
    }

    /// <summary>
    /// Blessing request that also carries a red envelope amount.
    /// </summary>
    public class GameMsg_C2S_MoneyBlessingPair : NetDef.GameMsgBase
    {
        public uint m_nCoupleID;
        public uint m_nRedEnvelopeValue;

        public GameMsg_C2S_MoneyBlessingPair():base(GameMsgType.MSG_C2S_MoneyBlessingPair)
        {

        }

        /// <summary>
        /// The couple ID goes first and the envelope value second; the server reads them in that
        /// order.
        /// </summary>
        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCoupleID);
            DataOut.PutUInt(m_nRedEnvelopeValue);
            return true;
        }
    }

    /// <summary>
    /// Empty-bodied success reply, handled like the plain blessing success.
    /// </summary>
    public class GameMsg_S2C_MoneyBlessingPairSuc : NetDef.GameMsgBase
    {
        public GameMsg_S2C_MoneyBlessingPairSuc() : base(GameMsgType.MSG_S2C_MoneyBlessingPairSuc)
        {
		}

		public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MoneyBlessingPairSuc();
        }
    }

    public class GameMsg_S2C_BlessingError : NetDef.GameMsgBase
    {
        /// <summary>
        /// Starts empty rather than null, so it can be read before any decode has run.
        /// </summary>
        public string m_errorCode = string.Empty;

        public GameMsg_S2C_BlessingError() : base(GameMsgType.MSG_S2C_BlessingError)
        {
		}

		public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_errorCode = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlessingError();
        }
    }

	/// <summary>
	/// Asks for one role's person info by role ID.
	/// </summary>
	public class GameMsg_C2S_GetPersonInfo : NetDef.GameMsgBase
    {

        public uint m_RoleID;
        
		public GameMsg_C2S_GetPersonInfo():base(GameMsgType.MSG_C2S_GetPersonInfo)
        {
        
		}

		public override bool doEncode(NetDef.NetWriteBuffer DataOut)
		{
            DataOut.PutUInt(m_RoleID);
			return true;
		}
	}

	public class GameMsg_S2C_GetPersonInfoResult : NetDef.GameMsgBase
	{

        /// <summary>
        /// Created with the message; its own DoDecode defines the reply layout.
        /// </summary>
        public PersonInfo personInfo = new PersonInfo();

		public GameMsg_S2C_GetPersonInfoResult():base(GameMsgType.MSG_S2C_GetPersonInfoResult)
        {
		}

		public override bool doDecode(NetDef.NetReadBuffer DataIn)
		{
            personInfo.DoDecode(DataIn);
			return true;
		}

		public static NetDef.GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetPersonInfoResult();
		}

	}

    public class GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo : NetDef.GameMsgBase
    {

        /// <summary>
        /// Identifies the couple whose red envelope gift tiers are wanted.
        /// </summary>
        public uint m_PairID;
        
		public GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo():base(GameMsgType.MSG_C2S_GetCoupleRedEnvelopeGiftInfo)
        {
        
		}

		public override bool doEncode(NetDef.NetWriteBuffer DataOut)
		{
            DataOut.PutUInt(m_PairID);
			return true;
		}
	}

	public class GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult : NetDef.GameMsgBase
	{
        /// <summary>
        /// Envelope count sent by the server ahead of the gift tier list.
        /// </summary>
        public uint m_nRedEnvelopeCount;
		public List<WeddingGiftInfo> m_WeddingGiftList = new List<WeddingGiftInfo>();
		
		public GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult():base(GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult)
        {
		}

		/// <summary>
		/// Layout: the envelope count, then a ushort entry count, then that many WeddingGiftInfo
		/// entries.
		/// </summary>
		public override bool doDecode(NetDef.NetReadBuffer DataIn)
		{
            m_nRedEnvelopeCount = DataIn.GetUInt();
            // Cleared first so a decoded instance never keeps entries from an earlier decode.
            m_WeddingGiftList.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                WeddingGiftInfo info = new WeddingGiftInfo();
                info.DoDecode(DataIn);
                m_WeddingGiftList.Add(info);
            }

            // 赋值最大值
            for (int i = 0; i < nCount; i++)
            {
                // The last tier has no successor, so its max stays at the default 0 from the new
                // WeddingGiftInfo. Example: tier minimums 1, 10, 50 give maximums 9, 49 and 0.
                if(i < nCount - 1)
                {
                    // Each tier's upper bound is one below the next tier's minimum, so the tiers
                    // meet without overlap only if the server sends them in ascending order of
                    // minimum.
                    m_WeddingGiftList[i].maxEnvelopeCount = m_WeddingGiftList[i + 1].minEnvelopeCount - 1;
                }
            }
			return true;
		}

		public static NetDef.GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult();
		}
	}
    
    /// <summary>
    /// One gift tier of the red envelope reply: an item type granted over a range of envelope
    /// counts.
    /// </summary>
    public class WeddingGiftInfo
    {
        public uint minEnvelopeCount;
        /// <summary>
        /// Not on the wire; the parent reply derives it from the following tier's minimum.
        /// </summary>
        public uint maxEnvelopeCount;
        public uint itemType;

        /// <summary>
        /// Reads only the minimum and the item type, in that order.
        /// </summary>
        public void DoDecode(NetDef.NetReadBuffer DataIn)
        {
            minEnvelopeCount = DataIn.GetUInt();
            itemType = DataIn.GetUInt();
        }
    }
    
    /// <summary>
    /// Request with an empty body; the message type alone asks for the ring action.
    /// </summary>
    public class GameMsg_C2S_WeddingRingAction : NetDef.GameMsgBase
    {
        public GameMsg_C2S_WeddingRingAction() : base(GameMsgType.MSG_C2S_WeddingRingAction)
        {
        }

        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    /// Server sync naming the role that performed the ring action.
    /// </summary>
    public class GameMsg_S2C_SyncWeddingRingAction : NetDef.GameMsgBase
    {
        public uint m_nRoleID;
        public int m_strAction;
        public GameMsg_S2C_SyncWeddingRingAction() : base(GameMsgType.MSG_S2C_SyncWeddingRingAction)
        {

        }

        /// <summary>
        /// The role ID comes first, then the action as a 32-bit signed value.
        /// </summary>
        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strAction = DataIn.GetInt();
			return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncWeddingRingAction();
        }
    }

    /// <summary>
    /// Asks for a wedding ring picked by a special flag and an index.
    /// </summary>
    public class GameMsg_C2S_GetWeddingRing : NetDef.GameMsgBase
    {

        public bool m_bSpecial;
        public int m_nIndex;
        public GameMsg_C2S_GetWeddingRing():base(GameMsgType.MSG_C2S_GetWeddingRing)
        {
		}

		/// <summary>
		/// The flag is written before the index, matching the order the result reply reads them.
		/// </summary>
		public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bSpecial);
            DataOut.PutInt(m_nIndex);
			return true;
		}
	}

	public class GameMsg_S2C_GetWeddingRingResult : NetDef.GameMsgBase
	{
        /// <summary>
        /// Read before the echoed flag and index, so it arrives even when the request failed.
        /// </summary>
        public int m_nError;
        public bool m_bSpecial;
        public int m_nIndex;

		public GameMsg_S2C_GetWeddingRingResult():base(GameMsgType.MSG_S2C_GetWeddingRingResult)
        {
		}

		/// <summary>
		/// The error comes first, then the same flag and index the request sent.
		/// </summary>
		public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetInt();
            m_bSpecial = DataIn.GetBool();
            m_nIndex = DataIn.GetInt();
			return true;
		}

		public static NetDef.GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetWeddingRingResult();
		}

	}

	/// <summary>
	/// Same flag and index layout as the get ring request, for levelling up a ring.
	/// </summary>
	public class GameMsg_C2S_LevelUpWeddingRing : NetDef.GameMsgBase
	{

        public bool m_bSpecial;
        public int m_nIndex;
        public GameMsg_C2S_LevelUpWeddingRing():base(GameMsgType.MSG_C2S_LevelUpWeddingRing)
        {
		}

		public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bSpecial);
            DataOut.PutInt(m_nIndex);
			return true;
		}
	}

	public class GameMsg_S2C_LevelUpWeddingRingResult : NetDef.GameMsgBase
	{
        public int m_nError;
        public bool m_bSpecial;
        public int m_nIndex;

		public GameMsg_S2C_LevelUpWeddingRingResult():base(GameMsgType.MSG_S2C_LevelUpWeddingRingResult)
        {
		}

		/// <summary>
		/// Same error, flag and index order as the get ring result.
		/// </summary>
		public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetInt();
            m_bSpecial = DataIn.GetBool();
            m_nIndex = DataIn.GetInt();
			return true;
		}

		public static NetDef.GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_LevelUpWeddingRingResult();
		}

	}

	public class GameMsg_C2S_ExchangeWeddingDress : NetDef.GameMsgBase
    {
        public uint m_nTitleId;
        /// <summary>
        /// May be null; the encoder then sends an empty list.
        /// </summary>
        public List<int> m_listClothTime;
        public GameMsg_C2S_ExchangeWeddingDress():base(GameMsgType.MSG_C2S_ExchangeWeddingDress)
        {
		}

		/// <summary>
		/// Returns false without writing anything when the buffer is null; otherwise writes the
		/// title, a count and the list.
		/// </summary>
		public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            if(DataOut != null)
            {
                // The unsigned title ID is sent as a signed int, keeping its bit pattern.
                DataOut.PutInt((int)m_nTitleId);
                // A null list counts as zero entries, so only the count is written.
                int nLegnth = null == m_listClothTime ? 0 : m_listClothTime.Count;
                // Example: title 5 with times 3600 and 7200 writes 5, then 2, then 3600, then
                // 7200.
                DataOut.PutUShort((ushort)nLegnth);
                for(int i = 0 ;i < nLegnth;++i)
                {
                    DataOut.PutInt(m_listClothTime[i]);
                }
			    return true;
            }

            return false;
		}
	}

	public class GameMsg_S2C_ExchangeWeddingDressResult : NetDef.GameMsgBase
	{
        public int m_nError;

		public GameMsg_S2C_ExchangeWeddingDressResult():base(GameMsgType.MSG_S2C_ExchangeWeddingDressResult)
        {
		}

		/// <summary>
		/// Mirrors the request's null guard: a null buffer gives false and leaves the error field
		/// untouched.
		/// </summary>
		public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            if(DataIn != null)
            {
                m_nError = DataIn.GetInt();
				return true;
            }
            
            return false;
		}
	}

    /// <summary>
    /// Empty-bodied request; any failure comes back as the fail message below.
    /// </summary>
    public class GameMsg_C2S_RequestStartWedding : NetDef.GameMsgBase
    {
        public GameMsg_C2S_RequestStartWedding() : base(GameMsgType.MSG_C2S_RequestStartWedding)
        {
        }

        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_RequestStartWeddingFail : NetDef.GameMsgBase
    {
        public byte m_ErrorType;
        public string m_Error = string.Empty;

        public GameMsg_S2C_RequestStartWeddingFail() : base(GameMsgType.MSG_S2C_RequestStartWeddingFail)
        {
        }

        /// <summary>
        /// One byte of error type is read, then the error text.
        /// </summary>
        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_ErrorType =  DataIn.GetByte();
            m_Error = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestStartWeddingFail();
        }
    }

    /// <summary>
    /// Same error type and text layout as the request fail message, sent for a wedding started by
    /// the server.
    /// </summary>
    public class GameMsg_S2C_AutoStartWeddingFail : NetDef.GameMsgBase
    {
        public byte m_ErrorType;
        public string m_Error = string.Empty;

        public GameMsg_S2C_AutoStartWeddingFail() : base(GameMsgType.MSG_S2C_AutoStartWeddingFail)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Error = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AutoStartWeddingFail();
        }
    }

    public class GameMsg_S2C_NotifyWeddingStart : NetDef.GameMsgBase
    {
        public uint m_GroomId;
        public uint m_Brideid;
        public uint m_WeddingDate;
        public uint m_BlessValue;

        public GameMsg_S2C_NotifyWeddingStart()
            : base(GameMsgType.MSG_S2C_NotifyWeddingStart)
        {
        }

        /// <summary>
        /// The blessing value is read first, before the groom, bride and date, which is not the
        /// order the fields are declared in.
        /// </summary>
        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_BlessValue = DataIn.GetUInt();
            m_GroomId = DataIn.GetUInt();
            m_Brideid = DataIn.GetUInt();
            m_WeddingDate = DataIn.GetUInt();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyWeddingStart();
        }
    }

    /// <summary>
    /// Tells the client which line and room to go to before the wedding.
    /// </summary>
    public class GameMsg_S2C_NotifyWeddingPerpare : NetDef.GameMsgBase
    {
        public int m_LineId;
        public uint m_RoomId;
        public uint m_Time;
        public string m_strLineName = string.Empty;

        public GameMsg_S2C_NotifyWeddingPerpare() : base(GameMsgType.MSG_S2C_NotifyWeddingPerpare)
        {
        }

        /// <summary>
        /// The line name sits between the line ID and the room ID on the wire, so the reads must
        /// stay in this order.
        /// </summary>
        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_LineId = DataIn.GetInt();
            m_strLineName = DataIn.GetPerfixString();
            m_RoomId = DataIn.GetUInt();
            m_Time = DataIn.GetUInt();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyWeddingPerpare();
        }
    }

    public class GameMsg_C2S_QuitWeddingRoom : NetDef.GameMsgBase
    {
        /// <summary>
        /// Tells the server where the player should go after leaving the room.
        /// </summary>
        public EWeddingRoomQuitTo m_HallId;

        public GameMsg_C2S_QuitWeddingRoom() : base(GameMsgType.MSG_C2S_QuitWeddingRoom)
        {
        }

        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            // The enum goes out as one byte, so only values that fit in a byte come through
            // unchanged.
            DataOut.PutByte((byte)m_HallId);
            return true;
        }
    }

    public class GameMsg_S2C_QuitWeddingRoomSuc : NetDef.GameMsgBase
    {
        public EWeddingRoomQuitTo m_HallId;

        public GameMsg_S2C_QuitWeddingRoomSuc() : base(GameMsgType.MSG_S2C_QuitWeddingRoomSuc)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            // The byte is cast straight back to the enum; a value with no named member is kept as
            // an unnamed enum value.
            m_HallId = (EWeddingRoomQuitTo)DataIn.GetByte();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitWeddingRoomSuc();
        }
    }

    public class GameMsg_S2C_QuitWeddingRoomFail : NetDef.GameMsgBase
    {
        /// <summary>
        /// Read before the error text, as in the other fail replies.
        /// </summary>
        public byte m_ErrorType;
        public string m_Error = string.Empty;

        public GameMsg_S2C_QuitWeddingRoomFail() : base(GameMsgType.MSG_S2C_QuitWeddingRoomFail)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Error = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitWeddingRoomFail();
        }
    }

    public class GameMsg_S2C_EnterWeddingPlayer : NetDef.GameMsgBase
    {
        /// <summary>
        /// Created with the message; the player object reads its own fields from the buffer.
        /// </summary>
        public WeddingRoomPlayer m_PlayerInfo = new WeddingRoomPlayer();

        public GameMsg_S2C_EnterWeddingPlayer() : base(GameMsgType.MSG_S2C_EnterWeddingPlayer)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_PlayerInfo.DoDecode(DataIn);
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterWeddingPlayer();
        }
    }

    public class GameMsg_S2C_QuitWeddingPlayer : NetDef.GameMsgBase
    {
        /// <summary>
        /// The only field: the ID of the player who left.
        /// </summary>
        public uint m_QuitPlayerId;

        public GameMsg_S2C_QuitWeddingPlayer() : base(GameMsgType.MSG_S2C_QuitWeddingPlayer)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_QuitPlayerId = DataIn.GetUInt();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitWeddingPlayer();
        }
    }

    public class GameMsg_C2S_ChangeWeddingRoomPwd : NetDef.GameMsgBase
    {
        public string m_NewPwd = string.Empty;

        public GameMsg_C2S_ChangeWeddingRoomPwd() : base(GameMsgType.MSG_C2S_ChangeWeddingRoomPwd)
        {
        }

        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            // Written with PutString, while the replies read strings with GetPerfixString.
            DataOut.PutString(m_NewPwd);
            return true;
        }
    }

    public class GameMsg_S2C_ChangeWeddingRoomPwdSuc : NetDef.GameMsgBase
    {
        /// <summary>
        /// The password as echoed by the server, which can differ from the one the client sent.
        /// </summary>
        public string m_NewPwd = string.Empty;

        public GameMsg_S2C_ChangeWeddingRoomPwdSuc() : base(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_NewPwd = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeWeddingRoomPwdSuc();
        }
    }

    public class GameMsg_S2C_ChangeWeddingRoomPwdFail : NetDef.GameMsgBase
    {
        public string m_Error = string.Empty;

        public GameMsg_S2C_ChangeWeddingRoomPwdFail() : base(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdFail)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            // The whole body is the error text.
            m_Error = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeWeddingRoomPwdFail();
        }
    }

    public class GameMsg_C2S_SetWeddingPlayerType : NetDef.GameMsgBase
    {
        public uint m_RoleId;
        public byte m_PlayerType;

        public GameMsg_C2S_SetWeddingPlayerType() : base(GameMsgType.MSG_C2S_SetWeddingPlayerType)
        {
        }

        /// <summary>
        /// The role ID goes before the player type byte.
        /// </summary>
        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            DataOut.PutByte(m_PlayerType);
            return true;
        }
    }

    public class GameMsg_S2C_SetWeddingPlayerTypeSuc : NetDef.GameMsgBase
    {
        public uint m_RoleId;
        public byte m_PlayerType;

        public GameMsg_S2C_SetWeddingPlayerTypeSuc() : base(GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc)
        {
        }

        /// <summary>
        /// Reads the same role ID and type layout the request wrote.
        /// </summary>
        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_PlayerType = DataIn.GetByte();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetWeddingPlayerTypeSuc();
        }
    }

    public class GameMsg_S2C_SetWeddingPlayerTypeFail : NetDef.GameMsgBase
    {
        public string m_Error = string.Empty;

        public GameMsg_S2C_SetWeddingPlayerTypeFail() : base(GameMsgType.MSG_S2C_SetWeddingPlayerTypeFail)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            // Only error text; unlike the kick failure, no error type byte comes first.
            m_Error = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetWeddingPlayerTypeFail();
        }
    }

    public class GameMsg_S2C_NotifyChangeWeddingPlayerType : NetDef.GameMsgBase
    {
        public uint m_RoleId;
        public byte m_PlayerType;

        public GameMsg_S2C_NotifyChangeWeddingPlayerType() : base(GameMsgType.MSG_S2C_NotifyChangeWeddingPlayerType)
        {
        }

        /// <summary>
        /// Same role ID and type byte layout as the success reply.
        /// </summary>
        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_PlayerType = DataIn.GetByte();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeWeddingPlayerType();
        }
    }

    public class GameMsg_C2S_KickWeddingPlayer : NetDef.GameMsgBase
    {
        /// <summary>
        /// The role to remove from the wedding room.
        /// </summary>
        public uint m_RoleId;

        public GameMsg_C2S_KickWeddingPlayer() : base(GameMsgType.MSG_C2S_KickWeddingPlayer)
        {
        }

        public override bool doEncode(NetDef.NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            return true;
        }
    }

    public class GameMsg_S2C_KickWeddingPlayerSuc : NetDef.GameMsgBase
    {
        public uint m_RoleId;

        public GameMsg_S2C_KickWeddingPlayerSuc() : base(GameMsgType.MSG_S2C_KickWeddingPlayerSuc)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            // Body is the kicked role's ID.
            m_RoleId = DataIn.GetUInt();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickWeddingPlayerSuc();
        }
    }

    public class GameMsg_S2C_KickWeddingPlayerFail : NetDef.GameMsgBase
    {
        public byte m_ErrorType;
        public string m_Error = string.Empty;

        public GameMsg_S2C_KickWeddingPlayerFail() : base(GameMsgType.MSG_S2C_KickWeddingPlayerFail)
        {
        }

        /// <summary>
        /// Error type byte first, then the error text.
        /// </summary>
        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Error = DataIn.GetPerfixString();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickWeddingPlayerFail();
        }
    }

    public class GameMsg_S2C_WeddingRoomStateChanged : NetDef.GameMsgBase
    {
        /// <summary>
        /// Read from a single bool; the rest of the room state is not in this message.
        /// </summary>
        public bool m_IsValid;

        public GameMsg_S2C_WeddingRoomStateChanged() : base(GameMsgType.MSG_S2C_WeddingRoomStateChanged)
        {
        }

        public override bool doDecode(NetDef.NetReadBuffer DataIn)
        {
            m_IsValid = DataIn.GetBool();
            return true;
        }

        public static NetDef.GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WeddingRoomStateChanged();
        }
    }

}
