
/*
 * Byte-sized sexes: None 0, Male 1, Female 2, and Max 3 past them.
 */
namespace PrideLor.Client.Common
{
    public enum Sex_Type : byte
    {
        None,//无性别
        Male,    
        Female,
        Max,
    }
}
