
/*
 * Byte-sized team sides: NONE 0, LEFT 1, RIGHT 2, and MAX 3 past them.
 */
namespace PrideLor.Client.Common
{
    public enum HeartBeatTeam :byte
    {
        NONE,
        LEFT,
        RIGHT,
        MAX,
    }
}
