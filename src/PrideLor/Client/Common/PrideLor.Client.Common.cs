/*
 * Declares the client's shared enumerations and one small struct. They cover song modes and star
 * ratings, star-show and star-friend results and guide steps, unlockable features, user, vehicle
 * and wedding roles, toast placement and chat colours. Most are byte-backed, so every value must
 * fit 0 to 255. The int-backed ones declare no base type, StarFriendCompeleteCondition is ushort
 * and UserType is sbyte. A member without an explicit value is the previous value plus one, so
 * inserting a member renumbers everything after it.
 */
namespace PrideLor.Client.Common
{
    using System;

    /// <summary>
    /// Values are explicit and grouped: base modes 1 to 6, BasicMax 10, super modes 11 to 14,
    /// Super_Max 20, then HeartBeat 21 and Max 22. Each super mode is its base mode plus 10, e.g.
    /// SuperOsu 13 = Osu 3 + 10. The values 7 to 9 and 15 to 19 are unused.
    /// </summary>
    public enum SongMode : byte
    {
        None = 0,
        Taiko = 1,
        Tradition = 2,
        Osu = 3,
        Audition = 4,
        Rhythm = 5,
        Dancer_ShaShaPao = 6,
        BasicMax = 10,
        SuperTaiko = 11,
        SuperTradition = 12,
        SuperOsu = 13,
        SuperAudition = 14,
        Super_Max = 20,
        HeartBeat = 21,
        Max = 22
    }

    public enum SongModeType : byte
    {
        All,
        Base,
        Super
    }

    /// <summary>
    /// Explicit values 0 to 3, so the number matches the member name, e.g. (byte)SongStar.Two is 2.
    /// </summary>
    public enum SongStar : byte
    {
        None = 0,
        One = 1,
        Two = 2,
        Three = 3
    }

    public enum SpecialRingReceiveState : byte
    {
        None,
        Unlocked,
        Locked
    }

    /// <summary>
    /// Backed by ushort rather than byte; members run from None 0 to FinishStarShowNotice 5.
    /// </summary>
    public enum StarFriendCompeleteCondition : ushort
    {
        None,
        BothOnLine,
        BothDanceInSameGame,
        TakePhotoInTower,
        UseLwStarPrivilege,
        FinishStarShowNotice
    }

    public enum StarFriendInviteType : byte
    {
        None,
        Lantern,
        LWStar,
        StarShow
    }

    public enum StarMentorPlayerPos
    {
        Host,
        Friend,
        Mentor,
        Max
    }

    public enum StarMentorResult
    {
        None,
        Success = 0,
        NotInWorld,
        NotOnline,
        NoFriend,
        FriendRefuse,
        NoMentor,
        NotMoney,
        NotEnoughItem,
        TimeError,
        NoRoom,
        NoConfig,
        NoKnow,
        InRoom,
        HasInvited,
        RoomHasStart,
        Max
    }

    /// <summary>
    /// Max is 4, one past International; StarShowConditionType and StarShowRewardType also end with
    /// Max at 4.
    /// </summary>
    public enum StarShowAnnType : byte
    {
        None,
        Normal,
        Variety,
        International,
        Max
    }

    /// <summary>
    /// Every ...Res enum in this namespace starts with Success = 0, so a default or zero-filled
    /// value reads as Success and the other codes count up from 1.
    /// </summary>
    public enum StarShowCancleLockedAnnRes : byte
    {
        Success,
        NotFound,
        NotLocked
    }

    public enum StarShowConditionType : byte
    {
        None,
        Fashion,
        Announce,
        VarietyAnn,
        Max
    }

    public enum StarShowExchangeItemRes : byte
    {
        Success,
        NotFound,
        SexNotRight,
        Locked,
        NotEnoughRes,
        BagFull
    }

    public enum StarShowExecuteRes : byte
    {
        Success,
        NotFound,
        Executing,
        Full,
        NotEnoughRes,
        NoFriend,
        NotAllFriend,
        FriendCannotUse,
        NotSameRate
    }

    public enum StarShowGetAnnRewardsRes : byte
    {
        Success,
        NotFound,
        NotFinished
    }

    public enum StarShowGiftRes : byte
    {
        Success,
        GiftNotExist,
        NoItem
    }

    public enum StarShowGuestRes : byte
    {
        Success,
        AlreadyGuested,
        NotFriend
    }

    /// <summary>
    /// Steps are numbered in declaration order from None 0 to GotoMallTab 28, with Max at 29;
    /// inserting a step shifts every later number.
    /// </summary>
    public enum StarShowGuideStep : byte
    {
        None,
        DialogAgent1,
        EnterStarShow,
        TabAgent,
        GiftOpen,
        GiftSelect,
        GiftSend,
        GiftClose,
        DialogAgent2,
        TabAnn,
        DialogAnn1,
        AnnChoose,
        AnnInviteFriend,
        AnnChooseFriend,
        AnnChooseConfirm,
        AnnExcute,
        MyAnn,
        DialogAnn2,
        AnnQuick,
        AnnAward,
        DialogMall1,
        MallOpen,
        MallFristItem,
        ExchangeOpen,
        ExchangeInfo,
        ExchangeItem,
        ExchangeClose,
        DialogFinish,
        GotoMallTab,
        Max
    }

    public enum StarShowInviteAcceptedRes : byte
    {
        Success,
        NotFriend,
        NotEnoughPrivity,
        NotBeInvited,
        BeAccepted,
        Full,
        FriendFull
    }

    public enum StarShowInviteRes : byte
    {
        Success,
        AlreadyInvited,
        NotFriend,
        NotEnoughPrivity,
        BeAccepted,
        Full
    }

    public enum StarShowLevelUpRes : byte
    {
        Success,
        MaxLevel,
        NotMeetCondition
    }

    public enum StarShowOptionType : byte
    {
        None,
        Receive,
        Guest,
        Invite,
        Agree,
        Refuse,
        CheckInfo,
        Terminate,
        Delete,
        Note
    }

    public enum StarShowQuickFinishRes : byte
    {
        Success,
        NotFound,
        NotEnoughMoney
    }

    public enum StarShowReceiveRes : byte
    {
        Success,
        NotFriend,
        NotBeGuested,
        Expired
    }

    /// <summary>
    /// Has no success member: NoFreeCount is 0, so a default value reads as NoFreeCount.
    /// </summary>
    public enum StarShowRefreshFailed : byte
    {
        NoFreeCount,
        NotEnoughMoney
    }

    public enum StarShowRewardType : byte
    {
        None,
        Base,
        Random,
        Rare,
        Max
    }

    public enum StarShowSaveClothRes : byte
    {
        Success,
        NotSignUp,
        ClothNotFound,
        MaxChangeCount,
        CharmLvNotCloth
    }

    public enum StarShowState : byte
    {
        None,
        SigningUp,
        Voting
    }

    public enum StarShowTabType : byte
    {
        None,
        Headline,
        Agent,
        Announce,
        Moment
    }

    public enum StarShowTerminateRes : byte
    {
        Success,
        NotAccepted
    }

    public enum StartType : byte
    {
        None,
        TriggerStart,
        ActivityStart
    }

    /// <summary>
    /// The first nine members list a three-by-three layout row by row, so value = row * 3 + column,
    /// e.g. Center = 1 * 3 + 1 = 4; Default follows at 9.
    /// </summary>
    public enum ToastPos : byte
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
        Default
    }

    public enum UIMentorEnum
    {
        None,
        stage,
        invite,
        mentor,
        rank,
        reward,
        help,
        Max
    }

    public enum UIType
    {
        Normal,
        Menu
    }

    public enum UnlockFuncPosType : byte
    {
        HorizontalGrid,
        VerticleGrid,
        SeconedGrid
    }

    /// <summary>
    /// Members run from None 0 to LWStar 18, with Max at 19.
    /// </summary>
    public enum UnlockFuncType : byte
    {
        None,
        FresherReward,
        FresherQuest,
        Puzzle,
        MagicArray,
        CatTreasure,
        FirstRechange,
        TotalRechange,
        DailyConsume,
        Exchange,
        OnlineTime,
        StarShow,
        Activity,
        Welfare,
        TotalConsume,
        OneYuan,
        LoveFund,
        MonthCard,
        LWStar,
        Max
    }

    public enum UnlockPoseRes : byte
    {
        Success,
        ConfigError,
        HasUnlocked,
        ItemNotEnough
    }

    /// <summary>
    /// Signed byte so None can be -1; VisitorUser is 50 and OldUser 0x33 is 51, so the two are
    /// adjacent while 0 to 49 are unused.
    /// </summary>
    public enum UserType : sbyte
    {
        None = -1,
        VisitorUser = 50,
        OldUser = 0x33
    }

    public enum VehicleCollisionType : byte
    {
        None,
        Dodgem
    }

    public enum VehicleType : byte
    {
        None,
        Land,
        Air
    }

    public enum Version_IOS_Type : byte
    {
        Official,
        Escape
    }

    public enum Version_Type : byte
    {
        Free,
        Charge
    }

    /// <summary>
    /// m_Data is typed object, so a reader must cast it; a default instance has m_GuideType None
    /// and m_Data null.
    /// </summary>
    public struct ViewGuideInfo
    {
        public ViewGuideType m_GuideType;
        public object m_Data;
    }

    public enum ViewGuideType : byte
    {
        None,
        Mode,
        Lantern,
        StarShow,
        LWStar,
        Max
    }

    public enum VisitorTipsType
    {
        None,
        LoginSuc,
        Recharge
    }

    public enum WeddingPlayerType : byte
    {
        None,
        Groom,
        Bride,
        BestMan,
        BridesMaid,
        Minister,
        Guest,
        Max
    }

    /// <summary>
    /// None is 0 and the fifteen colours take 1 to 15.
    /// </summary>
    public enum eChatTextColor : byte
    {
        None,
        ChatColor_Purple,
        ChatColor_SkyBlue,
        ChatColor_Blue,
        ChatColor_Yellow,
        ChatColor_DarkYellow,
        ChatColor_LightColor,
        ChatColor_White,
        ChatColor_Green,
        ChatColor_BrightGreen,
        ChatColor_Red,
        ChatColor_Orange,
        ChatColor_SilverWhite,
        ChatColor_Pink1,
        ChatColor_Blue1,
        ChatColor_Gree1
    }

    /// <summary>
    /// Has no None member: Aquarius is 0, so an unset field reads as Aquarius, and Capricornus is
    /// 11.
    /// </summary>
    public enum eConstellation : byte
    {
        Aquarius,
        Pisces,
        Aries,
        Taurus,
        Gemini,
        Cancer,
        Leo,
        virgo,
        libra,
        Scorpio,
        Sagittarius,
        Capricornus
    }

    public enum eTuanhuiItemType : byte
    {
        ETuanhuiItem_None,
        ETuanhuiItem_Badge,
        ETuanhuiItem_Effect
    }
}
