/*
 * Decodes a server notice that sets the player's transform ID, read as one int; doDecode returns
 * false when no buffer is given.
 */
namespace PrideLor.Client.Network.Item
{
	public class GameMsg_S2C_RefreshTransformID : GameMsgBase
	{
		public int m_TransformID;
		public GameMsg_S2C_RefreshTransformID() : base(GameMsgType.MSG_S2C_RefreshTransformID)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (null != DataIn)
			{
				this.m_TransformID = DataIn.GetInt();
				return true;
			}
			return false;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RefreshTransformID();
		}
	}
}
