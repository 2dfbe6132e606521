namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// 新手引导当前步骤
    /// </summary>
    public enum NewGuideStep : byte
    {
        /// <summary>
        /// Each step carries its number explicitly; 0 means no step.
        /// </summary>
        None = 0,
        GuideWelcome                    = 1,    // 欢迎大家
        GuideGetWelfare                 = 2,    // 引导领取福利
        GuideMall                       = 3,    // 引导购买时装
        GuideDress                      = 4,    // 引导换装
        GuideDance                      = 5,    // 引导跳舞
        GuideOpenClothEffect            = 6,    // 开启时装凝萃
        GuideClothEffectReplace         = 7,    // 引导时装凝萃替换
        GuideClothEffectLevelUp         = 8,    // 引导时装凝萃升级
        GuideHorn                       = 9,    // 世界喇叭介绍
        GuideAddFriend                  = 10,   // 加好友引导
        GuidePhoto                      = 11,   // 教导玩家制作形象照
        GuideViewGuideTradition         = 12,   // 传统舞蹈入门指南上架
        GuideTradition                  = 13,   // 引导传统模式跳舞
        GuideGoodBye                    = 14,   // 道别
    }

    /// <summary>
    /// 步骤行为
    /// </summary>
    public enum NewGuideAction : byte
    {
        /// <summary>
        /// 0 means the step has no action.
        /// </summary>
        None                            = 0,    // 无行为
        GuideUseItem                    = 1,    // 引导使用道具
        GuideBuyItem                    = 2,    // 引导购买道具
    }
}
