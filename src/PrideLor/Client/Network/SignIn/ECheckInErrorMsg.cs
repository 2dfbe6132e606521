/*
 * Check-in result codes as bytes; zero is success, and the others name why a check-in or
 * cumulative reward was refused.
 */
namespace PrideLor.Client.Network.SignIn
{
    //签到奖励状态码
    public enum ECheckInErrorMsg : byte
    {
        ECheckInErrorMsg_Success,       //成功签到
        ECheckInErrorMsg_ConfigError,   //配置错误
        ECheckInErrorMsg_HaveCheckIn,   //已经签到 
        ECheckInErrorMsg_DayIndexError, //没有加载签到数据
        ECheckInErrorMsg_HasReward,     //已领取当天累计签到奖励
        ECheckInErrorMsg_NotDayEnough,  //当天累计签到不足
    }
}
