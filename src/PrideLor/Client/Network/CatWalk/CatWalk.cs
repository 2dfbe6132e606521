/*
 * Result codes for a group show feature: sign-up and reward-claim outcomes stored as bytes, plus
 * int-backed backroom entry failures and reward kinds.
 */
namespace PrideLor.Client.Network.CatWalk
{
    public enum ETShowSignUpRes : byte
    {
        /// <summary>
        /// Zero is the only success code here; every nonzero value names one reason the sign-up was
        /// refused.
        /// </summary>
        ETShowSignUpRes_Success = 0,          //成功报名
        ETShowSignUpRes_NoGroup = 1,          //没有舞团
        ETShowSignUpRes_NoRight = 2,          //权限不足
        ETShowSignUpRes_SignedUp = 3,         //已经报过名
        ETShowSignUpRes_NotSigningUpStage = 4,//不是报名阶段
        ETShowSignUpRes_NotEnoughResources = 5,//舞团舞豆/活力不足
        ETShowSignUpRes_InDismissing = 6       //处于解散期
    }

    public enum ETShowGetRewardRes : byte
    {
        ETShowGetRewardRes_Success = 0,//领取成功
        ETShowGetRewardRes_RewardNotFound = 1,//奖励不存在
        ETShowGetRewardRes_RewardNotBegin = 2,//舞团竞演未开始
        ETShowGetRewardRes_RewardExpired = 3//领取超时
    }

    public enum ETShowEnterBackroomFail : int
    {
        /// <summary>
        /// Zero here means NotSignedUp, not success, so a default value of this enum reads as that
        /// failure.
        /// </summary>
        ETShowEnterBackroomFail_NotSignedUp = 0,
        ETShowEnterBackroomFail_NotRightStage = 1,
        ETShowEnterBackroomFail_IsInRoom = 2,
        ETShowEnterBackroomFail_NoRoom = 3
    }

    public enum ETShowRewardType : int
    {
        ETShowRewardType_Join = 0,
        ETShowRewardType_Fight = 1,
        ETShowRewardType_Win = 2,
        ETShowRewardType_Season = 3,
    }
}
