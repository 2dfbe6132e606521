/*
 * Defines the messages for the star lottery and the dance group affairs screen. The config message
 * reads three durations, a counted list of LotteryInfo entries and three score values, all in a
 * fixed order. The affair request has no body, and its reply fills a dictionary that maps
 * privilege IDs to counts. The privilege lookup request writes a privilege ID and a target type.
 * Every method returns false when no buffer is passed.
 */
using System.Collections.Generic;


namespace PrideLor.Client.Network.LWStar
{
	public class GameMsg_S2C_LWStar_ConfigData : GameMsgBase
	{
		public uint m_nPartyDuration;
		public uint m_nMusicDuration;
		public uint m_nDanceDuration;
		/// <summary>
		/// Created anew by doDecode on each call, so it is null until the message has been decoded.
		/// </summary>
		public System.Collections.Generic.List<LotteryInfo> m_listLotteryInfo;
		public uint m_nBaseScore;
		public uint m_nClickScore;
		public uint m_nComboScore;
		public GameMsg_S2C_LWStar_ConfigData() : base(GameMsgType.MSG_S2C_LWStarLotteryConfigData)
		{
		}

		/// <summary>
		/// The three score fields follow the lottery list on the wire. Every LotteryInfo entry must
		/// therefore be decoded before they can be read.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (null != DataIn)
			{
				m_nPartyDuration = DataIn.GetUInt();
				m_nMusicDuration = DataIn.GetUInt();
				m_nDanceDuration = DataIn.GetUInt();
				m_listLotteryInfo = new System.Collections.Generic.List<LotteryInfo>();
				LotteryInfo oInfo = null;
				ushort nCount = DataIn.GetUShort();
				for (int i = 0; i < nCount; ++i)
				{
					oInfo = new LotteryInfo();
					oInfo.DoDecode(DataIn);
					m_listLotteryInfo.Add(oInfo);
				}
				m_nBaseScore = DataIn.GetUInt();
				m_nClickScore = DataIn.GetUInt();
				m_nComboScore = DataIn.GetUInt();
				return true;
			}
			return false;
		}
	}

	public class GameMsg_C2S_Affair : GameMsgBase
	{
		public GameMsg_C2S_Affair() : base(GameMsgType.MSG_C2S_Affair)
		{
		}

		/// <summary>
		/// No fields are written. The result only tells whether a buffer was supplied.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if (null != DataOut)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// 舞团事务信息取得返回
	/// </summary>
	public class GameMsg_S2C_AffairResult : GameMsgBase
	{
		/// <summary>
		/// 团长、副团长Dictionary---Key：权限ID、 Value：存储数量
		/// </summary>
		public Dictionary<byte, short> PrivilegeInfoDic { get; private set;}
		public GameMsg_S2C_AffairResult() : base(GameMsgType.MSG_S2C_AffairResult)
		{
		}

		/// <summary>
		/// Reads a ushort pair count, then each pair as a byte key and a short value.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
            if (null != DataIn)
            {

                ushort dicCount = DataIn.GetUShort();
                // With a count of zero the dictionary is never created, so PrivilegeInfoDic stays
                // null rather than empty.
                if (dicCount > 0)
                {
                    PrivilegeInfoDic = new Dictionary<byte, short>();
                    byte nKey = 0;
                    short nValue = 0;
                    for (int i = 0; i < dicCount; ++i)
                    {
                        nKey = DataIn.GetByte();
                        nValue = DataIn.GetShort();
                        // Both halves of each pair are always read, which keeps the buffer
                        // aligned. When a key repeats, its first value is kept and later ones are
                        // dropped: pairs (3,5) then (3,9) leave 3 mapped to 5.
                        if (!PrivilegeInfoDic.ContainsKey(nKey))
                        {
                            PrivilegeInfoDic.Add(nKey, nValue);
                        }
                    }
                }

                return true;
            }
			return false;
		}
	}

    /// <summary>
    /// 舞团事务---查看别人拥有的权限
    /// </summary>
    public class GameMsg_C2S_LookPrivilege : GameMsgBase
    {
        /// <summary>
        /// 团长权限ID
        /// </summary>
        public byte m_nPrivilegeID;
        /// <summary>
        /// 查看目标类型不同显示内容不同（1为其他人；2为其他个体户(同样仅限自己所在舞团)）
        /// </summary>
        public byte m_nTargetType;
        public GameMsg_C2S_LookPrivilege()
            : base(GameMsgType.MSG_C2S_LookPrivilege)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                // The privilege ID is written before the target type, each as one byte.
                DataOut.PutByte(m_nPrivilegeID);
                DataOut.PutByte(m_nTargetType);
                return true;
            }
            return false;
        }
    }

}
