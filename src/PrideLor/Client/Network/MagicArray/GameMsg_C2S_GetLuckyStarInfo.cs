/*
 * Defines the client-side wire formats for the magic array feature: request messages whose
 * doEncode writes fields into a NetWriteBuffer, and server replies whose doDecode reads them back
 * from a NetReadBuffer in a fixed order. Replies that carry lists read a ushort count followed by
 * that many entries, and each entry is decoded by a nested type such as MagicArrayInfo,
 * MagicArrayPreviewItem or MagicArrayLuckyStarInfo. Reads must follow the server's field order
 * exactly, because reading one field too few or too many shifts every later field. Each reply
 * class has a static CreateMsg factory that returns a fresh instance to decode into.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.MagicArray
{
    /// <summary>
    /// Appearance data for a transformation: a transform ID, a sex code, bone-to-effect bindings
    /// and a wing flag, all filled by doDecode.
    /// </summary>
    public class MagicArrayAvatorInfo
    {
        public uint m_nTransformId;     // 变身ID
        private int m_nSex_Type; // 1男 2女
        public Dictionary<string, string> m_actionEffectDic; //<骨骼,道具缓资源>
        public bool m_bIsWing; // 是否有翅膀

        public MagicArrayAvatorInfo()
        {
        }
        

        //<Bip1-R-Hand, Paopao_PetEye001.prefab> 在右手骨骼Bip1-R-Hand 做个名为Paopao_PetEye001.prefab的绑定特效

        public bool IsBoy
        {
            get
            {
                // True only when the decoded sex code equals Sex_Type.Male; any other value,
                // including the default 0 before decoding, gives false.
                return m_nSex_Type == (int)Sex_Type.Male;  
            }
        }

        public bool IsVaild()
        {
            // A transform ID of 0, which is also the value before doDecode runs, marks the record
            // as empty.
            return m_nTransformId > 0;
        }

        /// <summary>
        /// Reads, in order, a uint transform ID, an int sex code, a ushort count of bone/effect
        /// string pairs, and then a trailing bool wing flag.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nTransformId = DataIn.GetUInt();
            m_nSex_Type = DataIn.GetInt();
            // The dictionary is replaced on every decode, so bindings from an earlier decode are
            // discarded.
            m_actionEffectDic = new Dictionary<string, string>();

            string strBoneName = null;
            string strEffectName = null;
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                strBoneName = DataIn.GetPerfixString();
                strEffectName = DataIn.GetPerfixString();
                // Both strings are read before the duplicate check so the stream stays aligned;
                // when a bone name repeats, the first effect is kept and later ones are dropped.
                // Example: pairs (A,x) then (A,y) leave A mapped to x.
                if (!m_actionEffectDic.ContainsKey(strBoneName))
                {
                    m_actionEffectDic.Add(strBoneName, strEffectName);
                }
            }

            m_bIsWing = DataIn.GetBool();
        }


    }

    /// <summary>
    /// One entry of a lucky star list: role ID, sex byte, VIP level, role name and a
    /// RewardItemElem, read in that order.
    /// </summary>
    public class MagicArrayLuckyStarInfo
	{
		public uint m_nRoleId;
		private byte m_nSexType;
		public byte m_nVipLv;
		public string m_strRoleName;
        public RewardItemElem m_ItemElem;

		public MagicArrayLuckyStarInfo()
		{
		}

        public Client.Common.Sex_Type SexType
        {
            get
            {
                // Casts the raw byte straight to Sex_Type with no range check, so an unlisted code
                // yields an unnamed enum value.
                return (Client.Common.Sex_Type)m_nSexType;
            }
        }

		public void doDecode(NetReadBuffer DataIn)
		{
			// With a null buffer nothing is read and m_ItemElem stays null.
			if(DataIn!=null)
			{
                m_nRoleId = DataIn.GetUInt();
                m_nSexType = DataIn.GetByte();
                m_nVipLv = DataIn.GetByte();
                m_strRoleName = DataIn.GetPerfixString();
                // The reward element decodes itself from the same buffer, consuming the bytes that
                // follow the role name.
                m_ItemElem = new RewardItemElem();
                m_ItemElem.doDecode(DataIn);
			}
		}
	};
	
	// 玩家主动请求神秘魔法阵信息
	public class GameMsg_C2S_RequestMagicArrayConfig : GameMsgBase
	{
		public GameMsg_C2S_RequestMagicArrayConfig () : base(GameMsgType.MSG_C2S_RequestMagicArrayConfig)
		{
		}
		
		/// <summary>
		/// Has no body: nothing is written and encoding reports success.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	};
	
	public class GameMsg_S2C_SyncMagicArrayConfig : GameMsgBase
	{
		public byte m_nExchangeMoneyType;       // 消费类型 1:橙心 2:彩钻
		public int m_mExchangeMoneyCount;	    // 消费的显示数量
		public List<MagicArrayInfo> m_ListMagicArray = new List<MagicArrayInfo>();//ushort 个数 + MagicArrayInfo结构
		
		public GameMsg_S2C_SyncMagicArrayConfig () : base(GameMsgType.MSG_S2C_SyncMagicArrayConfig)
		{
		}
		
		/// <summary>
		/// Reads a byte money type, an int display count, then a ushort count of MagicArrayInfo
		/// entries; entries are appended to the list created at construction, so a fresh instance
		/// from CreateMsg starts empty.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_nExchangeMoneyType = DataIn.GetByte();
            m_mExchangeMoneyCount = DataIn.GetInt();
			
            ushort cSize = DataIn.GetUShort();
			for ( int i = 0; i < cSize; i ++ )
			{
				MagicArrayInfo info = new MagicArrayInfo();
				
				info.DoDecode(DataIn);
				
				m_ListMagicArray.Add( info );
			}
			
			return true;
		}
		
		public static GameMsgBase CreateMsg ()
		{
			return new GameMsg_S2C_SyncMagicArrayConfig();
		}
	};

    // 请求预览奖励
    public class GameMsg_C2S_RequestPreviewReward : GameMsgBase
	{
        public ushort m_nIndex;              //魔法阵下标
        public byte m_nLevel;				//请求等级
        public int m_nPage;                //请求页数
        public int m_nCount;               // 每页多少个

        public GameMsg_C2S_RequestPreviewReward()
            : base(GameMsgType.MSG_C2S_RequestPreviewReward)
		{
		}
		
		/// <summary>
		/// Writes index, level, page and page size in this order as ushort, byte, int and int,
		/// which is the layout the request carries.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nIndex);
			DataOut.PutByte(m_nLevel);
			DataOut.PutInt(m_nPage);
			DataOut.PutInt(m_nCount);
	
			return true;
		}
	};
	
	// 预览奖励
    public class GameMsg_S2C_RequestPreviewRewardRes : GameMsgBase
	{
        public ushort m_nIndex;               //魔法阵下标
        public byte m_nLevel;				  //预览等级
        public int m_nPage;                   //请求页数
        public int m_nTotalCount;             //总个数
        public List<string> m_strPreviewItemName;//预览道具名
        public List<MagicArrayPreviewItem> m_ListReward = new List<MagicArrayPreviewItem>();// ushort个数+MagicArrayPreviewItem
        public List<string> m_strIconNameList = new List<string>(); //ushort 个数 +【String】
        public GameMsg_S2C_RequestPreviewRewardRes()
            : base(GameMsgType.MSG_S2C_RequestPreviewRewardRes)
		{
		}
		
		/// <summary>
		/// Reads four header fields, then three ushort-counted sections in a fixed order: preview
		/// item names, MagicArrayPreviewItem entries, then icon name strings. A section with count
		/// 0 reads nothing past its count.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{

            m_nIndex = DataIn.GetUShort();				
            m_nLevel = DataIn.GetByte();
            m_nPage = DataIn.GetInt();
            m_nTotalCount = DataIn.GetInt();
            m_strPreviewItemName = new List<string>();
            ushort cSize = DataIn.GetUShort();
            for (int i = 0; i < cSize; i++ )
			{
                m_strPreviewItemName.Add(DataIn.GetPerfixString());
			}

            cSize = DataIn.GetUShort();
            for (int i = 0; i < cSize; i ++ )
			{
				MagicArrayPreviewItem info = new MagicArrayPreviewItem();
				
				info.doDecode(DataIn);
				
				m_ListReward.Add(info);
			}

            cSize = DataIn.GetUShort();
            for (int i = 0; i < cSize; i ++ )
			{
                m_strIconNameList.Add(DataIn.GetPerfixString());
			}
			
			return true;
		}
		
		public static GameMsgBase CreateMsg ()
		{
			return new GameMsg_S2C_RequestPreviewRewardRes();
		}
	};
	
	// 请求兑换列表
	public class GameMsg_C2S_RequestExchangeList : GameMsgBase
	{
		public GameMsg_C2S_RequestExchangeList () : base(GameMsgType.MSG_C2S_RequestExchangeList)
		{
		}
		
		/// <summary>
		/// Has no body: nothing is written and encoding reports success.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	};
	
	// 请求刷新兑换列表
	public class GameMsg_C2S_RequestRefreshExchangeList : GameMsgBase
	{
		public GameMsg_C2S_RequestRefreshExchangeList () : base(GameMsgType.MSG_C2S_RequestRefreshExchangeList)
		{
		}
		
		/// <summary>
		/// Has no body: nothing is written and encoding reports success.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	};	

	// 兑换列表返回
	public class GameMsg_S2C_RequestExchangeListRes : GameMsgBase
	{
		public uint m_nLwCoinID;						// 兑换币ID
		public List<MagicArrayExchangeInfo> m_ListExchangeItem = new List<MagicArrayExchangeInfo>();//ushort 个数 +MagicArrayExchangeInfo结构
		
		public GameMsg_S2C_RequestExchangeListRes() : base(GameMsgType.MSG_S2C_RequestExchangeListRes)
		{
		}
		
		/// <summary>
		/// Reads the exchange coin ID, then a ushort count of MagicArrayExchangeInfo entries, each
		/// decoding itself from the buffer in turn.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nLwCoinID = DataIn.GetUInt();
			
            ushort cSize = DataIn.GetUShort();
			for ( int i = 0; i < cSize; i ++ )
			{
				MagicArrayExchangeInfo info = new MagicArrayExchangeInfo();
				
				info.DoDecode(DataIn);
				
				m_ListExchangeItem.Add( info );
			}
			
			return true;
		}
		
		public static GameMsgBase CreateMsg ()
		{
			return new GameMsg_S2C_RequestExchangeListRes();
		}
	};

	// 请求刷新兑换列表失败返回
	public class GameMsg_S2C_RequestRefreshExchangeListFail : GameMsgBase
	{
		public byte m_nErrorType;			// Constant.cs中的RequestRefreshExchangeListResultCode
		
		public GameMsg_S2C_RequestRefreshExchangeListFail() : base(GameMsgType.MSG_S2C_RequestRefreshExchangeListFail)
		{
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetByte();	
			
			return true;
		}
		
		public static GameMsgBase CreateMsg ()
		{
			return new GameMsg_S2C_RequestRefreshExchangeListFail();
		}
	};

	//请求兑换道具
    public class GameMsg_C2S_RequestDoExchangeItem : GameMsgBase
    {
        public ushort m_nIndex;
        public GameMsg_C2S_RequestDoExchangeItem()
            : base(GameMsgType.MSG_C2S_RequestDoExchangeItem)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutInt(m_nIndex);
			return true;
		}
	};
	
	// 兑换返回
	public class GameMsg_S2C_RequestDoExchangeItemRes : GameMsgBase
	{
		public byte m_nErrorType;		// Constants中的DoExchangeItemResultCode
		
		public GameMsg_S2C_RequestDoExchangeItemRes() : base(GameMsgType.MSG_S2C_RequestDoExchangeItemRes)
		{
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_nErrorType = DataIn.GetByte();
			
			return true;
		}
		
		public static GameMsgBase CreateMsg ()
		{
			return new GameMsg_S2C_RequestDoExchangeItemRes();
		}
	};
	
	
	//请求召唤魔法阵
	public class GameMsg_C2S_RequestCallMagicArray : GameMsgBase
	{
        public ushort m_nIndex;              //魔法阵下标
        public byte m_nCallType;	         //0:魔法阵 1:超级魔法阵 3:黄钻魔法阵 
		
		public GameMsg_C2S_RequestCallMagicArray () : base(GameMsgType.MSG_C2S_RequestCallMagicArray)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
            DataOut.PutUShort(m_nIndex);
			DataOut.PutByte(m_nCallType);
			return true;
		}
	};
	
	// 请求响应
	public class GameMsg_S2C_RequestCallMagicArrayRes : GameMsgBase
	{
		public byte m_nErrorType;                           //Constants中的CallArrayResultCode
        public ushort m_nIndex;                             //限时魔法阵下标
        public float m_nFreeCallCD;                         //倒计时剩余时间
        public uint m_nItemType;                            //花费道具ID
        public int m_nItemCount;                            //花费道具个数
        public List<MagicArrayRewardInfo> m_ListReward = new List<MagicArrayRewardInfo>(); //ushort 个数 + MagicArrayRewardInfo结构
		
		public GameMsg_S2C_RequestCallMagicArrayRes() : base(GameMsgType.MSG_S2C_RequestCallMagicArrayRes)
		{
		}
		
		/// <summary>
		/// Reads the result code, array index, remaining free-call countdown as a float, cost item
		/// ID and count, then a ushort-counted list of MagicArrayRewardInfo. Every field is read
		/// whatever the result code, so the full layout is expected even on failure.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_nErrorType = DataIn.GetByte();
            m_nIndex = DataIn.GetUShort();
            m_nFreeCallCD = DataIn.GetFloat();
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetInt();
            ushort cSize = DataIn.GetUShort();
			for ( int i = 0; i < cSize; i ++ )
			{
				MagicArrayRewardInfo info = new MagicArrayRewardInfo();
				
				info.DoDecode(DataIn);
				
				m_ListReward.Add(info);
			}
			
			return true;
		}
		
		public static GameMsgBase CreateMsg ()
		{
			return new GameMsg_S2C_RequestCallMagicArrayRes();
		}
	};
	
	
	// 通知下次可免费召唤神秘魔法阵
	public class GameMsg_S2C_NoticeFreeCallMagicArray : GameMsgBase
	{
        public ushort m_nIndex;
		public GameMsg_S2C_NoticeFreeCallMagicArray() : base(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray)
		{
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_nIndex = DataIn.GetUShort();
			return true;
		}
		
		public static GameMsgBase CreateMsg ()
		{
			return new GameMsg_S2C_NoticeFreeCallMagicArray();
		}
	};
	
	// 请求幸运之星信息
    public class GameMsg_C2S_GetLuckyStarInfo : GameMsgBase
	{
		public uint m_LuckyStarType; //读取的幸运之星前20条，1,幸运之星。2，VIP幸运之星
		
        public GameMsg_C2S_GetLuckyStarInfo()
            : base(GameMsgType.MSG_C2S_GetLuckyStar)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_LuckyStarType);

			return true;
		}
	};
	
	// 幸运之星信息返回
    public class GameMsg_S2C_GetLuckyStarInfoRes : GameMsgBase
	{
		public List<MagicArrayLuckyStarInfo> m_LuckyStarInfoList;
		
        public GameMsg_S2C_GetLuckyStarInfoRes()
            : base(GameMsgType.MSG_S2C_GetLuckyStarResult)
		{
		}
		
		/// <summary>
		/// Returns false and leaves the list null when the buffer is null; otherwise it builds a
		/// new list of count entries, each decoded by MagicArrayLuckyStarInfo.doDecode.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if(DataIn != null)
			{
				m_LuckyStarInfoList = new List<MagicArrayLuckyStarInfo>();
				MagicArrayLuckyStarInfo data = null;
				ushort count = DataIn.GetUShort();
				for(int i = 0; i < count; i++)
				{
					data = new MagicArrayLuckyStarInfo();
					data.doDecode(DataIn);
					m_LuckyStarInfoList.Add(data);
				}
				return true;
			}
			
			return false;
		}
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLuckyStarInfoRes();
        }
	};
}
