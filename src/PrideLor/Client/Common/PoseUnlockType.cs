
/*
 * Byte-sized pose unlock conditions: None 0, StarShowLevel 1, Item 2, Max 3.
 */
namespace PrideLor.Client.Common
{
    public enum PoseUnlockType : byte
    {
        None,          
        StarShowLevel, 
        Item,  
        Max,
    }
}
