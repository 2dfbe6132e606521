/*
 * Byte codes for divorce: the actions that can be taken or recorded during one, and whether a
 * divorce is under way or finished. None = 0 in both marks an unset value.
 */
namespace PrideLor.Client.Common
{
    public enum DivorceActionType : byte
    {
        None                = 0,
        DA_RequestDivorce   = 1,            // 请求离婚 
        DA_CancelDivorce    = 2,            // 取消离婚 
        DA_AgreeDivorce     = 3,            // 同意离婚 
        DA_CompulsoryDivorce= 4,            // 强制离婚 
        DA_MarryWithOther   = 5,            // 发生在男女关系中，离婚之后，就发生和外来结婚
        DA_Chat             = 6,            // 私聊
        DA_Gift             = 7,            // 送礼物
        DA_MarryWithHomosexual   = 8,            // 发生在同性结婚中，离婚之后，和外来者结婚.
    }

    public enum DivorceState : byte
    {
        None                = 0,
        DS_InProgress       = 1,            // 离婚准备中
        DS_Completed        = 2,            // 离婚完成
    }
}
