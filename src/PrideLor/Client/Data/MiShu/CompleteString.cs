/*
 * Supplies the display texts for quest goals and rewards and the fixed key names used in quest
 * progress data, all through one shared instance. Each cs_ property calls the tips table on every
 * read and keeps nothing, so it always returns whatever that table gives at that moment, and
 * repeated reads repeat the look-up. The jsonKey_ and key fields are constant strings set at
 * construction that never change afterwards.
 */
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The texts of the quest goals and rewards, and the keys of a quest's progress JSON. A text is
    /// the tips table's entry of the same name (a name not in the table gives the name itself); a key
    /// is its name less the "jsonKey_" or "key" in front.
    /// </summary>
    public class CompleteString
    {
        /// <summary>
        /// Built once by the static field initializer when the class is first used. The implicit
        /// public constructor still lets other instances be made, and each holds the same key
        /// values.
        /// </summary>
        private static CompleteString s_Instance = new CompleteString();

        public static CompleteString Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Each property passes its own name as the tips id, so renaming a property without
        /// changing its string, or the other way round, makes it look up a different id.
        /// </summary>
        public string cs_AddIntimacy { get { return SystemTips.GetTipsContent("cs_AddIntimacy"); } }
        public string cs_Audition { get { return SystemTips.GetTipsContent("cs_Audition"); } }
        public string cs_ClothEffectLevelUp { get { return SystemTips.GetTipsContent("cs_ClothEffectLevelUp"); } }
        public string cs_CommonAnnounce { get { return SystemTips.GetTipsContent("cs_CommonAnnounce"); } }
        public string cs_CoupleAmuseRoomEffect { get { return SystemTips.GetTipsContent("cs_CoupleAmuseRoomEffect"); } }
        public string cs_CoupleCommonRoomDance { get { return SystemTips.GetTipsContent("cs_CoupleCommonRoomDance"); } }
        /// <summary>
        /// The property and the tips id share the spelling cs_CoupleMagicLmapRoomDance, so the
        /// table row must use that exact id.
        /// </summary>
        public string cs_CoupleMagicLmapRoomDance { get { return SystemTips.GetTipsContent("cs_CoupleMagicLmapRoomDance"); } }
        public string cs_CoupleOnline { get { return SystemTips.GetTipsContent("cs_CoupleOnline"); } }
        public string cs_DoCallNum { get { return SystemTips.GetTipsContent("cs_DoCallNum"); } }
        /// <summary>
        /// cs_End and cs_EndAll are separate ids, and neither falls back to the other.
        /// </summary>
        public string cs_End { get { return SystemTips.GetTipsContent("cs_End"); } }
        public string cs_EndAll { get { return SystemTips.GetTipsContent("cs_EndAll"); } }
        public string cs_FairyBuyCount { get { return SystemTips.GetTipsContent("cs_FairyBuyCount"); } }
        /// <summary>
        /// These two texts are named with a Fairy prefix, but their keys below are
        /// jsonKey_DanceGroupMBFire and jsonKey_DanceGroupMoneyFire, so swapping prefixes does not
        /// lead from one to the other.
        /// </summary>
        public string cs_FairyDanceGroupMBFire { get { return SystemTips.GetTipsContent("cs_FairyDanceGroupMBFire"); } }
        public string cs_FairyDanceGroupMoneyFire { get { return SystemTips.GetTipsContent("cs_FairyDanceGroupMoneyFire"); } }
        public string cs_FairyLand { get { return SystemTips.GetTipsContent("cs_FairyLand"); } }
        public string cs_FairyPassStage { get { return SystemTips.GetTipsContent("cs_FairyPassStage"); } }
        public string cs_FashionValueCount { get { return SystemTips.GetTipsContent("cs_FashionValueCount"); } }
        public string cs_FriendCount { get { return SystemTips.GetTipsContent("cs_FriendCount"); } }
        public string cs_HasChildNum { get { return SystemTips.GetTipsContent("cs_HasChildNum"); } }
        public string cs_HasItems { get { return SystemTips.GetTipsContent("cs_HasItems"); } }
        public string cs_HeartBeatMode { get { return SystemTips.GetTipsContent("cs_HeartBeatMode"); } }
        public string cs_HornKeywordCount { get { return SystemTips.GetTipsContent("cs_HornKeywordCount"); } }
        public string cs_InteractiveAction { get { return SystemTips.GetTipsContent("cs_InteractiveAction"); } }
        public string cs_InteractiveAll { get { return SystemTips.GetTipsContent("cs_InteractiveAll"); } }
        public string cs_InteractiveFriend { get { return SystemTips.GetTipsContent("cs_InteractiveFriend"); } }
        public string cs_InteractiveFunny { get { return SystemTips.GetTipsContent("cs_InteractiveFunny"); } }
        public string cs_InteractiveIntimate { get { return SystemTips.GetTipsContent("cs_InteractiveIntimate"); } }
        public string cs_Item { get { return SystemTips.GetTipsContent("cs_Item"); } }
        public string cs_LWStarPrivilege { get { return SystemTips.GetTipsContent("cs_LWStarPrivilege"); } }
        /// <summary>
        /// The lantern texts do not share names with the magic lamp keys below (cs_LanternCostDust
        /// against jsonKey_MagicLampCostDust, cs_LanternBuyVit against jsonKey_MagicLamp_BuyVit),
        /// so a text cannot be found from a key by swapping prefixes.
        /// </summary>
        public string cs_LanternBuyTenTimes { get { return SystemTips.GetTipsContent("cs_LanternBuyTenTimes"); } }
        public string cs_LanternBuyVit { get { return SystemTips.GetTipsContent("cs_LanternBuyVit"); } }
        public string cs_LanternChallenge { get { return SystemTips.GetTipsContent("cs_LanternChallenge"); } }
        public string cs_LanternCostDust { get { return SystemTips.GetTipsContent("cs_LanternCostDust"); } }
        public string cs_LanternCostVit { get { return SystemTips.GetTipsContent("cs_LanternCostVit"); } }
        public string cs_LanternGetDust { get { return SystemTips.GetTipsContent("cs_LanternGetDust"); } }
        public string cs_LanternUseTenTimes { get { return SystemTips.GetTipsContent("cs_LanternUseTenTimes"); } }
        /// <summary>
        /// One tips id per difficulty; each of the three reads its own row.
        /// </summary>
        public string cs_LevelEasy { get { return SystemTips.GetTipsContent("cs_LevelEasy"); } }
        public string cs_LevelHard { get { return SystemTips.GetTipsContent("cs_LevelHard"); } }
        public string cs_LevelNormal { get { return SystemTips.GetTipsContent("cs_LevelNormal"); } }
        public string cs_MagicArrayGold { get { return SystemTips.GetTipsContent("cs_MagicArrayGold"); } }
        public string cs_MagicArrayMCoin { get { return SystemTips.GetTipsContent("cs_MagicArrayMCoin"); } }
        /// <summary>
        /// Code that builds a long goal text from several of these music properties runs one tips
        /// look-up per property read.
        /// </summary>
        public string cs_MusicAbit { get { return SystemTips.GetTipsContent("cs_MusicAbit"); } }
        public string cs_MusicAny { get { return SystemTips.GetTipsContent("cs_MusicAny"); } }
        public string cs_MusicCombo { get { return SystemTips.GetTipsContent("cs_MusicCombo"); } }
        public string cs_MusicConPerfect { get { return SystemTips.GetTipsContent("cs_MusicConPerfect"); } }
        public string cs_MusicDiff { get { return SystemTips.GetTipsContent("cs_MusicDiff"); } }
        public string cs_MusicEvalLevel { get { return SystemTips.GetTipsContent("cs_MusicEvalLevel"); } }
        public string cs_MusicFree { get { return SystemTips.GetTipsContent("cs_MusicFree"); } }
        public string cs_MusicFriendCount { get { return SystemTips.GetTipsContent("cs_MusicFriendCount"); } }
        public string cs_MusicGroupCount { get { return SystemTips.GetTipsContent("cs_MusicGroupCount"); } }
        public string cs_MusicHasLover { get { return SystemTips.GetTipsContent("cs_MusicHasLover"); } }
        public string cs_MusicMissMax { get { return SystemTips.GetTipsContent("cs_MusicMissMax"); } }
        public string cs_MusicModel { get { return SystemTips.GetTipsContent("cs_MusicModel"); } }
        public string cs_MusicName { get { return SystemTips.GetTipsContent("cs_MusicName"); } }
        public string cs_MusicPerfect { get { return SystemTips.GetTipsContent("cs_MusicPerfect"); } }
        public string cs_MusicPlayerCount { get { return SystemTips.GetTipsContent("cs_MusicPlayerCount"); } }
        public string cs_MusicPre { get { return SystemTips.GetTipsContent("cs_MusicPre"); } }
        public string cs_MusicRank { get { return SystemTips.GetTipsContent("cs_MusicRank"); } }
        public string cs_MusicScene { get { return SystemTips.GetTipsContent("cs_MusicScene"); } }
        public string cs_MusicScore { get { return SystemTips.GetTipsContent("cs_MusicScore"); } }
        public string cs_MusicTeam { get { return SystemTips.GetTipsContent("cs_MusicTeam"); } }
        public string cs_MusicTenBit { get { return SystemTips.GetTipsContent("cs_MusicTenBit"); } }
        public string cs_ObtainItem { get { return SystemTips.GetTipsContent("cs_ObtainItem"); } }
        public string cs_OpenComponent { get { return SystemTips.GetTipsContent("cs_OpenComponent"); } }
        public string cs_OsuMode { get { return SystemTips.GetTipsContent("cs_OsuMode"); } }
        /// <summary>
        /// Only the two Play texts have matching keys (jsonKey_MagicLamp_PlayMainlineParlose and
        /// jsonKey_MagicLamp_PlayThemeParlose); the two Pass texts have none here.
        /// </summary>
        public string cs_PassMainlineParlose { get { return SystemTips.GetTipsContent("cs_PassMainlineParlose"); } }
        public string cs_PassThemeParlose { get { return SystemTips.GetTipsContent("cs_PassThemeParlose"); } }
        public string cs_PlayMainlineParlose { get { return SystemTips.GetTipsContent("cs_PlayMainlineParlose"); } }
        public string cs_PlayThemeParlose { get { return SystemTips.GetTipsContent("cs_PlayThemeParlose"); } }
        /// <summary>
        /// These reward texts are read by name like the rest; nothing here ties them to the reward
        /// types.
        /// </summary>
        public string cs_RewardBindMCoin { get { return SystemTips.GetTipsContent("cs_RewardBindMCoin"); } }
        public string cs_RewardContribution { get { return SystemTips.GetTipsContent("cs_RewardContribution"); } }
        public string cs_RewardExp { get { return SystemTips.GetTipsContent("cs_RewardExp"); } }
        public string cs_RewardHonor { get { return SystemTips.GetTipsContent("cs_RewardHonor"); } }
        public string cs_RewardIntimacy { get { return SystemTips.GetTipsContent("cs_RewardIntimacy"); } }
        public string cs_RewardMoney { get { return SystemTips.GetTipsContent("cs_RewardMoney"); } }
        public string cs_RewardVip { get { return SystemTips.GetTipsContent("cs_RewardVip"); } }
        /// <summary>
        /// Each mode and its Super variant, such as cs_TaikoMode and cs_SuperTaiko, are separate
        /// ids with no shared fallback.
        /// </summary>
        public string cs_RhythmMode { get { return SystemTips.GetTipsContent("cs_RhythmMode"); } }
        public string cs_RubMagicLamp { get { return SystemTips.GetTipsContent("cs_RubMagicLamp"); } }
        public string cs_SuperAudition { get { return SystemTips.GetTipsContent("cs_SuperAudition"); } }
        public string cs_SuperOsu { get { return SystemTips.GetTipsContent("cs_SuperOsu"); } }
        public string cs_SuperTaiko { get { return SystemTips.GetTipsContent("cs_SuperTaiko"); } }
        public string cs_SuperTradition { get { return SystemTips.GetTipsContent("cs_SuperTradition"); } }
        public string cs_TaikoMode { get { return SystemTips.GetTipsContent("cs_TaikoMode"); } }
        public string cs_TraditionMode { get { return SystemTips.GetTipsContent("cs_TraditionMode"); } }
        public string cs_UnlockShop { get { return SystemTips.GetTipsContent("cs_UnlockShop"); } }
        public string cs_UseCloth { get { return SystemTips.GetTipsContent("cs_UseCloth"); } }
        public string cs_UseItem { get { return SystemTips.GetTipsContent("cs_UseItem"); } }
        public string cs_UseMusic { get { return SystemTips.GetTipsContent("cs_UseMusic"); } }
        public string cs_VarietyAnnounce { get { return SystemTips.GetTipsContent("cs_VarietyAnnounce"); } }
        /// <summary>
        /// The star show keys below name these same actions differently (jsonKey_StarShowBeFlowers
        /// against cs_beFlowers), and cs_praise_flowers has no key of its own.
        /// </summary>
        public string cs_beFlowers { get { return SystemTips.GetTipsContent("cs_beFlowers"); } }
        public string cs_bePraise { get { return SystemTips.GetTipsContent("cs_bePraise"); } }
        public string cs_flowers { get { return SystemTips.GetTipsContent("cs_flowers"); } }
        public string cs_praise { get { return SystemTips.GetTipsContent("cs_praise"); } }
        public string cs_praise_flowers { get { return SystemTips.GetTipsContent("cs_praise_flowers"); } }

        /// <summary>
        /// Each value is its field name without the jsonKey_ prefix; as readonly instance fields
        /// they are fixed once construction ends.
        /// </summary>
        public readonly string jsonKey_AddIntimacy = "AddIntimacy";
        public readonly string jsonKey_ClothEffectLevelUp = "ClothEffectLevelUp";
        public readonly string jsonKey_CommonAnnounce = "CommonAnnounce";
        public readonly string jsonKey_DanceGroupMBFire = "DanceGroupMBFire";
        public readonly string jsonKey_DanceGroupMoneyFire = "DanceGroupMoneyFire";
        public readonly string jsonKey_FairyBuyCount = "FairyBuyCount";
        public readonly string jsonKey_FairyLand = "FairyLand";
        public readonly string jsonKey_FairyPassStage = "FairyPassStage";
        public readonly string jsonKey_HasChildNum = "HasChildNum";
        public readonly string jsonKey_HornKeywordCount = "HornKeywordCount";
        public readonly string jsonKey_InteractiveAction = "InteractiveAction";
        public readonly string jsonKey_LWStarPrivilege = "LWStarPrivilege";
        public readonly string jsonKey_MagicArrayGold = "MagicArrayGold";
        public readonly string jsonKey_MagicArrayMCoin = "MagicArrayMCoin";
        /// <summary>
        /// The magic lamp keys are spelled in two ways, with and without an underscore after
        /// MagicLamp, and each spelling is a separate key string.
        /// </summary>
        public readonly string jsonKey_MagicLampCostDust = "MagicLampCostDust";
        public readonly string jsonKey_MagicLampCostVit = "MagicLampCostVit";
        public readonly string jsonKey_MagicLampGetDust = "MagicLampGetDust";
        public readonly string jsonKey_MagicLampTenChallenge = "MagicLampTenChallenge";
        public readonly string jsonKey_MagicLamp_BuyTenChallenge = "MagicLamp_BuyTenChallenge";
        public readonly string jsonKey_MagicLamp_BuyVit = "MagicLamp_BuyVit";
        public readonly string jsonKey_MagicLamp_Dust = "MagicLamp_Dust";
        public readonly string jsonKey_MagicLamp_PlayMainlineParlose = "MagicLamp_PlayMainlineParlose";
        public readonly string jsonKey_MagicLamp_PlayThemeParlose = "MagicLamp_PlayThemeParlose";
        public readonly string jsonKey_StarShowBeFlowers = "StarShowBeFlowers";
        public readonly string jsonKey_StarShowBePraise = "StarShowBePraise";
        public readonly string jsonKey_StarShowFlowers = "StarShowFlowers";
        public readonly string jsonKey_StarShowPraise = "StarShowPraise";
        public readonly string jsonKey_VarietyAnnounce = "VarietyAnnounce";
        /// <summary>
        /// The couple keys use the shorter key prefix and differ from their texts' names:
        /// keyCoupleAmuseEffect against cs_CoupleAmuseRoomEffect, and keyCoupleMagicLampDance
        /// against cs_CoupleMagicLmapRoomDance.
        /// </summary>
        public readonly string keyCoupleAmuseEffect = "CoupleAmuseEffect";
        public readonly string keyCoupleCommonDance = "CoupleCommonDance";
        public readonly string keyCoupleMagicLampDance = "CoupleMagicLampDance";
    }
}
