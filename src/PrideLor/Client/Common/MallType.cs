
/*
 * Byte-sized mall kinds: None 0, six malls 1 to 6, and Max 7.
 */
namespace PrideLor.Client.Common
{
    public enum MallType : byte
    {
        None,  
        MainMall,   
        SpecialMall,    
        DanceGroupMall, 
        LanternMall,    
        StarShow,   
        Mysterious, 
        Max,
    }
}
