
/*
 * Byte-sized connection kinds: None 0, _Wifi 1, _2G to _4G at 2–4, and MAX 5.
 */
namespace PrideLor.Client.Common
{
    public enum NetworkType : byte
    {
        None,
        _Wifi,
        _2G,
        _3G,
        _4G,
        MAX,
    }
}
