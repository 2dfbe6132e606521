/*
 * Byte-sized song difficulty: None 0, Easy 1 to Hard 3, and Max 4.
 */
namespace PrideLor.Client.Common
{
    public enum SongLevel:byte
    {
        None = 0,
        Easy = 1,
       Normal = 2,
        Hard = 3,
        Max
    }
}
