/*
 * Messages for the puzzle feature: the server syncs an event window, help text and a list of
 * puzzles, the client asks to fill one piece, and the server replies with success or failure.
 * PuzzleInfo is the per-puzzle record inside the sync message. It decodes itself from the same
 * buffer, so the sync message depends on it reading exactly its own fields and no more.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Puzzle
{
	/// <summary>
	/// 拼图信息
	/// </summary>
	public class PuzzleInfo
	{
		public int m_PuzzleID;                            //拼图 ID
		public string m_PuzzleName = string.Empty;          //拼图名字
		public string m_TextureName = string.Empty;              //贴图名
		public RewardItemElem m_NormalItem;              //普通的拼图碎片
		public RewardItemElem m_SpecialItem;             //珍稀的拼图碎片
		public int m_CompleteTime;                        //完成时间
		public List<byte> m_PieceState = new List<byte>();     //拼图状态列表
		public List<RewardItemElem> m_Reward = new List<RewardItemElem>(); //完成后的奖励
		public int m_Money;                         //完成获得的梦题币
		public uint m_nBeginTime;  //开始时间
		public uint m_nEndTime;    //结束时间
		/// <summary>
		/// Reads an int id, two strings, two RewardItemElem records, an int complete time, a
		/// ushort-counted list of piece bytes, a ushort-counted reward list, then int money and
		/// uint begin and end times.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
			m_PuzzleID = DataIn.GetInt();
			m_PuzzleName = DataIn.GetPerfixString();
			m_TextureName = DataIn.GetPerfixString();
			m_NormalItem = new RewardItemElem();
			m_NormalItem.doDecode(DataIn);
			m_SpecialItem = new RewardItemElem();
			m_SpecialItem.doDecode(DataIn);
			m_CompleteTime = DataIn.GetInt();
			//拼图状态列表
			ushort nPieceCount = DataIn.GetUShort();
			// Piece states are appended without clearing, so decoding the same instance twice
			// would double the list. SyncPuzzleData avoids this by decoding each puzzle into a new
			// PuzzleInfo.
			for (int i = 0; i < nPieceCount; i++)
			{
				byte nPieceStateTemp = DataIn.GetByte();
				m_PieceState.Add(nPieceStateTemp);
			}
			//奖励
			ushort nRewardCount = DataIn.GetUShort();
			// Each reward is its own RewardItemElem and is also appended without clearing.
			for (int i = 0; i < nRewardCount; i++)
			{
				RewardItemElem item = new RewardItemElem();
				item.doDecode(DataIn);
				m_Reward.Add(item);
			}
			// These three values come after both counted lists, so a wrong count there would
			// misread them.
			m_Money = DataIn.GetInt();
			m_nBeginTime = DataIn.GetUInt(); //开始时间
			m_nEndTime = DataIn.GetUInt(); //结束时间
		}
	}
	/// <summary>
	/// 玩家拥有的拼图碎片信息
	/// </summary>
	public class GameMsg_S2C_SyncPuzzleData : GameMsgBase
	{
		public uint m_nBeginTime;  //开始时间
		public uint m_nEndTime;    //结束时间
		public string m_HelpTitle = string.Empty;           //帮助标题
		public string m_HelpContent = string.Empty;           //帮助内容
		public List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();//拼图碎片信息

		public GameMsg_S2C_SyncPuzzleData()
			: base(GameMsgType.MSG_S2C_SyncPuzzleData)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nBeginTime = DataIn.GetUInt();
			m_nEndTime = DataIn.GetUInt();
			m_HelpTitle = DataIn.GetPerfixString();
			m_HelpContent = DataIn.GetPerfixString();
			// The puzzle count is a ushort. For example, 2 means two full PuzzleInfo records are
			// read back to back. m_PuzzleList is appended to and never cleared.
			ushort nPuzzleCount = DataIn.GetUShort();
			for (int i = 0; i < nPuzzleCount; i++)
			{
				PuzzleInfo tmpInfo = new PuzzleInfo();
				tmpInfo.doDecode(DataIn);
				m_PuzzleList.Add(tmpInfo);
			}
			return true;
		}


		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncPuzzleData();
		}
	}

	/// <summary>
	/// 填充一个拼图碎片请求
	/// </summary>
	public class GameMsg_C2S_FillPuzzle : GameMsgBase
	{
		public int m_PuzzleID;
		public int m_PieceIndex;
		public bool m_IsUniversal;

		public GameMsg_C2S_FillPuzzle()
			: base(GameMsgType.MSG_C2S_FillPuzzle)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// Writes the puzzle id and piece index as ints, then the m_IsUniversal flag as a bool.
			DataOut.PutInt(m_PuzzleID);
			DataOut.PutInt(m_PieceIndex);
			DataOut.PutBool(m_IsUniversal);
			return true;
		}
	}

	/// <summary>
	/// 拼图碎片填充成功通知
	/// </summary>
	public class GameMsg_S2C_FillPuzzleSuc : GameMsgBase
	{
		public int m_PuzzleID;
		public int m_PieceIndex;
		public int m_CompleteTime;
		public GameMsg_S2C_FillPuzzleSuc()
			: base(GameMsgType.MSG_S2C_FillPuzzleSuc)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Three ints in a row: puzzle id, piece index, complete time.
			m_PuzzleID = DataIn.GetInt();
			m_PieceIndex = DataIn.GetInt();
			m_CompleteTime = DataIn.GetInt();

			return true;
		}


		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_FillPuzzleSuc();
		}
	}

	/// <summary>
	/// 拼图碎片填充失败通知
	/// </summary>
	public class GameMsg_S2C_FillPuzzleFail : GameMsgBase
	{
		public byte m_ErrorType;           //错误的类型
		public GameMsg_S2C_FillPuzzleFail()
			: base(GameMsgType.MSG_S2C_FillPuzzleFail)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The whole payload is the single error-type byte.
			m_ErrorType = DataIn.GetByte();

			return true;
		}


		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_FillPuzzleFail();
		}
	}
}
