/*
 * Handles the server's room-created-success reply for function rooms. Once registered on the
 * shared NetMsgObserver, it turns that reply into a scene switch to the room scene.
 */
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Room
{
	/// <summary>
	/// 功能房间
	/// </summary>
	public class NewRoomLogic: RoomBaseLogic
	{
		public NewRoomLogic( NetMsgObserver netObserver ) : base( netObserver )
		{
			
		}
		
		public static NewRoomLogic CreateLogic( NetMsgObserver NetObserver )
		{
			return new NewRoomLogic(NetObserver);
		}
		
		public void RegistNetMessage()
		{
			base.RegistNetMessage();
			
			// The base handlers are registered first, then this handler is added so that
			// OnNewCreateRoomSuc runs for the create-success message.
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NewCreateRoomSuc, OnNewCreateRoomSuc);
		}
		
		/// <summary>
		/// 创建房间成功
		/// </summary>
		private void OnNewCreateRoomSuc ( GameMsgBase msg )
		{
			GameMsg_S2C_NewCreateRoomSuc res = msg as GameMsg_S2C_NewCreateRoomSuc;
			// A message of another type casts to null and is ignored. Otherwise the raw room type
			// is cast to CreateRoomType and passed to the switch with the room info.
			if( res != null )
			{
				SceneSwitchMgr.TrySwitch(new RoomSceneSwitch((PrideLor.Client.Common.CreateRoomType)res.m_RoomType, res.m_RoomInfo));
			}
		}
	}
}
