/*
 * Byte-sized coin filters for goods: None 0, ALL 1, MB 2, GlodCoin 3.
 */
namespace PrideLor.Client.Common
{
    public enum GoodsCoinCategory : byte
    {
        None,
        ALL,        
        MB,         
        GlodCoin,   
    }
}
