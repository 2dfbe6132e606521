
/*
 * Byte-sized payment kinds, None 0 through MBbind 4.
 */
namespace PrideLor.Client.Common
{
    public enum Pay_Type : byte
    {
        None,
        MB,    
        MBbindAndGlodCoinPencent,   
        GlodCoin,   
        MBbind, 
    }
}
