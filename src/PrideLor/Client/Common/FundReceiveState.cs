
/*
 * Byte-sized fund reward receive states, with None at 0 and CanNotReceive at 3.
 */
namespace PrideLor.Client.Common
{
    public enum FundReceiveState : byte
    {
        None,          
        HasReceive,    
        CanReceive,    
        CanNotReceive, 
    }
}
