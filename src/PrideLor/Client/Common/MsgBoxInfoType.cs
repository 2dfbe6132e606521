
/*
 * Byte-sized message box kinds, None 0 through Vehicle 16. All values are implicit, so inserting a
 * member renumbers every later one.
 */
namespace PrideLor.Client.Common
{
    public enum MsgBoxInfoType : byte
    {
        None,
        Message,    
        Function,   
        Call,
        Chat,
        CONFIRM,
        Custom,
        MsgboxInfoType_lwstar,
        Notice,
        Notify,
        OK,
        OkAndCancel,
        RewardBringUp,
        Tips,
        UIMessageBox,
        UI_Button,
        Vehicle,
    }
}
