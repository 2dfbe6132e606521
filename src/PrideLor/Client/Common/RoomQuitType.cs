
/*
 * Byte-sized reasons a role leaves a room, None 0 through JumpRoom 15, all implicit. The blank
 * lines group members but do not change the numbering.
 */
namespace PrideLor.Client.Common
{
    public enum RoomQuitType : byte
    {
        None,       
        Active,     
        NoRoom,     
        HostKick,   
        StartKick,  
        EndKick,    
        ProcKick,   

        Logout,         

        KickedByVIP,    
        KickedByGM,     

        NoMusic,        
        OutDanceGroup,  
        DestoryByHost,  
        FriendFollow,   
        InvalidCeremony,
        JumpRoom,
    }
}
