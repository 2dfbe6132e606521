/*
 * VIP tip, feature and reward-status codes as bytes; each enum sets explicit values, with zero as
 * None or CantReward.
 */
namespace PrideLor.Client.Network.VIP
{
    public enum VIPTipsType : byte
    {
        None = 0,
        VipActFirstTips = 1,    //vip和活动开启提示
        VipRechange = 2,	//vip充值提示
    }

    public enum FunctionType : byte
    {
        None = 0,
        VIP = 1,
    }

    public enum UCVIPRewardStatus : byte
    {
        CantReward = 0, //不能领取，充值点券没达到vip1
        CanReward = 1,   //可以领取
        HaveReward = 2, //已领取
    }
}
