/*
 * Encodes a request to use one item several times at once and decodes the server's success reply.
 * The request writes column, index, item id and count in that order, and returns false without
 * writing anything when no buffer is given. The reply reads type id, count and a prefixed string,
 * replacing the empty default string.
 */
using System;
using System.Xml.Serialization;
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Item
{
	// 连续使用物品

	// 连续使用物品请求
	public class GameMsg_C2S_UseMutipleItem : GameMsgBase
	{
		public ushort nColumn;
		public ushort nIndex;
		public uint nItemId;
		public int nCount;

		public GameMsg_C2S_UseMutipleItem() : base(GameMsgType.MSG_C2S_UseMutipleItem)
		{

		}

		/// <summary>
		/// Column and index locate the item in the bag, nItemId names it, and nCount says how many
		/// times to use it.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if (null != DataOut)
			{
				DataOut.PutUShort(nColumn);
				DataOut.PutUShort(nIndex);
				DataOut.PutUInt(nItemId);
				DataOut.PutInt(nCount);
				return true;
			}
			return false;
		}
	}

	public class GameMsg_S2C_UseMutipleItemSuc : GameMsgBase
	{
		public uint nTypeId;
		public int nCount;
		public string nStr = String.Empty;


		public GameMsg_S2C_UseMutipleItemSuc() : base(GameMsgType.MSG_S2C_UseMutipleItemSuc)
		{

		}
		/// <summary>
		/// Reads a uint type id and an int count before the prefixed string. The string replaces
		/// the String.Empty default set at construction.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			nTypeId = DataIn.GetUInt();
			nCount = DataIn.GetInt();
			nStr = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UseMutipleItemSuc();
		}
	}
}
