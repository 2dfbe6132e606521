
/*
 * Byte-sized dance modes, SINGLE 0 and TEAM 1, so the default is SINGLE.
 */
namespace PrideLor.Client.Common
{
    public enum RoomDanceMode : byte
    {
        SINGLE,  
        TEAM, 
    }
}
