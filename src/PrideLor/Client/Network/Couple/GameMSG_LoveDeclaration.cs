/*
 * Two server-to-client love declaration messages. One carries an error text when a change is
 * refused; the other carries the new declaration text. Each reads a single string in doDecode and
 * offers a static CreateMsg that returns a fresh instance.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Couple
{
	/// <summary>
	/// 恋爱大宣言修改失败，-- 内容不合法
	/// </summary>
	public class GameMsg_S2C_ChangeLoveDeclarationFail : GameMsgBase
	{
		public string m_Error = string.Empty;
		
		public GameMsg_S2C_ChangeLoveDeclarationFail() : base(GameMsgType.MSG_S2C_ChangeLoveDeclarationFail) {}
				
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The whole body is this one string, and decoding reports success whatever text
			// arrives.
			m_Error = DataIn.GetPerfixString();//错误信息
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeLoveDeclarationFail();
		}
	}
	
	
	public class GameMsg_S2C_NotifyChangeLoveDeclaration : GameMsgBase
	{		
		public string m_NewDeclaration = string.Empty;
		
		public GameMsg_S2C_NotifyChangeLoveDeclaration() : base(GameMsgType.MSG_S2C_NotifyChangeLoveDeclaration) {}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{			
			m_NewDeclaration   = DataIn.GetPerfixString();//大宣言
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NotifyChangeLoveDeclaration();
		}
	}
}
