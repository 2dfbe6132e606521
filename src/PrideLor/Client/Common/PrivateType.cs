
/*
 * Byte-sized owner flag, Other 0 and Me 1, so default(PrivateType) is Other.
 */
namespace PrideLor.Client.Common
{
    public enum PrivateType : byte
    {
        Other,      
        Me,         
    }
}
