
/*
 * Byte-sized room roles: None 0, Dancer 1, Audience 2, Max 3.
 */
namespace PrideLor.Client.Common
{
    public enum RoleRoomType : byte
    {
        None,
        Dancer,  
        Audience,    
        Max,
    }
}
