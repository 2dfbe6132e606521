
/*
 * Byte-sized package kinds: Invalid 0, New 1, All 2.
 */
namespace PrideLor.Client.Common
{
    public enum Package_Type : byte
    {
        Invalid,
        New,    
        All,    

    }
}
