
/*
 * Byte-sized game setting switches: None is 0, then settings 1 through 5.
 */
namespace PrideLor.Client.Common
{
    public enum GameSettingType : byte
    {
        None,
        AcceptInviteRoom,    
        LBS,                 
        WifiDownload,        
        RefuseStrangerChat,  
        IntimateAsk,     
    }
}
