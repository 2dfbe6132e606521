
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Int-backed with None -1, so World is 0; max 6 is one past OtherRoom.
    /// </summary>
    public enum RoleLocation
    {
        None = -1,    //无地点
        World,       //世界
        Lobby,       //聊天室
        Room,        //游戏房间
        AmuseRoom,   //娱乐厅房间
        MagicLampRoom,   //神灯房间
        OtherRoom,  //自定义房间
        max,
    }
}
