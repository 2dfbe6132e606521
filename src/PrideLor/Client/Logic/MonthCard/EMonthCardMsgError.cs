/*
 * Lists the byte-sized results of month card requests, beginning with success.
 */
namespace PrideLor.Client.Logic.MonthCard
{
    /// <summary>
    /// Values follow declaration order from 0, so EMonthCardMsgError_HaveGetReward is 5.
    /// </summary>
    public enum EMonthCardMsgError : byte
    {
        EMonthCardMsgError_Success,             //开启月卡成功(成功了，调用OpenMonthCardView())
        EMonthCardMsgError_ConfigNot, //配置报错
        EMonthCardMsgError_HaveOpen,   //已经开启
        EMonthCardMsgError_NotOpen,    //已过期
        EMonthCardMsgError_MCoinNotEnough, //钻石不够
        EMonthCardMsgError_HaveGetReward,	//已经领取过奖励
    }
}
