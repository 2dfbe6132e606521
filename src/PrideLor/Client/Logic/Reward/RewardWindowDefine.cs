namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// Implicit values run on from OnlineTime_NotYetGet at 1, so inserting a member in the middle
    /// shifts every later window type.
    /// </summary>
    public enum RewardWndType : byte
    {
        None = 0,
        OnlineTime_NotYetGet = 1,   //在线奖励--未领取
        OnlineTime_AlreadyGet,      //在线奖励--已领取                   
        HourlyBasis,                //奖励界面
        LevelUp,                     //升级奖励
        FirstRecharge,            //首充奖励
        SignInPackage,           //签到补领界面(礼包界面)
        AccumulateSignReward,           //累积签到领取奖励界面
        OpenBox,//打开单个礼包
        OpenPackage,//打开整个礼包
        VIPLevelUp,//VIP升级成功
        VIPDailyReward,//领取VIP每日奖励
        RoomEndReward,      //房间结束奖励
        FestivalFreeGift,//返回活动展示的奖励界面
        FestivalWish,//返回节日许愿奖励界面
        BlessReward,
        LuckDraw,//返回幸运翻翻乐奖励界面
        PuzzleInfo,//拼图活动
        PuzzleReward,//拼图奖励活动
        SecurityQuiz,//安全答题奖励界面
        FresherReward,//新手任务奖励
        DredgeMonthCardReward,//开通月卡
        RenewMonthCardReward,//续费月卡
        UCVIPReward,//UCVip奖励
        Recompenstate,//UC官网预约强化
        DanceGroupActivityReward,//舞团启动活动奖励界面
        DanceGroupActivityRewardGain,//二阶段奖励
        DanceGroupActivityRewardFirstLogin,//第二阶段首次登陆奖励
        LanternStarReward,//满天星灯领取奖励界面
        LanternStarRewardGained,
        LanternStarDustReward,
        LanternEndStageReward,
        WeddingGiftReward, // 婚礼收礼奖励
        ShareReward,  //客户端分享成功后领取奖励
        OpenMutipleBox,         //打开多个礼包
        OpenMutiplePackage,       //打开整个礼包
        ActivenessRewardDetail,
        ActivenessReceiveReward,
        FairyLastReward,	//返回神仙遗物奖励
        CatWalkReward,	//猫步奖励
        StarShowLevelUpSuc,
        StarShowAnnReward,
        VisitorReward,         //访客奖励弹窗

        StarShowPopularityReward,//星秀人气奖励展示底板
        RechargeRebate, //充值返利
        NewGuideReward,//新手引导奖励
        ClothDecomposeSurprise,// 服装分解分惊喜奖励
        /// <summary>
        /// Pinned to 47, right after ClothDecomposeSurprise at 46; a new member added above must
        /// not reach 47.
        /// </summary>
        SMOpenBox = 47,    //空竹的宝箱  偷懒的获得方式，使用这个类型
    }
    /// <summary>
    /// Where a reward claim came from. Explicit values stop at StudioReward 1, so Mail is 9.
    /// </summary>
    public enum GetRewardFrom : byte
    {
        None = 0,
        StudioReward = 1,   //领取个人在线奖励
        FresherReward,      //领取新手引导奖励
        FresherQuest,           //新手任务奖励
        VipReplacement,             //vip补领
        LevelUpReward,              //等级升级
        MissionReward,              //历练
        BigMamaReward,              //历练
        OneYuanItems,               //1元钱物品
        Mail,                       //邮箱
    }
}
