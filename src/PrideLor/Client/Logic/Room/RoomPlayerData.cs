
/*
 * Links a role ID, fixed when the object is built, to that role's RoomPlayer and a progress value.
 * Both the player and the progress are settable without any checks.
 */
namespace PrideLor.Client.Logic.Room
{
	public class RoomPlayerData
	{
		private uint m_roleID;
		private RoomPlayer _roomPlayer;
		private int m_nProgress;
		
        public RoomPlayerData(uint roleID)
        {
			m_roleID = roleID;
        }
		
		/// ID
		public uint RoleID
		{
			get
			{
				return this.m_roleID;
			}
		}
		
		public RoomPlayer mRoomPlayer
		{
			get
			{
				return _roomPlayer;
			}
			set
			{
				_roomPlayer = value;
			}
		}

		public int nProgress  //进度
		{
			get
			{
				return m_nProgress;
			}
			set
			{
				m_nProgress = value;
			}
		}
	}
}
