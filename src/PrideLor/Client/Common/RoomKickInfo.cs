/*
 * Struct with public fields describing one role to kick from a room, including its VIP flag and
 * VIP level.
 */
namespace PrideLor.Client.Common
{
    public struct RoomKickInfo
    {
        public uint m_nRoleID;                          //角色ID
        public string m_strRoleName;                    //角色名
        public bool m_bIsVIP;                            //VIP标识
        public ushort m_nVIPLevel;                      //VIP等级
    }
}
