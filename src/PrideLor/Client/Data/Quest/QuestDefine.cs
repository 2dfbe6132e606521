/*
 * Byte-sized codes that describe quests: which function use or completion check counts toward a
 * quest, how it starts, its read-and-reward state, the conditions that gate it, what destroys it,
 * the reward kinds, and group, round and type labels. The enums only name values; a byte read from
 * data is matched against them by cast, and a byte with no member still casts without error.
 */
namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// Numbered densely from 0 to 36 with no gaps, so any value above 36 has no name.
    /// </summary>
    public enum CompleteUseFunction : byte
    {
        UF_None = 0,
        UF_ChangeName = 1,
        UF_ChangeDescribe = 2,
        UF_ChangeTitle = 3,
        UF_ChangeSpecialTitle = 4,
        UF_BuyItem = 5,
        UF_UseLucky = 6,
        UF_ChargeTurntable = 7,
        UF_TenLucky = 8,
        UF_SaveImage = 9,
        UF_ReceiveVIP = 10,
        UF_CreateRoom = 11,
        UF_PhotographSingle = 12,
        UF_PhotographLover = 13,
        UF_PhotographMuti = 14,
        UF_SharePhoto = 15,
        UF_PhotographSuccess = 16,
        UF_UploadPhotograph = 17,
        UF_SendDanceRequire = 18,
        UF_RewardSevenDay = 19,
        UF_RewardCheckIn = 20,
        UF_RewardReCheckIn = 21,
        UF_OpenMall = 22,
        UF_AddFriend = 23,
        UF_WatchGuideTradition = 24,
        UF_WatchGuideOsu = 25,
        UF_WatchGuideRhythm = 26,
        UF_WatchGuideADB = 27,
        UF_WatchGuideRainBow = 28,
        UF_WatchGuideSuperOsu = 29,
        UF_OpenClothEffect = 30,
        UF_ClothEffectReplace = 31,
        UF_ClothEffectLevelUp = 32,
        UF_MagicLampRoomGuide = 33,
        UF_MagicLampMultiGuide = 34,
        UF_MagicLampSingleGuide = 35,
        UF_MagicLampShopGuide = 36,
    }

    public enum QUESTSTARTTYPE : byte
    {
        QST_BYNONE = 0,
        QST_BYSYS_SEND = 1,
        QST_BYSELF_ACEPT = 2,
    }

    /// <summary>
    /// The numeric order follows the states as named: unread, read, in progress, reward pending,
    /// reward taken; None = 0 is the value before any state is set.
    /// </summary>
    public enum QuestState : byte
    {
        None = 0,
        UnRead = 1,
        HaveRead = 2,
        Doing = 3,
        UnAward = 4,
        HaveAward = 5,
    }

    /// <summary>
    /// Falls into three bands: general checks 1 to 26 closed by Quest_Complete_CommonMax = 27,
    /// music checks 51 to 66 after Music_Complete_None = 50, and later kinds 67 to 80 with no
    /// closing marker. Values 28 to 49 name nothing, so a range test against CommonMax covers
    /// neither the music band nor the later kinds.
    /// </summary>
    public enum Quest_Complete_Type : byte
    {
        Quest_Complete_None = 0,
        Quest_Complete_Level = 1,
        Quest_Complete_FriendCount = 2,
        Quest_Complete_VipLevel = 3,
        Quest_Complete_HasLover = 4,
        Quest_Complete_HasMarried = 5,
        Quest_Complete_Intimacy = 6,
        Quest_Complete_HasDanceGroup = 7,
        Quest_Complete_DanceGroupContribution = 8,
        Quest_Complete_DanceGroupTotalContribution = 9,
        Quest_Complete_DanceGroupTotalHonor = 10,
        Quest_Complete_UseCloth = 11,
        Quest_Complete_UseItem = 12,
        Quest_Complete_ObtainItem = 13,
        Quest_Complete_OpenWeb = 14,
        Quest_Complete_UseFunction = 15,
        Quest_Complete_UseMusic = 16,
        Quest_Complete_Item = 17,
        Quest_Complete_OpenComponent = 18,
        Quest_Complete_MatchMusicEnd = 19,
        Quest_Complete_Magiclamp = 20,
        Quest_Complete_BuyItem = 21,
        Quest_Complete_ClothEffectReplace = 22,
        Quest_Complete_ClothEffectLevelUp = 23,
        Quest_Complete_MagicArrayGold = 24,
        Quest_Complete_MagicArrayMCoin = 25,
        Quest_Complete_HasItems = 26,
        Quest_Complete_CommonMax = 27,
        Music_Complete_None = 50,
        Music_Complete_Scene = 51,
        Music_Complete_Diff = 52,
        Music_Complete_SceneHuman = 53,
        Music_Complete_SceneFriend = 54,
        Music_Complete_HasLover = 55,
        Music_Complete_DanceGroup = 56,
        Music_Complete_Rank = 57,
        Music_Complete_EvalLevel = 58,
        Music_Complete_Free = 59,
        Music_Complete_Team = 60,
        Music_Complete_Score = 61,
        Music_Complete_Perfect = 62,
        Music_Complete_ConPerfect = 63,
        Music_Complete_Combo = 64,
        Music_Complete_MissMax = 65,
        Music_Complete_Model = 66,
        FashionValue = 67,
        LanternChallenge = 68,
        LanternBuyVit = 69,
        LanternUnlockShop = 70,
        PassMainlineParlose = 71,
        PlayMainlineParlose = 72,
        PassThemeParlose = 73,
        PlayThemeParlose = 74,
        RubMagicLamp = 75,
        LanternGetDust = 76,
        LanternCostDust = 77,
        LanternTenChallenge = 78,
        LanternBuyTenChallenge = 79,
        LanternCostVit = 80,
    }

    /// <summary>
    /// Quest_Condition_Max = 30 sits one past the last condition, 29; FashionValue is 16 here but
    /// 67 in Quest_Complete_Type, so a value of one enum cannot stand for the same-named member of
    /// the other.
    /// </summary>
    public enum Quest_Condition_Type : byte
    {
        Quest_Condition_None = 0,
        Quest_Condition_LevelMin = 1,
        Quest_Condition_VipLevel = 2,
        Quest_Condition_Sex = 3,
        Quest_Condition_XingZuo = 4,
        Quest_Condition_HasLover = 5,
        Quest_Condition_HasMarried = 6,
        Quest_Condition_Intimacy = 7,
        Quest_Condition_PreQuest = 8,
        Quest_Condition_ObtainItem = 9,
        Quest_Condition_UseItem = 10,
        Quest_Condition_HasDanceGroup = 11,
        Quest_Condition_DanceGroupContribution = 12,
        Quest_Condition_DanceGroupLevel = 13,
        Quest_Condition_Item = 14,
        Quest_Condition_ChargeVersion = 15,
        FashionValue = 16,
        MagicLampDance = 17,
        LanternBuyVit = 18,
        LanternCostVit = 19,
        LanternGetVit = 20,
        ActivedMainlineParclose = 21,
        ActivedMagicLampShop = 22,
        PassMianlineParclose = 23,
        PassThemeParclose = 24,
        LanternTenChallenge = 25,
        LanternBuyTenChallenge = 26,
        LanternGetDust = 27,
        LanternCostDust = 28,
        LanternHasStar = 29,
        Quest_Condition_Max = 30,
    }

    public enum Quest_Destroy_Type : byte
    {
        Quest_Destroy_None = 0,
        Quest_Destroy_Level = 1,
        Quest_Destroy_Divorce = 2,
        Quest_Destroy_LeaveDanceGroup = 3,
    }

    /// <summary>
    /// Each VIP reward equals its plain counterpart plus 8: Quest_Reward_Exp = 1 pairs with
    /// Quest_VipReward_Exp = 9, and Quest_Reward_BindMCoin = 8 with Quest_VipReward_BindMCoin = 16;
    /// Quest_Reward_MAX = 17 follows the last.
    /// </summary>
    public enum Quest_Reward_Type : byte
    {
        Quest_Reward_None = 0,
        Quest_Reward_Exp = 1,
        Quest_Reward_Money = 2,
        Quest_Reward_Honor = 3,
        Quest_Reward_Contribution = 4,
        Quest_Reward_VipValue = 5,
        Quest_Reward_Intimacy = 6,
        Quest_Reward_Item = 7,
        Quest_Reward_BindMCoin = 8,
        Quest_VipReward_Exp = 9,
        Quest_VipReward_Money = 10,
        Quest_VipReward_Honor = 11,
        Quest_VipReward_Contribution = 12,
        Quest_VipReward_VipValue = 13,
        Quest_VipReward_Intimacy = 14,
        Quest_VipReward_Item = 15,
        Quest_VipReward_BindMCoin = 16,
        Quest_Reward_MAX = 17,
    }

    /// <summary>
    /// Values are sparse: 3, 4 and 7 have no member and there is no zero, so a default value
    /// matches no group.
    /// </summary>
    public enum eQuestGroupType : byte
    {
        GROW = 1,
        DALIY = 2,
        ACTIVITY = 5,
        GUIDE = 6,
        NORMAL = 8,
        DANCE_GROUP = 9,
        MARRIAGE = 10,
    }

    public enum eQuestRoundType : byte
    {
        NONE = 0,
        NO_WAIT_TIME = 1,
        HAS_WAIT_TIME = 2,
    }

    /// <summary>
    /// Unlike eQuestGroupType these run densely from 0, with 0 as invalid, so Guide is 4 here but 6
    /// there.
    /// </summary>
    public enum eQuestTypeNew : byte
    {
        eQuestTypeNew_Invalid = 0,
        eQuestTypeNew_Grow = 1,
        eQuestTypeNew_Daily = 2,
        eQuestTypeNew_Activity = 3,
        eQuestTypeNew_Guide = 4,
        eQuestTypeNew_Custom = 5,
    }
}
