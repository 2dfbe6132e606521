
/*
 * Eight byte-sized directions, clockwise from UP 0 to LEFTUP 7, in the same order as
 * OUS_DIRECTION.
 */
namespace PrideLor.Client.Common
{
    public enum SUPEROSU_DIRECTION : byte
    {
        UP = 0,
        RIGHTUP = 1,
        RIGHT = 2,
        RIGHTDOWN = 3,
        DOWN = 4,
        DOWNLEFT = 5,
        LEFT = 6,
        LEFTUP = 7
    }

}
