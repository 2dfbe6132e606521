
/*
 * Byte-sized share origins: None 0, Mall 1, Studio 2, Max 3.
 */
namespace PrideLor.Client.Common
{
    public enum ShareUIFlag : byte
    {
        None,
        Mall,   
        Studio, 
        Max
    }
}
