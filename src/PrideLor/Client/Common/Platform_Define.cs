
/*
 * Byte-sized platform groups: ANDROID 0, IPHONE 1, OTHER 2.
 */
namespace PrideLor.Client.Common
{
    public enum Platform_Define : byte
    {
        ANDROID,        
        IPHONE,         
        OTHER,          
    }
}
