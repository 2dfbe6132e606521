/*
 * Declares the remaining client-wide enums at namespace scope. They cover fairy guide and state,
 * gene and buff kinds, room and team results, lantern, photo wall, mall and other guide step
 * sequences, business cards, star-show and LWStar results, dungeon, exchange and store errors, and
 * search filters. Nothing here runs; every rule is about numbering. Most enums are byte-based;
 * EGeneID is ushort because its codes reach 9003, EStarShowSignUpGuideBigStep holds uint bit
 * values, and several enums have no base type and are int. Implicit members count up by one, so
 * the guide-step enums number their steps in listed order, and any insertion renumbers every step
 * after it.
 */
using System;

namespace PrideLor.Client.Common
{
/// <summary>
/// Runs from None = 0 to Finish = 14 in listed order; for example CreateTeam = 6. FinishGuide = 2
/// and Finish = 14 are different members.
/// </summary>
public enum FairyGuideStep : byte
{
    None,
    StartGuide,
    FinishGuide,
    OpenLevel,
    CheckLevel,
    Challenge,
    CreateTeam,
    OpenStorage,
    StartRoom,
    StayRoom,
    QuitRoom,
    Shuffle,
    CheckScore,
    SceneOperator,
    Finish,
};

/// <summary>
/// Max = 3 sits one past End.
/// </summary>
public enum FairyState : byte
{
    None = 0,
    Start,					// 开始
    End,					// 结束
    Max,
};

/// <summary>
/// Only two values and no none member, so a zeroed value reads as LastReward.
/// </summary>
public enum FairyRewardType : byte
{
    LastReward = 0, //小精灵排名奖励(上次)
    JoinReward,     //小精灵参与奖励(本次)
};

/// <summary>
/// The base is ushort because codes go up to 9003. The codes are sparse and grouped by hundreds and
/// thousands, so casting an arbitrary ushort can give an unnamed value; Enum.IsDefined tells the
/// two apart. Listed order is not numeric order: Title = 2004 and PictureFrame = 2005 come after
/// RoomTop = 7005, and Enum.GetValues returns the members sorted by value.
/// </summary>
public enum EGeneID : ushort
{
    AddExpRate = 1001,      //获取经验加成
    AddExp = 1002,          //获得固定经验值
    AddMoneyRate = 1101,    //获取金币加成
    AddMoney = 1102,        //获得固定金币
    AddSuper = 1201,        //获得AP值
    AddVipExp = 1301,       //获得VIP值
    AddIntimacy = 1401,     //获得亲密度值
    TransForm_Duration = 1501,//永久变身
    TransForm_Once = 1502,  //一次性变身
    AddMagicLampCrytsal = 1601,     //获得魔术灯水晶
    AddDanceGroupContribution = 2101,   //获得社团贡献
    AddStarShowScore = 2201,        //获得造星模式发型设计得分
    RoomColor = 7004,           //房间底色
    RoomTop = 7005,             //自定义头顶称号
    Title = 2004,               //称号
    PictureFrame = 2005,        //相框
	LWStarThickLips = 3001,     //萌新厚嘴唇
	LWStarBucktooth = 3002,     //暴牙
	LWStarUglyPhoto = 3003,     //留下案发现场
    CoupleHurt = 9001,          //情侣心碎
    CoupleHurtEnd = 9002,       //情侣心碎结束，客户端显示失恋提示
    CoupleRebegin = 9003,       //情侣心碎结束，客户端显示失恋提示
}
/// <summary>
/// None = 0, Gene = 1, VIP = 2, Activity = 3, then the four LWStar sources 4 to 7.
/// </summary>
public enum EBuffSrcType : byte
{
    None,
    Gene,		//基因
    VIP,		//VIP
    Activity,	//活动
	LWStarMusic,	// 公开钟爱曲目
	LWStarDance,	// 独门钟爱之舞
	LWStarScheming,	// 心机
	LWStarTipOff,	// 开小差
}
/// <summary>
/// Runs from None = 0 to ExtraTexture = 4.
/// </summary>
public enum EBuffIconType : byte
{
    None,
    Sprite,	//通过Sprite绑定icon
    IconTexture,    //绑定bufficontex图集
    ItemIcon,   //绑定物品图集
    ExtraTexture,   //额外的一个图集，适配经验
}

/// <summary>
/// This enum is int-based, so Begin can be -1. Begin and Max = 3 bracket All = 0, Single = 1 and
/// Double = 2, so a loop from Begin + 1 up to but not including Max visits exactly those three.
/// </summary>
public enum EHankbookVehicleType
{
    Begin = -1,
    All = 0,		//ALL
    Single,			//Single
    Double,			//Double
    Max
};

/// <summary>
/// Free = 0 makes a zeroed state read as free; the other states are 1 to 3.
/// </summary>
public enum FriendRoomState : byte
{
    FriendRoomState_Free = 0,
    FriendRoomState_Waiting,
    FriendRoomState_Watching,
    FriendRoomState_Dancing,
}

/// <summary>
/// SwitchRoomResult_Scuess = 0; NotConfig = 5 is the last code.
/// </summary>
public enum ESwitchRoomResult : byte
{
    SwitchRoomResult_Scuess = 0,
    SwitchRoomResult_NotInRoom,
    SwitchRoomResult_NotFindPlayer,
    SwitchRoomResult_NotCreateRoom,
    SwitchRoomResult_NotPower,
    NotConfig,
};

/// <summary>
/// UnlockedReceived = 1 comes before UnlockedNotReceived = 2, so sorting by value puts received
/// rewards ahead of unclaimed ones.
/// </summary>
public enum ERewardStatus : byte
{
    Locked = 0,
    UnlockedReceived,
    UnlockedNotReceived,
};

public enum EGainMedalRes : byte
{
    Success = 0,
    HasGain,				//已经领取过勋章了
    LevelNotSuit,			//等级不符合
};

/// <summary>
/// Suc = 0, then codes 1 to 5 up to TeamModeNotChange.
/// </summary>
public enum ESwitchDanceRoomTeamModeRes : byte
{
    Suc = 0,   				//成功
    NotInRoom,  			//不在房间
    NotRoomHost,  			//不是房主
    InvalidTeamMode,  		//无效组队模式
    InvalidTeamColor,  		//无效队伍颜色
    TeamModeNotChange,  	//组队模式不用改变
};

/// <summary>
/// Suc = 0, then codes 1 to 5 up to InReadyState.
/// </summary>
public enum EJoinDanceRoomTeamRes : byte
{
    Suc = 0,   				//成功
    NotInRoom,  			//不在房间
    InvailColorTeam,  		//无效组队模式
    NotChange,  			//组队不用改变
    NotDancer,  			//不在房间选手列表
    InReadyState,  			//房间在准备状态
};

/// <summary>
/// Max = 4, after the three steps Lobby = 1, Mall = 2 and Single = 3.
/// </summary>
public enum ELanternGuideBigStep : byte
{
    None,
    Lobby,
    Mall,
    Single,
    Max,
};

/// <summary>
/// Values start at 1, so default(ELanternTargetFlag) matches no named member. The values are
/// ordinals 1 to 5, not bit flags: TOTALMARK | GRADE gives 3, which is COMBOCOUNT.
/// </summary>
public enum ELanternTargetFlag : byte
{
    ETF_TOTALMARK = 1,			//总分
    ETF_GRADE = 2,				//评定
    ETF_COMBOCOUNT = 3,			//连击
    ETF_MISS = 4,				//MISS
    ETF_PREFECT = 5,			//Perfect
};

/// <summary>
/// The values 0/1/2 are written out, so reordering the members keeps their numbers.
/// </summary>
public enum EDancerType : byte
{
    EOpponentType_None = 0,
    EOpponentType_Player = 1,	//玩家
    EOpponentType_Npc = 2,		//Npc
};

public enum ELanternVitType : byte
{
    LANTERN_VIT_NONE = 0,		//无
    LANTERN_VIT_ACCEPT = 1,		//接收
    LANTERN_VIT_SEND = 2,		//发送
};

/// <summary>
/// Like ELanternTargetFlag, this enum starts at 1 (eEmpty = 1, eLock = 2, eHasPhoto = 3), so 0 has
/// no name.
/// </summary>
public enum EPhotoFrameState : byte
{
    eEmpty = 1,     //拍照
    eLock = 2,      //未解锁
    eHasPhoto = 3,  //显示照片
}

public enum EPhotoWallMode : byte
{
    eSelf,  //自己需要拍
    eOthers,    //别人只能看
}

public enum EPhotoWallCtrlState : byte
{
    eEdle = 0,      //未初始化
    eInit = 1,      //已初始化
    eLoadingWall = 2,   //加载照片墙前初始化照片墙
}

/// <summary>
/// eFriend = 0, so a zeroed limit reads as eFriend and not as eAll = 2.
/// </summary>
public enum EPhotoWallLimit : byte
{
    eFriend = 0,
    eSelf = 1,
    eAll = 2,
}

/// <summary>
/// eNone = 0 and eSuccess = 1 are separate members; the list continues up to
/// PhotoWall_UploadPhotoSuccess = 11.
/// </summary>
public enum EPhotoWallError : byte
{
    eNone = 0,
    eSuccess,
    eResultIsFalse,
    eNoResults,
    eWWWError,
    eWWWISNULL,
    PhotoWall_PhotoIsLoading,
    PhotoWall_ChangeStyleByOthers,
    PhotoWall_RequestUploadFailed,
    PhotoWall_TakePhotoFailed,
    PhotoWall_UploadPhotoFailed,
    PhotoWall_UploadPhotoSuccess,
}

/// <summary>
/// Steps run from 0 to 21 in listed order. MallGuide_OpenMall = 7 and OpenMall = 14 are distinct
/// steps, as are the MallGuide_ purchase steps 8 to 11 and the later BuyCloth = 18 and BuyHair =
/// 20.
/// </summary>
public enum EMallGuideStep : byte
{
    None,
    Dialog_MallGudie_1,             //人物说话
    Dialog_MallGudie_2,
    Dialog_MallGudie_3,
    Dialog_MallGudie_4,
    Mallguide_BackToLobby,          //引导进入大厅
    MallGuide_BackToWorld,
    MallGuide_OpenMall,
    MallGuide_SelectItem,
    MallGuide_Buy,
    MallGuide_MallCart,
    MallGuide_Pay,
    Dialog_MallGudie_5,
    Dialog_MallGudie_6,
    OpenMall,
    GetCloth,
    ChooseClothLevel,
    ChooseCloth,
    BuyCloth,
    ChooseHair,
    BuyHair,
    Close,
}

/// <summary>
/// Steps number 0 to 16 in listed order, with dialog steps between the action steps; for example
/// Dialog_MiShuGuide_3 = 6 sits between MiShuGuide_DailyQuest = 5 and MiShuGuide_SideQuset = 7.
/// </summary>
public enum EMiShuGuideStep : byte
{
    None,
    MiShuGuide_BackToWorld,         //引导回到世界
    Dialog_MiShuGuide_1,            //点击问号处理
    Dialog_MiShuGuide_2,
    MiShuGuide_OnClickMiShu,        //引导打开秘书界面
    MiShuGuide_DailyQuest,          //引导每日任务处理
    Dialog_MiShuGuide_3,
    MiShuGuide_SideQuset,           //引导支线任务处理
    Dialog_MiShuGuide_4,
    MiShuGuide_PushFunction,        //引导党徽任务处理
    Dialog_MiShuGuide_5,
    OpenMiShu,
    OpenMizhenji,
    OpenBuedKeji,
    SelectGrilfiendMiShu,
    GrilFiend2Mizhen,
    Collectgirlfriend,

}

/// <summary>
/// Runs from None = 0 to Dialog_TheEndGuide_4 = 6.
/// </summary>
public enum ETheEndGuideStep : byte
{
    None,
    EndGuide_OnClickMiShu,          //引导打开秘书界面
    Dialog_TheEndGuide_1,
    TheEndGuide_JumpBtn,
    Dialog_TheEndGuide_2,
    Dialog_TheEndGuide_3,
    Dialog_TheEndGuide_4,
}

/// <summary>
/// Runs from None = 0 to Tryon = 11; OpenBag = 7 is a different step from ItemBagGuide_Bag = 3.
/// </summary>
public enum EItemBagGuideStep : byte
{
    None,
    Dialog_ItemBagGuide_1,          //点击确定处理
    ItemBagGuide_CloseMall,         //玩家不需要关心洗装卡
    ItemBagGuide_Bag,               //引导点击包包
    ItemBagGuide_Item,              //引导点击身体格子
    ItemBagGuide_SaveGroups,        //引导点击保存形象组
    Dialog_ItemBagGuide_2,           //点击确定处理
    OpenBag,
    BagHair,
    BagDress,
    Dialog_ItemBagGuide_3,
    Tryon,
}

/// <summary>
/// This enum is int-based; Max = 8 is one past LWstar = 7.
/// </summary>
public enum EBusinessCardConditionType
{
    None = 0,
    Exchange,
    ExchangMore,
    HasItemMore,
    HasItem,
    Quest,
    StarShow,
    LWstar,
    Max,
}

public enum EBusinessCardEquipRes : byte
{
    Ok = 0,
    Unlock,
    Config,
}

/// <summary>
/// This enum is int-based; Max = 4 follows Background = 1, Effect = 2 and Decoration = 3.
/// </summary>
public enum EBusinessCardType
{
    None = 0,
    Background,
    Effect,
    Decoration,
    Max,
}

/// <summary>
/// Config = 1 and Unlock = 2 here, while EBusinessCardEquipRes has Unlock = 1 and Config = 2, so
/// casting between the two enums by number swaps them.
/// </summary>
public enum EBusinessCardUnlockRes : byte
{
    Ok = 0,
    Config,
    Unlock,
    Item,
    Error,
}

/// <summary>
/// None = 0, then the views 1 (SignUpView) to 9 (TouchView).
/// </summary>
public enum EStarShowSignUpViewType : byte
{
    None = 0,
    SignUpView,                 // 报名界面
    IdolView,                   // 偶像界面
    FunsView,                   // 粉丝列表界面
    SuggestFriendView,          // 推荐朋友界面
    SuggestNewStarView,         // 推荐新人界面
	SuggextSuperStarView,		// 推荐大神界面
    PraiseView,                 // 点赞界面
    FlowerView,                 // 送花界面
	TouchView,					// 触摸反馈界面
};

// 报名、偶像模式 一大步
public enum EStarShowSignUpGuideBigStep : uint
{
	None = 0,
	/// <summary>
	/// Each big step is a single bit: SignUp = 1024 (bit 10), CheckInfo = 2048 (bit 11) and
	/// PlayIdol = 4096 (bit 12), so steps can be OR-ed, e.g. SignUp | CheckInfo = 3072. Without a
	/// [Flags] attribute, ToString on such a combination prints the number.
	/// </summary>
	SignUp = 1 << 10,
	CheckInfo = 1 << 11,
	PlayIdol = 1 << 12,
	/// <summary>
	/// Max = 4097, PlayIdol plus one, is larger than every step but is not a single bit: it has bit
	/// 12 set, like PlayIdol, plus bit 0.
	/// </summary>
	Max = (1 << 12) + 1
}


// 报名、偶像模式
public enum EStarShowSignUpGuideStep : byte
{
    /// <summary>
    /// Numbers follow listed order: None = 0 and SignUp = 1, then the first guide uses 2 to 17, the
    /// second 18 (PointSignInfo) to 28 (DialogGuideToNext_StarShowCtrl) and the third 29 to 51
    /// (DialogThree_11_StarShowCtrl). That makes 52 members in all, well inside byte range.
    /// </summary>
    None,
    SignUp,

	// 去秀引导1
	// 点击符合的舞服and舞鞋
	DialogSignUpIntroduce_0_ItemBagPick, 	//打开背包  对话框
	DialogSignUpIntroduce_1_ItemBagPick,	//打开背包2 对话框
	DialogSignUpIntroduce_2_ItemBagPick,	//点击发型  对话框
	PointHairBtn,
	SelectHair,
	PointJacketBtn,
	SelectJacket,
	PointPantsBtn,
	SelectPants,
	DialogAlreadySelectCloths,           //穿好套装
	DialogSelectJewelryTips,             //自定义和保存
	PointSliderBtn,
	PointJewelryBtn,
	SelectJewelry,
	PointSaveBtn,
	DialogCompleteGuideOne_StarShowCtrl,             //完成引导1
	
	// 去秀引导2
	PointSignInfo,                       //我的报名信息
	DialogDescribeChange_StarShowCtrl,             //对话 一起修改报名信息
	DialogPointPopularity_StarShowCtrl,             //对话 点击箭头查看人气明细
	DialogPopularityEncourage_StarShowCtrl,             //对话 点击箭头查看人气明细
	DialogPopularityTitle_StarShowCtrl,             //对话 点击箭头查看人气明细
	DialogMyRankDescribe_StarShowCtrl,             //人气将达到20的时候
	RankFirst_StarShowCtrl,                         //排行榜第一
	MyPrevious_StarShowCtrl,                         //我的前一个
	DialogScoreChange_StarShowCtrl,             //积分变动 完成去秀
	DialogShowReward_StarShowCtrl,             //奖励结算和经验结算
	DialogGuideToNext_StarShowCtrl,             //对话进入第三次引导 
	
	//第三次引导
	DialogGuideTwoEnd_StarShowCtrl,             //2次引导完成 点击报名板
	/// <summary>
	/// ThreePointSwitchBtn = 30 and ThreePointSwitchBtn2 = 43 are separate steps.
	/// </summary>
	ThreePointSwitchBtn,

	DialogThree_1_StarShowCtrl,             //点击切换造星界面
	DialogThree_2_StarShowCtrl,             //会介绍偶像
	DialogThree_3_StarShowCtrl,
	DialogThree_4_StarShowCtrl,
	DialogThree_5_StarShowCtrl,             //对话
	ThreePointSuggestStar,                        //推荐新人
	ThreePointPraiseBtn,                        //应援按钮      首页
	ThreePointPraiseOneBtn,                        //对谁赞     第二页
	DialogThree_6_PraiseFlower,             //点赞和送花的种类
	ThreePointFlowerBtn,                        //送花       第三页
	ThreePointFlowerOneBtn,                        //对谁送花    第四页
	DialogThree_7_StarShowCtrl,             //点赞送花机制
	ThreePointSwitchBtn2,                        //点赞送花机制
	ThreePointJoinInfoBtn,                        //偶像即将到来
	ThreePointMyIdolBtn,                        //下次做你的导师吧
	DialogThree_8_StarShowCtrl,             //福利
	DialogThree_9_StarShowCtrl,
	ThreePoinIdolDetailBtn,                 //偶像详情
	ThreePoinIdolDeleteBtn,                 //删除
	DialogThree_10_StarShowCtrl,
	DialogThree_11_StarShowCtrl,             //对话三次引导到此结束，谢谢参与  终结
	


}

/// <summary>
/// This enum is int-based; the stages run from 0 (None) to 5 (End) in listed order, with Fighting =
/// 4.
/// </summary>
public enum ETShowStage
{
    ETShowStage_None = 0,
    ETShowStage_SigningUp,	// 报名中
    ETShowStage_Preparing,  // 准备中
    ETShowStage_WaitingStart,
    ETShowStage_Fighting,   // 比赛中
    ETShowStage_End,        // 比赛刚结束
};

public enum EStarShowFunType : byte
{
    EStarShowFunType_Supporter = 0,		// 支持者
    EStarShowFunType_Normal,		    // 普通粉丝
    EStarShowFunType_Super,		        // 超粉
};

/// <summary>
/// None is last here, at 3, so a zeroed value reads as Praised.
/// </summary>
public enum EStarShowInteractionType : byte
{
    Praised = 0,
    Flowers,
    Touch,
	None
}

public enum EStarShowUnlockActionRes : byte
{
	Success = 0,
	NotSignUp,
	NotFound,
	NotLocked,
	AlreadyUnlocked,
	NotEnoughRes,
};

/// <summary>
/// All nine Suc_ outcomes take 0 to 8 and the failures take 9 (WrongStage) to 15
/// (NotEnoughItemOrMoney). A member inserted among the Suc_ values shifts every failure code.
/// </summary>
public enum EStarShowSupportRes : byte
{
	Suc_OnlySupport,		// 成功：仅支持
	Suc_BecomeFun,			// 成功：转化为粉丝
	Suc_CurFunFull,			// 成功：已经是粉丝，但因为粉丝人数已经满了所以只是支持
	Suc_MaxFunLimit,		// 成功：已经是该偶像的粉丝最大数
	Suc_Other,				// 成功：其他
	Suc_IdolFull,			// 成功：粉丝变超粉，但因为偶像超粉人数满了，所以变成普通粉丝
	Suc_BecomeSuper,		// 成功：被支持的人，第一次成为超粉
	Suc_Fan2Super,          // 成功：被支持的人，从粉丝变为超粉
	Suc_MaxLikeRank,

	WrongStage,				// 阶段不对
	Self,					// 给自己支持
	WrongCount,				// 支持次数不对

	Full,					// 数量满了
	NotSignup,				// 没有报名
	NotOnline,				// 不在线

	NotEnoughItemOrMoney,	// 物品/钻石不足
};

public enum EStarShowDeleteIdolRes : byte
{
    Success = 0,
    NotFound,
    NotEnoughMoney,
};

public enum EStarShowGetPopularityRewardsRes : byte
{
    Success = 0,
    NotSignUp,
    NotFound,
    Rewarded,
    NotFinished,
};

/// <summary>
/// Invalid = 3 is last, after Friend = 0, SuperStar = 1 and NewStar = 2, so a zeroed value reads as
/// Friend.
/// </summary>
public enum EStarShowSuggestType : byte
{
    EStarShowSuggestType_Friend = 0,
    EStarShowSuggestType_SuperStar,
    EStarShowSuggestType_NewStar,
    EStarShowSuggestType_Invalid,
};

public enum EStarShowSupportType : byte
{
    Praise = 0,
    Flower,
};

public enum EStarShowTagType : byte
{
    SignUp = 0,
    SuggestStar,
    Interaction,
};

public enum EStarShowActionUseType : byte
{
    CommonUse = 0,
    Male,
    Female,
};

/// <summary>
/// Dance = 0 to Beat = 4 are followed by All = 5, and the next six members take 6 (NORMAL_BEAT) to
/// 11 (TOTAL).
/// </summary>
public enum EScoreType : byte
{
    Dance = 0,
    Cloth,
    StarFriendAssist,
    BuffIdol,
    Beat,
    All,
    // The charm promotion's result rows (LWStarPromoteData); their names are text keys.
    NORMAL_BEAT,
    NORMAL_HOME,
    Cooperation,
    Assist_Index,
    Combo,
    TOTAL,
};

public enum EExpendable_type : byte  //道具类型
{
    Passive = 0,
    Active
};

/// <summary>
/// None = 0 and Max = 15 bracket the fourteen conditions CheckIn = 1 to LantrenSendPower = 14.
/// </summary>
public enum EActivenessCondition : byte
{
    None = 0,
    CheckIn,
    Quest,
    Stage,
    DiffModeMusic,
    MatchMusic,
    RewardVip,
    Share,
    Magic,
    StarShowSendGift,
    StarShowGetAnnouncement,
    DanceGroupActive,
    CatTreasure,
    StarShowHelpFriend,
    LantrenSendPower,
    Max,
};

public enum DoCallResult : byte
{
    Success = 0,
    HasDone,
    LWStarNotOpen,
};

/// <summary>
/// InValid = 0, so a zeroed state reads as InValid; ReceiveAgain = 4 is last.
/// </summary>
public enum FresherRewardState : byte
{
    InValid = 0,
    Received,
    UnReceived,
    CannotReceive,
    ReceiveAgain,
};

/// <summary>
/// This enum is int-based; EClothDecomposeError_Scuess = 0 and the other codes run from 1 to 7
/// (EClothDecomposeError_NoDecompse).
/// </summary>
public enum EClothDecomposeError
{
    EClothDecomposeError_Scuess = 0,
    EClothDecomposeError_NotCloth,
    EClothDecomposeError_NoCloth,
    EClothDecomposeError_DefaultCloth,
    EClothDecomposeError_Dress,
    EClothDecomposeError_DurationCloth,
    EClothDecomposeError_WeddingRing,
    EClothDecomposeError_NoDecompse,
};

/// <summary>
/// Runs from None = 0 to Horn = 5.
/// </summary>
public enum EClothEffectPower : byte
{
    None = 0,
    Transform,
    CreateRoom,
    AmusmentRoom,
    UseTitle,
    Horn,
};

/// <summary>
/// ClothEffectTranformError_Scuess = 0, then codes 1 to 7, ending with
/// ClothEffectTranformError_InRoom.
/// </summary>
public enum EClothEffectTranformError : byte
{
    ClothEffectTranformError_Scuess = 0,
    ClothEffectTranformError_NotHaveTransformID,
    ClothEffectTranformError_SameTranformID,
    ClothEffectTranformError_NotTranform,
    ClothEffectTranformError_ConfigNotExist,
    ClothEffectTranformError_SameTransformTitle,
    ClothEffectTranformError_NoPower,
    ClothEffectTranformError_InRoom,
};

/// <summary>
/// Forty-five members numbered from 0 (EDungeonError_Sucess) to 44 (EDungeonError_ShopConfigError),
/// e.g. EDungeonError_InRoom = 20 and EDungeonError_NotVip = 39. Only the first value is written
/// out, so each later code depends on every member above it.
/// </summary>
public enum EDungeonError : byte
{
    EDungeonError_Sucess = 0,
    EDungeonError_StarConfigErr,
    EDungeonError_RewardHaved,
    EDungeonError_StarNotEnough,
    EDungeonError_DustConfigErr,
    EDungeonError_DustNotEnough,
    EDungeonError_NotFindDungeonID,
    EDungeonError_NotFindParcloseID,
    EDungeonError_PlayerNotOnLine,
    EDungeonError_NotFriend,
    EDungeonError_BuyCrystalConfigErr,
    EDungeonError_CrystalConfigErr,
    EDungeonError_CrystalIsFull,
    EDungeonError_MoneyNotEnough,
    EDungeonError_ParcloseNotActived,
    EDungeonError_ParcloseHasActived,
    EDungeonError_ParcloseNotCanSkip,
    EDungeonError_ItemNotEnough,
    EDungeonError_DungeonPNULL,
    EDungeonError_DungeonCreateNew,
    EDungeonError_InRoom,
    EDungeonError_InCoupleRoom,
    EDungeonError_InPhoteRoom,
    EDungeonError_InAmuseRoom,
    EDungeonError_FriendRefuse,
    EDungeonError_FriendNotOnLine,
    EDungeonError_NotFindStoryConfig,
    EDungeonError_CrystalNotEnough,
    EDungeonError_InviteFriendTimeOut,
    EDungeonError_StageNotFind,
    EDungeonError_BuyCrystalMuch,
    EDungeonError_DebrisConfigErr,
    EDungeonError_DebrisCountNot,
    EDungeonError_InviteFriendCountNot,
    EDungeonError_FriendHasInvited,
    EDungeonError_FriendHasGiveVit,
    EDungeonError_NotVitGet,
    EDungeonError_NotHave3Star,
    EDungeonError_NotQuickFinishNum,
    EDungeonError_NotVip,
    EDungeonError_InCeremonyRoom,
    EDungeonError_TodayGetVitMax,
    EDungeonError_ParCloseNotPassed,
    EDungeonError_RoomNull,
    EDungeonError_ShopConfigError,
};

/// <summary>
/// Success = 0 through BagFull = 5.
/// </summary>
public enum EExchangeRes : byte
{
    Success = 0,
    NoneIndex,
    LevelNotSuit,
    HasExchange,
    ItemNotEnough,
    BagFull,
};

/// <summary>
/// Runs from Default = 0 to RedPacket = 15; for example GM = 9.
/// </summary>
public enum EHorseRaceType : byte
{
    Default = 0,
    BigMa,
    Fairy,
    TShow,
    Magic,
    TreasureBox,
    Puzzle,
    MagicArray,
    VIP,
    GM,
    Confession,
    ShoutWheat,
    LuckFilp,
    LWStar,
    StarShow,
    RedPacket,
};

/// <summary>
/// This enum is int-based; ALL = 0 and Max = 14 bracket the thirteen filters HAIR = 1 to TATTOO =
/// 13.
/// </summary>
public enum EItemSearchFilter
{
    ALL = 0,
    HAIR,
    JACKET,
    PANT,
    SHOES,
    PROPS,
    BADGE,
    HANDWING,
    WEDDINGRING,
    OTHER,
    VEHICLE,
    WINGONLY,
    HANDONLY,
    TATTOO,
    Max,
};

/// <summary>
/// This enum is int-based; EMysticalStoreError_Success = 0 and the other codes run from 1 to 9
/// (EMysticalStoreError_NotEnoughCount).
/// </summary>
public enum EMysticalStoreError
{
    EMysticalStoreError_Success = 0,
    EMysticalStoreError_PlayerOffline,
    EMysticalStoreError_ConfigError,
    EMysticalStoreError_NotIndex,
    EMysticalStoreError_NotConfig,
    EMysticalStoreError_NotExchangeCount,
    EMysticalStoreError_HasExchange,
    EMysticalStoreError_NotEnoughDebris,
    EMysticalStoreError_NotEnoughMoney,
    EMysticalStoreError_NotEnoughCount,
};

#region 远程界面
/// <summary>
/// Steps run from 0 to 16 in listed order; TouchFriend = 10 and TouchFriend_2 = 12 are distinct.
/// </summary>
public enum EHaveADanceStep : byte
{
    None,
    Dialog_DanceStep_1,             //点击确定处理
    Dialog_DanceStep_2,    //（如果没有创建舞蹈派对，可单独启动）引导进入大厅
    DanceStep_GuideLobby,           //引导进入大厅
    Dialog_DanceStep_3,             //点击确定处理
    DanceStep_GuideDefine,          //引导点击自定义
    DanceStep_GuideCreat,           //引导创建房间
    Dialog_DanceStep_4,             //点击确定处理
    DanceStep_GuideStart,           //引导开始游戏
    Dialog_DanceStep_5,             //点击确定处理
    TouchFriend,
    InviteDance,
    TouchFriend_2,
    Dance,
    ShowDanceRank,
    EnterDanceLevel1,
    EnterDanceLevel2,
}
#endregion


#region StarShow
/// <summary>
/// None = 0, then the four tabs 1 to 4.
/// </summary>
public enum ELWStarMainTabType : byte
{
    None = 0,
    FrameOfHall,
    TitleCloth,
    PromotionExamination,
    EventBook,
}

#region 称号衣服

/// <summary>
/// Runs from Success = 0 to CharmLvNotCloth = 11.
/// </summary>
public enum EStartPromoteRes : byte
{
    Success = 0,
    NoneLevel,
    NonExistent,
    NotReachCharm,
    NoItem,
    NoCurrency,
    NotExitOpponent,	
    SelfBeExam,
    SelfExam,
    OtherBeExam,
    OtherExam,
    CharmLvNotCloth,
};

public enum EPromoteRes : byte
{
	Success = 0,
	Fail
}

public enum ELWStarDeleteEventRes : byte
{
	Success = 0,
	NoPrivilege,
	NoRoleId,
};

public enum ELWStarLookPrivilegeRes : byte
{
	Success = 0,
	NoExistent,
	NoObjectType
};

/// <summary>
/// Success = 0 and the other codes run from 1 (TitleLvNotEnough) to 15; the three level limits are
/// 13, 14 and 15.
/// </summary>
public enum ELWStarUsePrivilegeRes : byte
{
    Success = 0,
	TitleLvNotEnough,
    NotConfig,
    NotTarget,
    NotItem,
    OverTimes,
    HasUse,
	Invalid,
    NotMB,
    Offline,
    BeUsedLimit,
    InPrivilege,
	GlobalNotEnd,
	LOWLEVELLIMIT,
	HIGHLEVELLIMIT,
	SAMELEVELLIMIT
};

public enum ELWStarEventBookTabType : byte
{
    None = 0,
    EventBook,
    MyEvent
}

#endregion


#region 点击砸蛋
/// <summary>
/// None = 0, then the four challenge kinds 1 to 4.
/// </summary>
public enum ELWStarChallengeType : byte
{
    None = 0,
    DancePVE,
    DancePVEAvator,
    TShowPVPOnceAvator,
    TShowPVPMultipleAvator,
}
#endregion


#region 政策

/// <summary>
/// None = 0, then fourteen privilege kinds from Scheming = 1 to Steps = 14.
/// </summary>
public enum ELWStarConfigPrivilegeType : byte
{
    None = 0,
    Scheming,
    Support,
    Paparazzi,
    Whitewash,
    Navy,
    HiddenRules,
    ForceOut,
    TipOff,
    WentOnErrands,
    Assistance,
    Party,
    LotteryDraw,
    Music,
    Steps,
}

/// <summary>
/// The combined targets are plain sequential values (Friend_Black = 4 up to Friend_Black_Stranger =
/// 7), not bit sums: Friend | BlackList gives 3, which is Stranger.
/// </summary>
public enum ELWStarConfigTargetType : byte
{
    None = 0,
    Friend,
    BlackList,
    Stranger,
    Friend_Black,
    Friend_Stranger,
    Black_Stranger,
    Friend_Black_Stranger,
}
#endregion


#region 扩散

/// <summary>
/// None, Friend, BlackList and Stranger have the same numbers, 0 to 3, as in
/// ELWStarConfigTargetType, so a cast between the two enums keeps those four.
/// </summary>
public enum ELWStarTargetType : byte
{
    None = 0,
    Friend,
    BlackList,
    Stranger,
}

public enum ELWStarExamPlayerListRes : byte
{
    Success = 0,
    Busing,
}

#endregion


#region 派对与抽奖

/// <summary>
/// This enum and the four result enums after it write out every value, so reordering their members
/// keeps the numbers.
/// </summary>
public enum ELWStarLaunchLotteryRes : byte
{
    Success = 0,
    NotStatisfied = 1,
	NotConfig = 2,
    MBNotEnough = 3,
    CountNotEnough = 4,
};

public enum ELWStarJoinLotteryRes : byte
{
	Success = 0,
	NotExitLottery = 1,
	NotJoin = 2,
	EndLottery = 3,
	HasJoin = 4,
};

/// <summary>
/// The view results put EndLottery at 2, while ELWStarJoinLotteryRes gives it 3, so equal names do
/// not mean equal numbers.
/// </summary>
public enum ELWStarViewLotteryRes : byte
{
	Success = 0,
	NotExitLottery = 1,
	EndLottery = 2,
};

public enum ELWStarJoinPartyRes : byte
{
	Success = 0,
	NoExitParty = 1,
	NotJoin = 2,
	EndParty = 3,
	HasJoin = 4,
};

/// <summary>
/// As with the lottery enums, EndParty is 2 here but 3 in ELWStarJoinPartyRes.
/// </summary>
public enum ELWStarViewPartyRes : byte
{
	Success = 0,
	NoExitParty = 1,
	EndParty = 2,
};

#endregion

/// <summary>
/// Explicit values 0 to 6, with Max = 7 after them.
/// </summary>
public enum ELWStarEffectType : byte
{
	ELWStarEffectType_None = 0,
	ELWStarEffectType_AddCharm = 1,
	ELWStarEffectType_SubCharm = 2,
	ELWStarEffectType_AddExp = 3,
	ELWStarEffectType_ThickLips = 4,
	ELWStarEffectType_Bucktooth = 5,
	ELWStarEffectType_UglyPhoto = 6,
	ELWStarEffectType_Max,
};

/// <summary>
/// Listed order gives None = 0 and Max = 21. The Privilege_ steps take 1 to 5, Promotion_ 6 to 14,
/// TitleCloth_ 15 to 18 and Frame_ 19 to 20.
/// </summary>
public enum ELWStarGuideStep : byte
{
	None,
	Privilege_Guide_Introduction,
	Privilege_Guide_PointBook,
	Privilege_Guide_PointMyEvent,
	Privilege_Guide_MyEventIntroduction,
	Privilege_Guide_PointPromote,
	Promotion_Guide_Introduction,
	Promotion_Guide_Introduction2,
	Promotion_Guide_PointEnter,
	Promotion_Guide_PointTitle,
	Promotion_Guide_PointDesciption,
	Promotion_Guide_PointCostItem,
	Promotion_Guide_PointChallengeBtn,
	Promotion_Guide_PointBackBtn,
	Promotion_Guide_PointTitleCloth,
	TitleCloth_Guide_Introduction,
	TitleCloth_Guide_PointRewardBtn,
	TitleCloth_Guide_PointClothArea,
	TitleCloth_Guide_PointFrameBtn,
	Frame_Guide_Introduction,
	Frame_Guide_EndIntroduction,
	Max
};
#endregion
}
