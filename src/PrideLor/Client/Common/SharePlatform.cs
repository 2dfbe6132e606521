
/*
 * Byte-sized share targets Qzone 0, SinaWeibo 1, WeChat 2, with no None.
 */
namespace PrideLor.Client.Common
{
    public enum SharePlatform : byte
    {
        Qzone,  
        SinaWeibo,  
        WeChat,     
    }
}
