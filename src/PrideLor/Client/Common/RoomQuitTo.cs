
/*
 * Two byte-sized destination enums for leaving a room. They are numbered separately, so equal
 * names can carry different values, such as Lantern at 2 and 3.
 */
namespace PrideLor.Client.Common
{
    public enum RoomQuitTo : byte
    {
        Lobby,   
        World,      
        Lantern,    
        Fairy,      
        GroupAmuseLobby,    
        CatWalkBackStage,   
        FriendRoom, 
        CatWalkPhoto,   
        CatWalkPK,
        DanceGroupRoom,
    }

    public enum RoomQuitToOther : byte
    {
        Unknown,
        World,
        AmusementHall,
        Lantern,
        FriendFollow,
        CatWalkBackStage,
        BigMamaHall,
    }
}
