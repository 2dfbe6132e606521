
namespace PrideLor.Client.Common
{
    /// <summary>
    /// None 0, Message 1, Function 2.
    /// </summary>
    public enum MsgBoxInfoType : byte
    {
        None,
        Message,    
        Function,   
    }
}
