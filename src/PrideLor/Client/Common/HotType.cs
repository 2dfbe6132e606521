
/*
 * Byte-sized hot scopes: None 0, AllServer 1, Room 2.
 */
namespace PrideLor.Client.Common
{
    public enum HotType : byte
    {
        None,   
        AllServer,  
        Room,   
    }
}
