/*
 * Declares the quest enumerations: kinds and types, start types, states, round types, condition,
 * completion, reward and destroy types, jump targets, and a list of use-function ids. Every enum
 * here is byte-backed except QuestHornType, which is ushort. Members without explicit values count
 * up by one from the previous member, so inserting one renumbers all later members.
 */
namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// UF_None is 0 and UF_LoginGame 41; all 42 values fit a byte.
    /// </summary>
    public enum CompleteUseFunction : byte
    {
        UF_None,
        UF_ChangeName,
        UF_ChangeDescribe,
        UF_ChangeTitle,
        UF_ChangeSpecialTitle,
        UF_BuyItem,
        UF_UseLucky,
        UF_ChargeTurntable,
        UF_TenLucky,
        UF_SaveImage,
        UF_ReceiveVIP,
        UF_CreateRoom,
        UF_PhotographSingle,
        UF_PhotographLover,
        UF_PhotographMuti,
        UF_SharePhoto,
        UF_PhotographSuccess,
        UF_UploadPhotograph,
        UF_SendDanceRequire,
        UF_RewardSevenDay,
        UF_RewardCheckIn,
        UF_RewardReCheckIn,
        UF_OpenMall,
        UF_AddFriend,
        UF_WatchGuideTradition,
        UF_WatchGuideOsu,
        UF_WatchGuideADB,
        UF_WatchGuideSuperOsu,
        UF_OpenClothEffect,
        UF_ClothEffectReplace,
        UF_ClothEffectLevelUp,
        UF_MagicLampRoomGuide,
        UF_MagicLampMultiGuide,
        UF_MagicLampSingleGuide,
        UF_MagicLampShopGuide,
        UF_MagicArrayGuide,
        UF_NewFunctionGuide,
        UF_StarShowGuideStep1,
        UF_StarShowGuideStep2,
        UF_StarShowGuideStep3,
        UF_WatchGuideStar,
        UF_LoginGame
    }

    /// <summary>
    /// MAX is 9, one past NORMAL.
    /// </summary>
    public enum EKindType : byte
    {
        None,
        ACTIVCITY,
        EVERYDAY,
        ACTIVENESS,
        CONSTELLATION,
        MAIN,
        DANCE_GROUP,
        MARRIAGE,
        NORMAL,
        MAX
    }

    /// <summary>
    /// Numbers differ from EKindType even for shared names. EVERYDAY is 1 here but 2 in EKindType,
    /// and NORMAL is 2 here but 8 there, so a numeric cast between the two changes the meaning.
    /// </summary>
    public enum EQuestType : byte
    {
        None,
        EVERYDAY,
        NORMAL,
        ACTIVITY
    }

    public enum InteractiveType : byte
    {
        None,
        Intimate,
        Friend,
        Funny,
        All
    }

    /// <summary>
    /// Max is 26, one past Target_LanternLobby.
    /// </summary>
    public enum JumpType : byte
    {
        None,
        Target_World,
        Target_SignIn,
        Target_MagicArray,
        Target_SevenReward,
        Target_SevenGoal,
        Target_Lobby,
        Target_VIP,
        Target_Mall,
        Target_Puzzle,
        Target_Setting,
        Target_SettingTutorial,
        Target_DanceGroup,
        Target_MyDanceGroup,
        Target_Amusement,
        Target_StarShow,
        Target_CatTreasure,
        Target_Wedding,
        Target_Ranking,
        Target_Activity,
        Target_Welfare,
        Target_StarShowMall,
        Target_SpecialMall,
        Target_LanternMall,
        Target_DancGroupMall,
        Target_LanternLobby,
        Max
    }

    public enum MiShuType : byte
    {
        None,
        PushFunc,
        DailyQuset,
        SideQuest,
        ActivityQuest
    }

    public enum QUESTSTARTTYPE : byte
    {
        QST_BYNONE,
        QST_BYSYS_SEND,
        QST_BYSELF_ACEPT
    }

    /// <summary>
    /// Backed by ushort, unlike the other enums in this namespace; SmallOrBig is 2.
    /// </summary>
    public enum QuestHornType : ushort
    {
        Small,
        Big,
        SmallOrBig
    }

    /// <summary>
    /// Values rise from None 0 to HaveAward 5 in declaration order, and a default value is None.
    /// </summary>
    public enum QuestState : byte
    {
        None,
        UnRead,
        HaveRead,
        Doing,
        UnAward,
        HaveAward
    }

    /// <summary>
    /// Two numbered blocks: the common members run 0 to 47 with Quest_Complete_CommonMax at 48,
    /// then Music_Complete_None restarts at 50 and the rest count up to Music_Complete_TenBit at
    /// 82. The value 49 is unused. Adding two members before CommonMax would push it to 50, the
    /// same value as Music_Complete_None.
    /// </summary>
    public enum Quest_Complete_Type : byte
    {
        Quest_Complete_None,
        Quest_Complete_Level,
        Quest_Complete_FriendCount,
        Quest_Complete_VipLevel,
        Quest_Complete_HasLover,
        Quest_Complete_HasMarried,
        Quest_Complete_Intimacy,
        Quest_Complete_HasDanceGroup,
        Quest_Complete_DanceGroupContribution,
        Quest_Complete_DanceGroupTotalContribution,
        Quest_Complete_DanceGroupTotalHonor,
        Quest_Complete_UseCloth,
        Quest_Complete_UseItem,
        Quest_Complete_ObtainItem,
        Quest_Complete_OpenWeb,
        Quest_Complete_UseFunction,
        Quest_Complete_UseMusic,
        Quest_Complete_Item,
        Quest_Complete_OpenComponent,
        Quest_Complete_MatchMusicEnd,
        Quest_Complete_Magiclamp,
        Quest_Complete_BuyItem,
        Quest_Complete_ClothEffectReplace,
        Quest_Complete_ClothEffectLevelUp,
        Quest_Complete_MagicArrayGold,
        Quest_Complete_MagicArrayMCoin,
        Quest_Complete_HasItems,
        Quest_Complete_FairyLand,
        Quest_Complete_FairyBuyCount,
        Quest_Complete_FairyPassStage,
        Quest_Complete_DanceGroupMoneyFire,
        Quest_Complete_DanceGroupMBFire,
        Quest_Complete_Couple_CommonRoomDance,
        Quest_Complete_Couple_MagicLmapRoomDance,
        Quest_Complete_Couple_AmuseRoomEffect,
        Quest_Complete_HornKeyword,
        Quest_Complete_Couple_Online,
        Quest_Complete_StarShow_CommonAnnounce,
        Quest_Complete_StarShow_VarietyAnnounce,
        Quest_Complete_AddIntimacy,
        Quest_Complete_InteractiveAction,
        EQuest_Complete_StarShow_Praise,
        EQuest_Complete_StarShow_Flowers,
        EQuest_Complete_StarShow_BePraise,
        EQuest_Complete_StarShow_BeFlowers,
        EQuest_Complete_DoCallNum,
        EQuest_Complete_HasChild,
        EQuest_Complete_LWStarPrivilege,
        Quest_Complete_CommonMax,
        Music_Complete_None = 50,
        Music_Complete_Scene,
        Music_Complete_Diff,
        Music_Complete_SceneHuman,
        Music_Complete_SceneFriend,
        Music_Complete_HasLover,
        Music_Complete_DanceGroup,
        Music_Complete_Rank,
        Music_Complete_EvalLevel,
        Music_Complete_Free,
        Music_Complete_Team,
        Music_Complete_Score,
        Music_Complete_Perfect,
        Music_Complete_ConPerfect,
        Music_Complete_Combo,
        Music_Complete_MissMax,
        Music_Complete_Model,
        /// <summary>
        /// FashionValue is 67 here but 16 in Quest_Condition_Type, so names shared by the two enums
        /// do not share numbers.
        /// </summary>
        FashionValue,
        LanternChallenge,
        LanternBuyVit,
        LanternUnlockShop,
        PassMainlineParlose,
        PlayMainlineParlose,
        PassThemeParlose,
        PlayThemeParlose,
        RubMagicLamp,
        LanternGetDust,
        LanternCostDust,
        LanternTenChallenge,
        LanternBuyTenChallenge,
        LanternCostVit,
        Music_Complete_Abit,
        Music_Complete_TenBit
    }

    /// <summary>
    /// Quest_Condition_Max is 30, one past LanternHasStar.
    /// </summary>
    public enum Quest_Condition_Type : byte
    {
        Quest_Condition_None,
        Quest_Condition_LevelMin,
        Quest_Condition_VipLevel,
        Quest_Condition_Sex,
        Quest_Condition_XingZuo,
        Quest_Condition_HasLover,
        Quest_Condition_HasMarried,
        Quest_Condition_Intimacy,
        Quest_Condition_PreQuest,
        Quest_Condition_ObtainItem,
        Quest_Condition_UseItem,
        Quest_Condition_HasDanceGroup,
        Quest_Condition_DanceGroupContribution,
        Quest_Condition_DanceGroupLevel,
        Quest_Condition_Item,
        Quest_Condition_ChargeVersion,
        FashionValue,
        MagicLampDance,
        LanternBuyVit,
        LanternCostVit,
        LanternGetVit,
        ActivedMainlineParclose,
        ActivedMagicLampShop,
        PassMianlineParclose,
        PassThemeParclose,
        LanternTenChallenge,
        LanternBuyTenChallenge,
        LanternGetDust,
        LanternCostDust,
        LanternHasStar,
        Quest_Condition_Max
    }

    public enum Quest_Destroy_Type : byte
    {
        Quest_Destroy_None,
        Quest_Destroy_Level,
        Quest_Destroy_Divorce,
        Quest_Destroy_LeaveDanceGroup
    }

    /// <summary>
    /// For Exp through BindMCoin, each VIP member is its base member plus 8, e.g.
    /// Quest_VipReward_Item 15 = Quest_Reward_Item 7 + 8. The medal pair is adjacent instead, at 17
    /// and 18, and Quest_Reward_MAX is 22.
    /// </summary>
    public enum Quest_Reward_Type : byte
    {
        Quest_Reward_None,
        Quest_Reward_Exp,
        Quest_Reward_Money,
        Quest_Reward_Honor,
        Quest_Reward_Contribution,
        Quest_Reward_VipValue,
        Quest_Reward_Intimacy,
        Quest_Reward_Item,
        Quest_Reward_BindMCoin,
        Quest_VipReward_Exp,
        Quest_VipReward_Money,
        Quest_VipReward_Honor,
        Quest_VipReward_Contribution,
        Quest_VipReward_VipValue,
        Quest_VipReward_Intimacy,
        Quest_VipReward_Item,
        Quest_VipReward_BindMCoin,
        Quest_Reward_Medal,
        Quest_VipReward_Medal,
        Quest_Activeness,
        Quest_Reward_Charm,
        Quest_Reward_CardFrame,
        Quest_Reward_MAX
    }

    /// <summary>
    /// NONE is 0, so a default value is neither of the two wait-time variants.
    /// </summary>
    public enum eQuestRoundType : byte
    {
        NONE,
        NO_WAIT_TIME,
        HAS_WAIT_TIME
    }
}
