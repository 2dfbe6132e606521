/*
 * Defines the client's mail protocol: requests that write page numbers, mail IDs or mail text into
 * a NetWriteBuffer, and server replies that read mailbox listings, full mails with attached items,
 * result codes and flags from a NetReadBuffer. MailBaseInfo holds the summary fields, and MailInfo
 * extends it by running the base decode first and then reading content and items, so a full mail
 * on the wire is a summary followed by its body. Most encode and decode methods return false only
 * when given a null buffer. Lists are sent as a ushort count followed by that many entries.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Mail
{
	//下面是几个常用数据结构的定义
	//邮件基本信息数据结构
	public class MailBaseInfo
	{	
		public long m_nMailID;				//ID值
		public string m_strSenderName = string.Empty;	//发送人姓名
		public string m_strTitle = string.Empty;			//邮件标题
		public uint m_nSendTime;		//发送时间		精确到秒，Unix时间戳
		public uint m_nExpTime;			//过期时间
		public byte m_bRead;				//是否已读	0:未读 1:已读
		public byte m_nHasItem;			//是否有道具	0:无   1：有
        public int m_nMoney;             //绑钻附件
        public int m_BindingMB;			//绑定魔币	
        public uint m_nSenderID;			//发送人ID

		public MailBaseInfo()
		{
		}
		
		/// <summary>
		/// Reads fields in wire order, which differs from declaration order: ID, sender name,
		/// title, send time, read flag, item flag, money, bound currency, then expiry time and
		/// sender ID. It is virtual so MailInfo can keep reading from the same stream.
		/// </summary>
		public virtual bool doDecode(NetReadBuffer DataIn)
		{
			if(DataIn!=null)
			{
				m_nMailID = DataIn.GetInt64();
				m_strSenderName = DataIn.GetPerfixString();
				m_strTitle = DataIn.GetPerfixString();
				m_nSendTime = DataIn.GetUInt();
				m_bRead = DataIn.GetByte();
				m_nHasItem = DataIn.GetByte();
                m_nMoney = DataIn.GetInt();
				m_BindingMB = DataIn.GetInt();
				m_nExpTime = DataIn.GetUInt();
                m_nSenderID = DataIn.GetUInt();
				
				return true;
			}
			
			return false;
		}
	};
	
	//完整邮件信息数据结构
	public class MailInfo : MailBaseInfo
	{	
		
		public string m_strContent = string.Empty;			//邮件内容
		public Client.Common.XQHashtable m_mapItems = new Client.Common.XQHashtable();				//邮件中的道具信息
		
		public MailInfo()
		{
		}
		
		/// <summary>
		/// Fails early if the base summary could not be read; the content string and item block
		/// come right after the base fields.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if(!base.doDecode(DataIn))
				return false;
			
			if(DataIn!=null)
			{
				m_strContent = DataIn.GetPerfixString();
	
				//---------------------------------------------------------------------------
				// 附件中有附带道具
				//---------------------------------------------------------------------------
				if(this.m_nHasItem>0)
				{
					// A count of 0 here means the flag was set but no items follow.
					ushort nSize = DataIn.GetUShort();
					if( nSize > 0 )
					{
						for( ushort i=0; i<nSize; i++ )
						{
							MailItem item = new MailItem();
							if( item != null )
							{
								// Every item is decoded even when it is not stored, which keeps
								// the read position aligned; items with type 0 are dropped and the
								// rest are keyed by their type.
								item.doDecode(DataIn);
								if(item.m_nType>0)
								{
                                    m_mapItems.Add(item.m_nType, item);
								}
							}
						}
					}
				}
				
				return true;
			}
			
			return false;
		}
	};
	
	/// <summary>
	/// Attachment item record whose encode and decode use the same order (uint type, ushort count,
	/// int valid time, byte state), so one instance round-trips through both.
	/// </summary>
	public class MailItem
	{
		public uint m_nType;			//类型
		public ushort m_nCount;		//数量
		public int m_nValiodTime;	//有效时间
		public byte m_nState;			//状态			0：绑定	1：不绑定

        public MailItem()
        {
		}

        public bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nType);
                DataOut.PutUShort(m_nCount);
                DataOut.PutInt(m_nValiodTime);
                DataOut.PutByte(m_nState);

				return true;
			}
			
			return false;
		}
		
		public bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{
				m_nType = DataIn.GetUInt();
				m_nCount = DataIn.GetUShort();
				m_nValiodTime = DataIn.GetInt();
				m_nState = DataIn.GetByte();
				
				return true;
			}
			
			return false;
		 }
	};
	
	//-------------------------------------------------------------------------------------------
	// 	请求邮箱基本信息
	//-------------------------------------------------------------------------------------------
	public class GameMsg_C2S_GetMailBox : GameMsgBase
	{
		public ushort  nPage;
		
		/// <summary>
		/// Requests page 0 unless the caller sets nPage before encoding.
		/// </summary>
		public GameMsg_C2S_GetMailBox() : base( GameMsgType.MSG_C2S_GETMAILBOX )
		{
			nPage = 0;
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if( DataOut != null )
			{
				DataOut.PutUShort(nPage);
				
				return true;
			}
			
			return false;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_C2S_GetMailBox();
		}
	};
	
	public class GameMsg_S2C_GetMailBox : GameMsgBase
	{                                                                                                                                                                             
		public MailInfo		aFirstMail;
		public Client.Common.XQHashtable aMailMap = new Client.Common.XQHashtable();
		
		public GameMsg_S2C_GetMailBox() : base( GameMsgType.MSG_S2C_GETMAILBOX )
		{
		}
		
		/// <summary>
		/// Reads a ushort count of MailBaseInfo summaries into aMailMap keyed by mail ID, skipping
		/// IDs that are not positive. The first-mail flag byte and the optional full MailInfo are
		/// read only when the count is nonzero, so an empty mailbox ends after the count and
		/// aFirstMail stays null.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if( DataIn != null )
			{
				ushort nSize = DataIn.GetUShort();
				if( nSize > 0 )
				{
					for( ; nSize>0; nSize-- )
					{
						long id = 0;
						MailBaseInfo mail = new MailBaseInfo();
						if(mail != null)
						{
							// The summary is read in full whatever its ID, so a skipped entry does
							// not shift the next one.
							mail.doDecode(DataIn);
							id = mail.m_nMailID;
							if(id>0)
							{
								aMailMap.Add(id, mail);
							}
						}
					}
					
					byte bFirstMail = DataIn.GetByte();
					if(bFirstMail>0)
					{
						aFirstMail = new MailInfo();
						aFirstMail.doDecode(DataIn);
					}
				}
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetMailBox();
		}
	};	
	
	//-------------------------------------------------------------------------------------------
	// 	读取一封邮件
	//-------------------------------------------------------------------------------------------
	public class GameMsg_C2S_GetMailInfo : GameMsgBase
	{                                                                                                                                                                             
		public long nMailID;
		
		public GameMsg_C2S_GetMailInfo() : base( GameMsgType.MSG_C2S_GETMAILINFO )
		{
			nMailID = 0;
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if( DataOut != null )
			{
				DataOut.PutInt64(nMailID);
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_C2S_GetMailInfo();
		}
	};	
	
	public class GameMsg_S2C_GetMailInfo : GameMsgBase
	{                                                                                                                                                                             
		/// <summary>
		/// Zero marks success; doDecode decides from this value whether a mail body follows.
		/// </summary>
		public byte					nResult;
		public MailInfo				aMailInfo = new MailInfo();
		
		public GameMsg_S2C_GetMailInfo() : base( GameMsgType.MSG_S2C_GETMAILINFO )
		{
			nResult = 0;
		}
		
		/// <summary>
		/// A zero result means success and is followed by a full MailInfo. Any other result returns
		/// true with no body read, leaving aMailInfo at its empty defaults. Returns false for a
		/// null buffer or when the body fails to decode.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if( DataIn != null )
			{
				nResult = DataIn.GetByte();
				if(nResult == 0)
				{
					if(aMailInfo!=null && aMailInfo.doDecode(DataIn))
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetMailInfo();
		}
	};
	
	//-------------------------------------------------------------------------------------------
	// 	发送邮件
	//-------------------------------------------------------------------------------------------
	public class GameMsg_C2S_SendMail : GameMsgBase
	{                                                                                                                                                                             
		public uint nReceiverID;										// 接收者ID，如果ID无效，则按名字查找
		public string strReceiverName;									// 接收者姓名
		public string strTitle;											// 邮件标题
		public string strContent;										// 邮件内容
		
		public GameMsg_C2S_SendMail() : base( GameMsgType.MSG_C2S_SENDMAIL )
		{
			nReceiverID = 0;
			strReceiverName = string.Empty;
			strTitle = string.Empty;
			strContent = string.Empty;
		}
		
		/// <summary>
		/// Writes the receiver ID and then three strings with PutString, in this fixed order; the
		/// constructor defaults them to 0 and empty strings.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if( DataOut != null )
			{
				DataOut.PutUInt(nReceiverID);
				DataOut.PutString(strReceiverName);
				DataOut.PutString(strTitle);
				DataOut.PutString(strContent);
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_C2S_SendMail();
		}
	};	
	
	public class GameMsg_S2C_SendMail : GameMsgBase
	{                                                                                                                                                                             
		public byte		nResult;
		
		public GameMsg_S2C_SendMail() : base( GameMsgType.MSG_S2C_SENDMAIL )
		{
			nResult = 0;
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if( DataIn != null )
			{
				nResult = DataIn.GetByte();
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SendMail();
		}
	};	
	
	//-------------------------------------------------------------------------------------------
	// 	删除邮件
	//-------------------------------------------------------------------------------------------
	public class GameMsg_C2S_DeleteMail : GameMsgBase
	{
		public List<long> aListMailID;
		
		public GameMsg_C2S_DeleteMail() : base( GameMsgType.MSG_C2S_DELETEMAIL )
		{
		}
		
		/// <summary>
		/// The count is taken before the null check on DataOut, and a null list is sent as count 0
		/// with no IDs. Example: a list of three IDs writes the value 3 followed by three Int64
		/// values.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			ushort nSize = 0;
			if(aListMailID != null)			
				nSize = (ushort)aListMailID.Count;
					
			if( DataOut != null )
			{
				DataOut.PutUShort(nSize);
				if(nSize>0)
				{
					for(int i=0; i<nSize; i++)
					{
						DataOut.PutInt64(aListMailID[i]);
					}
				}
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_C2S_DeleteMail();
		}
	};	
	
	public class GameMsg_S2C_DeleteMail : GameMsgBase
	{                                                                                                                                                                             
		public byte		nResult;
		
		public GameMsg_S2C_DeleteMail() : base( GameMsgType.MSG_S2C_DELETEMAIL )
		{
			nResult = 0;
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if( DataIn != null )
			{
				nResult = DataIn.GetByte();
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_DeleteMail();
		}
	};	

	//-------------------------------------------------------------------------------------------
	// 	读取附件里的物品
	//-------------------------------------------------------------------------------------------
	public class GameMsg_C2S_GetMailItem : GameMsgBase
	{
		public long nMailID;
		
		public GameMsg_C2S_GetMailItem() : base( GameMsgType.MSG_C2S_GETMAILITEM )
		{
			nMailID = 0;
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if( DataOut != null )
			{
				DataOut.PutInt64(nMailID);
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_C2S_GetMailItem();
		}
	};	
	
	public class GameMsg_S2C_GetMailItem : GameMsgBase
	{                                                                                                                                                                             
		public byte 	nResult;
		public string	strErr;
		
		public GameMsg_S2C_GetMailItem() : base( GameMsgType.MSG_S2C_GETMAILITEM )
		{
			nResult = 0;
			strErr = string.Empty;
		}
		
		/// <summary>
		/// Both the result byte and the error string are read, whatever the result value.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if( DataIn != null )
			{
				nResult = DataIn.GetByte();
				strErr = DataIn.GetPerfixString();
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetMailItem();
		}
	};	

	//-------------------------------------------------------------------------------------------
	// 	一键读取附件里的物品
	//-------------------------------------------------------------------------------------------
	public class GameMsg_C2S_AKeyToGetMailItem : GameMsgBase
	{
		public List<long> nMailID;
		
		public GameMsg_C2S_AKeyToGetMailItem() : base( GameMsgType.MSG_C2S_AKEYTOGETMAILITEM )
		{
		}
		
		/// <summary>
		/// Uses the same layout as the delete request: a ushort count, then one Int64 per mail ID,
		/// with a null list sent as count 0.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if( DataOut != null )
			{
				if(nMailID!=null)
				{
					DataOut.PutUShort((ushort)nMailID.Count);
					for(int i=0; i<nMailID.Count; i++)
					{
						DataOut.PutInt64(nMailID[i]);
					}
				}
				else
				{
					DataOut.PutUShort(0);
				}
				
				return true;
			}
			
			return false;
		}	
	};	
	
	public class GameMsg_S2C_AKeyToGetMailItem : GameMsgBase
	{
		public Dictionary<byte, List<long>> m_ErrorIDs;
		public uint m_Money;
		public uint m_BindBill;
		public List<RewardItemElem> m_RewardInfoList;
		
		public GameMsg_S2C_AKeyToGetMailItem() : base( GameMsgType.MSG_S2C_AKEYTOGETMAILITEM )
		{
		}
		
		/// <summary>
		/// Reads error groups first; each group is a byte mail type, a ushort count and that many
		/// Int64 mail IDs. Then come a uint money amount, a uint bound bill amount and a
		/// ushort-counted list of RewardItemElem. A zero count for either list leaves that field
		/// null rather than empty.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if(DataIn != null)
			{
				ushort count = DataIn.GetUShort();
				if (count > 0)
				{
					// The group count is used as the dictionary's initial capacity.
					m_ErrorIDs = new Dictionary<byte, List<long>>(count);
					
					for(ushort i = 0; i < count; i++)
					{
						byte mailType = DataIn.GetByte();
						ushort mailCount = DataIn.GetUShort();
						List<long> mailList = new List<long>(mailCount);
						
						long tempEmail = 0;
						
						for(int mailIndex = 0; mailIndex < mailCount; mailIndex++)
						{
							tempEmail = DataIn.GetInt64();
							mailList.Add(tempEmail);
						}
						
						// Because this uses indexer assignment, a repeated mail type replaces the
						// earlier group instead of throwing.
						m_ErrorIDs[mailType] = mailList;
					}
				}
				
				// These two amounts are read even when no error groups were sent.
				m_Money = DataIn.GetUInt();
				m_BindBill = DataIn.GetUInt();
				
				count = DataIn.GetUShort();
				if(count > 0)
				{
					m_RewardInfoList = new List<RewardItemElem>();
					RewardItemElem item = null;
					
					for(ushort i = 0; i < count; i++)
					{
						item = new RewardItemElem();
						item.doDecode(DataIn);
						m_RewardInfoList.Add(item);
					}
				}
				
				
				
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Sums the mail IDs across all error groups and returns 0 when no groups were decoded.
		/// Example: type 1 with two IDs and type 3 with one ID gives 3.
		/// </summary>
		public int TotalError
		{
			get
			{
				int count = 0;
				if(m_ErrorIDs != null)
				{
					foreach(KeyValuePair<byte, List<long>> pair in m_ErrorIDs)
					{
						count += pair.Value.Count;
					}
				}
				return count;
			}
		}
	};	
	
	//-------------------------------------------------------------------------------------------
	// 	收到新邮件
	//-------------------------------------------------------------------------------------------
	public class GameMsg_S2C_ReceiveMail : GameMsgBase
	{                                                                                                                                                                             
		public long	nMailID;
		
		public GameMsg_S2C_ReceiveMail() : base( GameMsgType.MSG_S2C_RECEIVEMAIL )
		{
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if( DataIn != null )
			{
				nMailID = DataIn.GetInt64();
				
				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ReceiveMail();
		}
	};
	
	//-------------------------------------------------------------------------------------------
	// 	收到未读的邮件
	//-------------------------------------------------------------------------------------------
	
	public class GameMsg_S2C_UnReadMail : GameMsgBase
	{                                                                                                                                                                             
		public ushort m_nMailCount;
		public GameMsg_S2C_UnReadMail() : base(GameMsgType.MSG_S2C_UNREADMAIL)
		{
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if( DataIn != null )
			{
                m_nMailCount = DataIn.GetUShort();

				return true;
			}
			
			return false;
		}	
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UnReadMail();
		}
	};

    /*------------------------------------------------------------------------------------------ - 
     *  是否允许陌生人发邮件
     *-----------------------------------------------------------------------------------------*/
    public class GameMsg_C2S_SetStrangerMailFlag : GameMsgBase
    {
        public bool m_IsOpenMailFlag;
        public GameMsg_C2S_SetStrangerMailFlag() : base(GameMsgType.Msg_C2S_SetStrangerMailFlag)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutBool(m_IsOpenMailFlag);

                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SetStrangerMailFlag();
        }
    }

    /*------------------------------------------------------------------------------------------ - 
    *  是否允许陌生人发邮件回包
    *-----------------------------------------------------------------------------------------*/
    public class GameMsg_S2C_SetStrangerMailFlag : GameMsgBase
    {
        public bool m_IsOpenMailFlag;
        public GameMsg_S2C_SetStrangerMailFlag() : base(GameMsgType.Msg_S2C_SetStrangerMailFlag)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_IsOpenMailFlag = DataIn.GetBool();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetStrangerMailFlag();
        }
    }

    /*------------------------------------------------------------------------------------------ - 
     *  收到是否允许陌生人发邮件
    *-----------------------------------------------------------------------------------------*/
    public class GameMsg_S2C_ReceiveStrangerMailFlag : GameMsgBase
    {
        /// <summary>
        /// Same one-bool body as the set-flag reply, but read under its own message type.
        /// </summary>
        public bool m_IsOpenMailFlag;
        public GameMsg_S2C_ReceiveStrangerMailFlag() : base(GameMsgType.Msg_S2C_ReceiveStrangerMailFlag)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_IsOpenMailFlag = DataIn.GetBool();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveStrangerMailFlag();
        }
    }
}
