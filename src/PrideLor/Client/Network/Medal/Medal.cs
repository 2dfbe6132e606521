/*
 * Byte result codes for medal display, condition-reward claims and exchange, plus a medal state
 * enum.
 */
namespace PrideLor.Client.Network.Medal
{
    public enum eSetMedalShowRes : byte
	{
        /// <summary>
        /// Fail is zero and success is one here, the reverse of the zero-for-success pattern in the
        /// other result enums.
        /// </summary>
        eSetMedalShowFail,
        eSetMedalShowSuccess,
	};

    public enum eMedalGetConditionReward : byte
	{
        eMedalGetConditionRewardFail,						//领取失败
        eMedalGetConditionRewardSuccess,					//领取成功
        emedalGetConditionRewardNull,						//要领取的勋章和里程碑为空
        eMedalGetConditionRewardAlreadyGet,					//已经领取过
        eMedalGetConditionRewardVipTimeOut,					//领取vip权限超时
	};
	
    //勋章奖励状态
    public enum MedalState : byte
    {
        /// <summary>
        /// MedalState values are set explicitly, so reordering the members keeps their numbers.
        /// </summary>
        MedalState_Underway = 0,                            //进行中的勋章
        MedalState_Activite = 1,                            //活动勋章
        MedalState_Invalid  = 2,                            //无效
        MedalState_Show     = 3,                            //显示勋章
    };
		
	public enum eMedalExchangeRes : byte
	{
        eMedalExchangeFail,
        eMedalExchangeSuccess,
	}
}
