
/*
 * Byte-sized team colours: NONE 0, RED 1, BLUE 2, MAX 3.
 */
namespace PrideLor.Client.Common
{
    public enum RoomTeamColor : byte
    {
        NONE = 0,
        RED = 1,
        BLUE = 2,
        MAX = 3,
    }
}
