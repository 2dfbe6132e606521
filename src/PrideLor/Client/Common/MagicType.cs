
/*
 * Byte-sized magic kinds: None 0, GoldMagic 1, MbMagic 2.
 */
namespace PrideLor.Client.Common
{
    public enum MagicType : byte
    {
        None,
        GoldMagic,
        MbMagic,
    }
}
