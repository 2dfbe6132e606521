
/*
 * Byte-sized reward levels Lev_A to Lev_D, implicitly numbered 0 to 3.
 */
namespace PrideLor.Client.Common
{
    public enum MagicArrayRewardLevel : byte
    {
        Lev_A,
        Lev_B,
        Lev_C,
        Lev_D,
    }
}
