
/*
 * Byte-sized phone systems: None 0, Android 1, Ios 2.
 */
namespace PrideLor.Client.Common
{
    public enum Phone_OS : byte
    {
        None,
        Android,    
        Ios,    
    }
}
