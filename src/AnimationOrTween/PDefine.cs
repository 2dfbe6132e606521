/*
 * Declares the client's shared vocabulary: families of callback delegates, many small enums that
 * name modes, states, result codes and UI choices, one ranking parameter struct, and the
 * interfaces through which UI, scene and player code reach each other without naming concrete
 * classes. None of it holds state or runs logic; it only fixes shapes and numbers that other code
 * relies on. Most enums are byte-backed, so every value must stay within 0 to 255. Several reserve
 * Begin, End, Max or alias members that give loop bounds or second names rather than real cases.
 * Because many values are explicit, renumbering a member changes what any stored or cast number
 * means.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// These are non-generic-free delegates in the global namespace. PrideLor.Client.Common.Callback
/// has the same shapes, but the two are distinct types and cannot be assigned to each other without
/// wrapping.
/// </summary>
public delegate void PCallback();
/// <summary>
/// These are overloads by arity, because C# lets one delegate name take zero to three type
/// parameters. PCallback&lt;int&gt; and PCallback&lt;int, string&gt; are therefore separate types,
/// picked by how many arguments they carry.
/// </summary>
public delegate void PCallback<T>(T arg1);
public delegate void PCallback<T, U>(T arg1, U arg2);
public delegate void PCallback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// Update is 0, so a zero-initialised field of this type reads as Update.
/// </summary>
public enum DownLoadTipsBoxType : byte
{
    Update = 0,                 // 更新提示
    DownLoad = 1,               // 资源更新
}

/// <summary>
/// The values follow the lifecycle order, so a numeric test such as state &gt;= InProgress tells
/// whether a section has ever opened.
/// </summary>
public enum SectionState : byte
{
    NotOpen = 0,
    InProgress = 1,
    Closed = 2,
}

/// <summary>
/// Values 0 to 11 are contiguous across the feature groups, so the next option would take 12.
/// </summary>
public enum OptionType : byte
{
   // 加入相关
   Scan = 0,                    // 扫描
   Add = 1,                     // 添加
   Forbid = 2,                  // 禁止
   Private = 3,                 // 私人定制
   // 舞盟对外信息相关
   Delete = 4,              	// 删除
   ReworkNotes = 5,             // 审核
   // 好友相关
   Follow = 6,                  // 关注
   ChangeGroup = 7,             // 变更分组
   ChangeBatchGroup = 8,        // 批量分组变更
   //明星关注用
   SetStar = 9,                 //设为明星关注
   CancelStar = 10,             //取消明星关注
   //配合度显示
   FitValue = 11,               //查看配合度
}

public enum OptionListType : byte
{
    DanceGroupHallOption = 0,
    ManageDanceGroupMember = 1,
    ManageApplication = 2,
}

/// <summary>
/// UNKNOW is 0, so an unset Gender field defaults to it rather than to MALE or FEMALE.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
};

	
/// <summary>
/// This enum agrees with ESUPEROSU_OPERATOR_TYPE only for 0 to 2. ROUNDTAG is 3 there but 4 here,
/// so casting one to the other through a number turns ROUNDTAG into EOSU_OPERATOR_TYPE_SLIDE.
/// </summary>
public enum EOSU_OPERATOR_TYPE : byte
{ 
    EOSU_OPERATOR_TYPE_CLICK = 0,           //点击
	EOSU_OPERATOR_TYPE_SHORTSLIDE = 1,      //短滑动
	EOSU_OPERATOR_TYPE_PRESSON = 2,         //长按
	EOSU_OPERATOR_TYPE_SLIDE = 3,           //长滑动
	EOSU_OPERATOR_TYPE_ROUNDTAG = 4,        //环形点
};

/// <summary>
/// BROKENSLIDE keeps the number 4, so the numbers of the four members before it stay fixed.
/// </summary>
public enum ESUPEROSU_OPERATOR_TYPE : byte
{
    CLICK = 0,           //点击
	SHORTSLIDE = 1,      //短滑动
	LONGPRESS = 2,         //长按
    ROUNDTAG = 3,        //环形点
	BROKENSLIDE = 4,     //已废弃
};

/// <summary>
/// Only ViewCard has an explicit value, so AddFriend and AddBlack take 1 and 2.
/// </summary>
public enum FriendRecommendOptionType : byte
{
    ViewCard = 0,
    AddFriend,
    AddBlack,
};


/// <summary>
/// None is 0 and Max is 12, one past Activeness (11). Max therefore equals the number of entries
/// before it and can serve as an exclusive bound. A new type inserted before Max pushes Max to 13.
/// </summary>
public enum EWelfareType : byte
{
    None,
    Checkin,                //每日签到
    ReChargeCumulation,     //充值优惠
    CDkey,                  //CDKEY
    InviteCode,             //邀请码
    SevenDaysGifts,
    SevenDaysGole,          //七日目标
    PlatformPrivileges,     //活动截取礼包码
    VIP,
    MonthCard,
    InvitationCode,         //邀请有礼(原提交邀请码)
    Activeness,             // 舞导活跃度
    Max,
};

public enum ERankingDetailType : byte
{
    CurrentWeek,
    LastWeek,
    Active,
}

/// <summary>
/// RankingParam is a value type, but m_ColTitleNames and m_strTitle are references. Copying the
/// struct copies the list reference, so both copies share one list. A default RankingParam has a
/// null list and a null title.
/// </summary>
public struct RankingParam
{
    public byte m_nTypeId;
    public string m_strTitle;
    public List<string> m_ColTitleNames;    

    public bool m_activeOpen;   ///< 是否活动榜
    public bool m_RankingReady; ///< 榜单是否已准备好数据，用于等待
}

/// <summary>
/// Pages start at 1 and Max is 4. A loop from RecordPageType_Tod while the value is below Max
/// therefore visits the three days. Zero has no name, yet it is what an unset field holds.
/// </summary>
public enum RecordPageType : byte
{
    RecordPageType_Tod = 1,       //今日
    RecordPageType_Yes = 2,       //昨日
    RecordPageType_BefYe = 3,     //前日
    Max = 4,
}

/// <summary>
/// None (0) marks a game without rhythm rounds, so any nonzero value selects one of the two
/// heart-beat formats.
/// </summary>
public enum HeartBeatRoundType : byte
{
    None = 0,               //非节奏游戏
    HB_Tranditional = 1,    //传统格式（按时节奏）
    HB_Taigu = 2,           //太鼓格式（环绕节拍）
}

/// <summary>
/// No member is 0, so an unset ERewardDay field or a cast from 0 yields an unnamed value.
/// </summary>
public enum ERewardDay : byte
{
    eDay1 = 1,
    eDay2 = 2,
    eDay3 = 3,
    eDay4 = 4,
    eDay5 = 5,
    eDay6 = 6,
    eDay7 = 7,
}

/// <summary>
/// Days 1 to 7 carry the same numbers as in ERewardDay, so they cast between the two enums
/// unchanged. eDay0 has no counterpart there.
/// </summary>
public enum ESignInDay : byte
{
    eDay0 = 0,
    eDay1 = 1,
    eDay2 = 2,
    eDay3 = 3,
    eDay4 = 4,
    eDay5 = 5,
    eDay6 = 6,
    eDay7 = 7,
}


/// <summary>
/// The numbers are not contiguous: 3 and 4 are unused. Adding one to NpcShowEnd (2) gives 3, which
/// has no name here.
/// </summary>
public enum GuideOsuDescripIndex:byte
{
    NpcShowDance                = 1,            // 1 npc表演舞步 000NpcShowDance
    NpcShowEnd                  = 2,            // 2 npc表演结束 000NpcShowEnd
    ShowClickBubble             = 5,            // 5 三个无连击按钮引导(介绍完点击舞步之后出现)000ShowEndClick
    ShowClickOperator           = 6,            // 6 第一步舞步(点击任务)表演中000ShowClick
    FirstRound                  = 7,            // 7 第一步舞步(点击任务)结束000ShowClickEnd
    FirstRoundEnd               = 8,            // 8 第一步舞步(点击任务)引导完成
    ShowSlideBubble             = 9,            // 9 三个无连击按钮引导(介绍完滑动舞步之后出现)
    SecondRound                 = 10,           // 10 第二步舞步(滑动任务)表演中
    SecondRoundEnd              = 11,           // 11 第二部舞步(滑动任务)结束
    GuideEnd                    = 12,           // 12 第三部舞步(三连任务)表演中
    GuideClickSetting           = 13,           // 13 所有引导完成(显示点击齿轮)
    GuideComplete               = 14,           // 14 引导完成后进入节奏游戏
}

public enum GameExitBoxType : byte
{
    Default = 0,        //系统默认提示，可通过喇叭开关关掉该提示
    NetUpdate = 1,      //更新有更新，点击后直接前往本机市场更新
    NetDownLoad = 2,    //跳转到下载界面
}

public enum SettingType : byte
{
    Env = 0,    // 环境
    Guide = 1,  // 引导
    Down = 2,   // 下载
}

/// <summary>
/// Begin and Empty share 0, and End is 9, one past Batter (8). Looping from Begin + 1 while the
/// value is below End visits the eight ball kinds. Because two names share 0, ToString on 0 may
/// return either of them.
/// </summary>
public enum RhythmBallType : byte
{
    Begin = 0,                          //用于计算的开始枚举
    Empty = 0,                          // a slot of a round that holds no ball (CRhythmMatch)
    Click = 1,                          //单击
    DoubleClick = 2,                    //双击
    BevelTR = 3,                        //45度滑动 TR为右上到左下
    BevelBL = 4,                        //45度滑动 BL为左下到右上
    LongPress = 5,                      //长按
    DoubleLongPress = 6,                //双长按
    SlideByArc = 7,                     //弧线滑动
    Batter = 8,                         //连击

    End =  9,                           //用于计算的结束枚举
}

public enum EArrawPivot : byte
{
    Left = 0,
    Right = 1,
}

//舞步类型
public enum RhythmClickEffect : byte
{
    /// <summary>
    /// Click aliases Begin at 0, and End (3) is one past Trail. Begin up to End - 1 therefore
    /// covers all three effects.
    /// </summary>
    Begin = 0,
    Click = 0,      //单击
    Circle = 1,     //圆形粒子
    Trail = 2,      //拖尾粒子
    End = 3,
}

//操作类型
public enum RhythmOperatorType : byte
{
    /// <summary>
    /// Press shares 0 with Begin, and End (3) is one past Drag (2), giving the count of operator
    /// kinds.
    /// </summary>
    Begin = 0,
    Press = 0,              //按
    Release = 1,            //松开
    Drag = 2,               //拖拽
    End = 3,
}

//太鼓操作判定结果
public enum TaiguBeatType : byte
{
    /// <summary>
    /// Only values 2 to 4 name a side that was struck. 0 and 1 cover no input and input to be
    /// ignored.
    /// </summary>
    Nothing = 0,            //木操作
    Ignore = 1,             //忽略的判定操作，如重复点击
    Left = 2,               //左
    Right = 3,              //右
    LRMix = 4,              //双击
}

//太鼓节奏球类型，服务器填值发客户端
public enum TaiguBallType:byte
{
    /// <summary>
    /// None and Empty share 0, and Max and Invalid share 7, one past HoldEnd. Values 4 to 6 are the
    /// begin, body and end of one long note. A real ball therefore lies in 1 to 6, and 7 or above
    /// is not a ball.
    /// </summary>
    None = 0,           //没有类型
    Empty = 0,          // no ball in this slot (CHeartBeatMatch); the same as None
    Red = 1,            //普通左右左右单独出现的单环倒数红色球
    Blue = 2,           //普通左右左右单独出现的单环倒数蓝色球

    RBMix = 3,          //双倒数环，左右左右左右左右这种

    HoldBegin = 4,      //长条Begin Note
    Holding = 5,        //长条Body Note
    HoldEnd = 6,        //长条End Note
    Max = 7,
    Invalid = 7,        // the first value that is not a ball (CHeartBeatMatch); the same as Max
}

/// <summary>
/// R to A run 0 to 3, the same order as the component indices of UnityEngine.Color's indexer.
/// </summary>
public enum TweenColorType
{
    R = 0,
    G = 1,
    B = 2,
    A = 3,
}

public enum HandbookUIType : byte
{
    Cloth = 0,
    ClothEffect = 1,
    Vehicle = 2,
}

/// <summary>
/// Max (3) is one past High, so it counts None, Low and High.
/// </summary>
public enum UIDecomposeDebrisType : byte
{
    None = 0,
    Low = 1,
    High = 2,
    Max = 3,
}

/// <summary>
/// This enum is int-backed so it can hold -1. Right is -1, Range 0 and Left 1, so the sign of the
/// value alone tells the side.
/// </summary>
public enum RhythmBallRange
{
    Right = -1,                 //右
    Range = 0,                  //范围内
    Left = 1,                   //左
}

//显示文字信息类型
public enum DescripIndex : byte
{
    NpcShowDance                = 1,            // 1 npc表演舞步 000NpcShowDance
    NpcShowEnd                  = 2,            // 2 npc表演结束 000NpcShowEnd
    ShowMusicSheet              = 6,            // 6 展示舞谱 000ShowMusicSheet
    ShowSingleBall              = 7,            // 7 显示单击球介绍000ShowSingleBall
    ShowDoubleBall              = 8,            // 8 显示连击球介绍000ShowDoubleBall
    ShowLineBall                = 9,            // 9 显示长按球000ShowLineBall
    ShowFinish                  = 10,           // 10 是否有完成引导的选项000ShowFinish
    FirstStep                   = 11,           // 11 出现单击球节奏键    000FirstStep
    FirstStepSuc                = 12,           // 12 第一步成功    000FirstStepSuc
    FirstStepFail               = 13,           // 13 第一步失败    000FirstStepFail
    ShowCheckBox                = 14,           // 14 显示check框    000ShowCheckBox
    ShowTimeLine                = 15,           // 15 显示时间轴    000ShowTimeLine
    SecondStep                  = 16,           // 16 出现连击音符    000SecondStep
    SecondStepSuc               = 17,           // 17 第二步成功    000SecondStepSuc
    SecondStepFail              = 18,           // 18 第二步失败    000SecondStepFail
    ThirdStep                   = 19,           // 19 出现长按音符    000ThirdStep
    ThirdStepSuc                = 20,           // 20 第三步成功    000ThirdStepSuc
    ThirdStepFail               = 21,           // 21 第三步失败    000ThirdStepFail
    StepEnd                     = 22,           // 22 引导结束讲解    000StepEnd
    GuideComplete               = 23,           // 23 引导完成    000GuideComplete
}

/// <summary>
/// Only Unknown is explicit, so AmuseRoom is 1 and WeddingRoom 2.
/// </summary>
public enum SenceLocationType
{
    eSenceLocationType_Unknown = 0,
    eSenceLocationType_AmuseRoom,
    eSenceLocationType_WeddingRoom,
}

/// <summary>
/// No values are explicit, so Minister is 0 through Kick at 7. Inserting a member shifts every
/// later number.
/// </summary>
public enum WeddingOption : byte
{
    Minister,
    BestMan,
    BridesMaid,
    ViewCard,
    AddFriend,
    AddCouple,
    Chat,
    Kick,
}

public enum MailContentBtnType:byte
{
    OpenURL = 0,
    Copy    = 1,
}

/// <summary>
/// Max (3) is one past PhotoMode and counts the three positions.
/// </summary>
public enum RoomScenePositionType
{ 
    StartPoint = 0 ,
    GC = 1,
    PhotoMode = 2,
    Max = 3,
}

public enum EClothEffectPickType : byte
{
    Replace = 0,            // 替换上去
    LevelUp = 1,            // 进稀有度选择
}

public enum LanternStroyType : byte
{
    None            = 0,
    StarDust        = 1,
    ZoneEnter       = 2,
    StageStart      = 3,
    StageEnd        = 4,
};

public enum LanternEnterZoneType : byte
{
    Normal          = 0,    //普通进普通关或者台区
    StageWin        = 1,    //过关
    StageLose       = 2,    //失败
    AfterStory      = 3,    //通关后剧情
};


/// <summary>
/// UI_Sound is 1 and Max is 2, the number of subsections. Unlike most enums here, this one is
/// int-backed.
/// </summary>
public enum UISubSection
{
    UI_Texture = 0,
    UI_Sound,
    Max,
};

/// <summary>
/// Events are numbered 1 to 17 with no zero member, so default(PEventMessage) is an unnamed 0 that
/// matches no event.
/// </summary>
public enum PEventMessage : byte
{
    Login = 1,
    Payment = 2,
    UserCenter = 3,
    LoginOut = 4,
    BindAccount = 5,
    SwitchAccount = 6,
    InviteFriend = 7,
    EnterWorld = 8,
    ExitWorld = 9,
    ContactUs = 10,
    Match = 11,
    Announcement = 12,
    IntegralWall = 13,
    AntiAddiction = 14,
    VIP = 15,
    UploadPhotoNotice = 16,
    BindUser = 17,
}

public enum iTweenFSMType
{
    all = 0,
    move = 1,
    rotate = 2,
    scale = 3,
    shake = 4,
    position = 5,
    value = 6,
    look = 7,
}

public interface IShareContent
{
    string GetContent();
    bool CanShare();
}

//时间轴ui项父类
public interface IUIItemRefresh
{
    void RefreshItem();
}

//排行榜更新接口
public interface IUpdatePageHandler
{
    void OnUpdatePage(int curPage, int totalPage);
}

//时间轴主界面NpcInfo内容接口
public interface IStarShowGreetHandle
{
    void OnGreet(string str, Vector3 screenPos);
    void OnHideGreet();
}

public interface IOnMallUICategoryHandle
{
    void OnMallUICategoryChange(MallUICategory type);
}

/// <summary>
/// StartPlayVoice and StopPlayVoice take no arguments. The voice to play comes from the
/// implementer's own VoiceUrl, and AutoStop is likewise read from the implementer.
/// </summary>
public interface IChatVoiceHander
{
    bool AutoStop { get; }
    string VoiceUrl { get; }
    void StartPlayVoice();
    void StopPlayVoice();
}

/// <summary>
/// ChooseItem holds the current choice, PickType says whether it replaces an effect or goes to
/// rarity selection, and Filter and PickItemPrefab describe how candidates are shown. OnChooseItem
/// reports a new choice as a uint item type.
/// </summary>
public interface IClothEffectPickItemListener
{
    uint ChooseItem { get; }
    EClothEffectPickType PickType { get; }
    PrideLor.Client.Logic.Cloth.ClothEffectFilter Filter { get; }
    void OnChooseItem(uint itemType);
    GameObject PickItemPrefab { get; }
}

/// <summary>
/// CheckItem takes a single CItemBase, the same type that the three list methods return in lists.
/// </summary>
public interface IClothEffectSeed
{
    List<PrideLor.Client.Network.Item.CItemBase> GetClothList();
    List<PrideLor.Client.Network.Item.CItemBase> GetClothListByType(ItemCloth_Type type);
    List<PrideLor.Client.Network.Item.CItemBase> GetSealList();
    bool CheckItem(PrideLor.Client.Network.Item.CItemBase itemBase);
}

/// <summary>
/// IsMoving sits beside ToNext and ToPrevious, so a caller can check whether a move is under way
/// before asking for another.
/// </summary>
public interface IDragMoveComponentHandler
{
    bool IsMoving { get; }
    void ToNext();
    void ToPrevious();
}

public interface IHandbookUI_LibraryHandler
{
    void OnClickItem(PrideLor.Client.Data.Handbook.CHandbookInfo handbookInfo);
    void OnDragItem();
}

public interface IItemBagFilterHandler
{
    void OnClickFilter(ItemBagFilter filter);
}

/// <summary>
/// This interface pairs with IMailContentBtnFactory: the factory creates buttons, and a created
/// button gets its text through Init(content, tagContent). Title and Content are read back only
/// through getters.
/// </summary>
public interface IMailContentBtn
{
    string Title { get; }
    string Content { get; }
    void Init(string content, string tagContent);
    void OnClick();
}

/// <summary>
/// BtnType (OpenURL or Copy) and Tag describe the buttons that CreateMailContentBtn returns.
/// </summary>
public interface IMailContentBtnFactory
{
    string Tag { get; }
    MailContentBtnType BtnType { get; }
    IMailContentBtn CreateMailContentBtn();
}

public interface IMarryInteractHandler
{
    bool IsBusy();
    void AddPlayer(uint roleID, uint actionID);
}

/// <summary>
/// The interface is generic over the value being sorted by, so each implementation handles one sort
/// type T.
/// </summary>
public interface IOnSortHandle<T>
{
    void OnSort(T t);
}

public interface ISceneEventHandle
{
    void OnHandleEvent(PrideLor.Client.Network.Amusement.AmusementEventParam param);
}

/// <summary>
/// It extends ISceneEventHandle, so every implementer must also provide OnHandleEvent. Init adds
/// the AmusementEvent kind.
/// </summary>
public interface ISceneEventInit : ISceneEventHandle
{
    void Init(AmusementEvent eventType);
}

/// <summary>
/// It too extends ISceneEventHandle and adds a query for the current dock transform.
/// </summary>
public interface ISceneTransport : ISceneEventHandle
{
    Transform GetCurrentDockTran();
}

public interface ISingleActionHandler
{
    void OnPoseSingleAction(PrideLor.Client.Data.Pose.PoseInfo info);
}

public interface ITabCtrlBase
{
    void OnSelectItem(int id);
}

/// <summary>
/// A rank arrives together with the kind of ball, so a Perfect on HoldEnd can be told apart from a
/// Perfect on Red.
/// </summary>
public interface ITaiguBeatResult
{
    void OnBeatResult(BeatResultRank rank, TaiguBallType ballType);
}

/// <summary>
/// OnSearchAttribute pairs a filter with a single byte, which limits an attribute value to 0 to
/// 255. GetFilterList supplies the filters to offer.
/// </summary>
public interface IUISearchHandler
{
    ESerchUIUseAddress SerchUIUseAddress { get; }
    void OnSearchName(string itemName);
    void OnSearchAttribute(EItemSearchFilter filter, byte nAttr);
    List<EItemSearchFilter> GetFilterList();
}

public interface IWelfare
{
    void OnClickBtn();
    bool IsOpening();
    string GetSpritName();
    bool GetState();
}

/// <summary>
/// Methods returning IEnumerator take effect only as the caller iterates the result, for example by
/// passing it to StartCoroutine. Several requests therefore come in a synchronous and an enumerator
/// form, such as ShowUISync and ShowUIAsync, or DestoryAllUI and DestoryAllUIAsync.
/// </summary>
public interface IUnityLogic
{
    /// <summary>
    /// The three CreateRoleLogic overloads widen step by step: the second adds dontDestroyOnLoad,
    /// and the third also takes an existing GameObject to build on.
    /// </summary>
    PlayerBase CreateRoleLogic(BriefAttr briefAttr, bool bVisible, PrideLor.Client.Network.NetReadBuffer itemBuf, PrideLor.Client.Network.NetReadBuffer geneBuf);
    PlayerBase CreateRoleLogic(BriefAttr briefAttr, bool bVisible, PrideLor.Client.Network.NetReadBuffer itemBuf, PrideLor.Client.Network.NetReadBuffer geneBuf, bool dontDestroyOnLoad);
    PlayerBase CreateRoleLogic(GameObject targetObject, BriefAttr briefAttr, bool bVisible, PrideLor.Client.Network.NetReadBuffer itemBuf, PrideLor.Client.Network.NetReadBuffer geneBuf, bool dontDestroyOnLoad);
    PlayerBase CopyLogic(PlayerBase srcPlayer, GameObject targetGO);
    List<UIFlag> GetShowUIIDList();
    void CreatNewChild(PlayerBase newPlayer);
    void CreatChildByMsg(PrideLor.Client.Network.Child.ChildAttr getChildInfo, PlayerBase curPlayer, GameLayer layerType, ChildStageState state, bool creatTitle, bool isLeft);
    void RemoveChild(PlayerBase curPlayer);
    void DisableChild(NewPlayer curPlayer, bool isShow);
    List<NewPlayer> GetNewPlayByID(uint roleID);
    void ChangeOutChild(PrideLor.Client.Network.Child.ChildAttr refreshAttr);
    void RefreshChildCloth(PrideLor.Client.Network.Child.ChildAttr refreshAttr);
    void ChangeChildStyleType(PlayerBase curPlayer, ChildStateType styleType);
    void RemoveChildByDivorced(uint roleID);
    IEnumerator BackToWorld(UIFlag flag, BackToWorldData data);
    bool JudgeInStage();
    void ShowUISync(UIFlag showID, object exData);
    /// <summary>
    /// Watch the argument order across the overloads: the next overload takes preID second and
    /// exData third, whereas this one takes exData second and hideID last.
    /// </summary>
    void ShowUISync(UIFlag showID, object exData, UIFlag hideID);
    void ShowUISync(UIFlag showID, UIFlag preID, object exData, UIFlag hideID);
    IEnumerator ShowUIAsync(UIFlag showID, object exData);
    void HideUI(UIFlag hideID);
    IEnumerator DestoryAllUIAsync();
    IEnumerator LoadMatch(byte[] stageInfo);
    void DestoryAllUI();
    bool IsInShowUI(UIFlag uiFlag);
    void ShowToast(string toast);
    void OnSwitchLineCallback();
    void IOSSavePhotos(string path, string filename);
    void MobclickAgentEvent(string eventName);
    void AddAnimationEvent(string clipName, Animation ani, GameObject bindGo, GameObject target, string funcName);
    void AddUICamera(GameObject go);
    IEnumerator ShowSwitching(bool isShowProgress, int nPercentCount);
    void HideSwitching();
    PrideLor.Client.Logic.IScenceType AddCompent(PrideLor.Client.Logic.ScenceType type);
    void SetMainUI(UIFlag flag);
    bool IsUIShowing(UIFlag flag);
    Vector2 GetLastTouchPosition();
    bool IsUICaching(UIFlag flag);
    IEnumerator DownLoadMatch();
    IEnumerator PrepareUIAsync(UIFlag showID);
    IEnumerator SwitchUIAsync(UIFlag showID, object exData);
    IEnumerator RevertMainPlayer(UIFlag uiFlag);
}

/// <summary>
/// OwnPlayer is the only settable property and links a title to its player. Everything else is
/// either a getter or an operation on the title.
/// </summary>
public interface PlayerTitleBase
{
    PlayerBase OwnPlayer { get; set; }
    GameObject GameObject { get; }
    GameObject RoleNameAreaObject { get; }
    void EnableTitle(bool isEnable);
    void SetPlayerName(string name, bool bMain);
    void SetNpcName(string name);
    void SetClothEffectTransformTitle(uint clothEffectTransformID);
    void RefreshPos_TransformTitle();
    void ResetTransformTitleScale(float scale);
    void SetDanceGroup(string danceGroup, byte posLev, byte badgeid, byte effectId);
    void StartCreateMedalIcon(Dictionary<byte, string> dicMedalIcon);
    void SetMedalIcon(object dicObj);
    void ChangeDanceGroupPos(byte position);
    void ChangeDanceGroupTuanhuiBadgeAndEffect(ushort nBadge, ushort nEffect);
    void RemoveDanceGroup();
    void SetWeddingPlayerType(byte type, string name);
    void EnableMedalIcons(bool isEnable);
    void SetVIPIcon(bool bValid, ushort nLevel);
    void AddExpEffect(int exp);
    /// <summary>
    /// LoadEffectPartAsyn and LoadWeddingRingAsync return IEnumerator and advance only when
    /// iterated. UnloadEffectSync is the immediate counterpart for an EffectBase.
    /// </summary>
    IEnumerator LoadEffectPartAsyn(EffectBase effectBase, ushort nEffectId, bool bShowLoading);
    void UnloadEffectSync(EffectBase effectBase);
    void UnloadPlayerTitleEffect();
    IEnumerator LoadWeddingRingAsync(uint weddingRingID);
    void ShowSevenColor(uint suitID);
    void SetSevenColor(bool show);
    void SetParticleQueue(int offset);
}

namespace AnimationOrTween
{
    /// <summary>
    /// Reverse, Toggle and Forward are -1, 0 and 1, so a direction can be used as a sign.
    /// DisableCondition reuses -1 and 1 for the same two directions, so the two can be compared as
    /// ints.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    /// <summary>
    /// Hover, press, activate and select each have a general trigger plus True and False variants;
    /// for example OnPress is 2, OnPressTrue 5 and OnPressFalse 6. OnClick and OnDoubleClick have
    /// no variants.
    /// </summary>
    public enum Trigger
    {
        OnClick = 0,
        OnHover = 1,
        OnPress = 2,
        OnHoverTrue = 3,
        OnHoverFalse = 4,
        OnPressTrue = 5,
        OnPressFalse = 6,
        OnActivate = 7,
        OnActivateTrue = 8,
        OnActivateFalse = 9,
        OnDoubleClick = 10,
        OnSelect = 11,
        OnSelectTrue = 12,
        OnSelectFalse = 13,
    }
}

namespace PrideLor.Client.Common
{
    public delegate void Callback();
    /// <summary>
    /// The return-value forms put the result type first, so CallbackReturn&lt;bool, int&gt; takes
    /// an int and returns a bool. The void Callback forms cover zero to six arguments.
    /// </summary>
    public delegate T CallbackReturn<T>();
    public delegate T CallbackReturn<T, U>(U arg1);
    public delegate void Callback<T>(T arg1);
    public delegate void Callback<T, U>(T arg1, U arg2);
    public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
    public delegate void Callback<T, U, V, W>(T arg1, U arg2, V arg3, W arg4);
    public delegate void Callback<T, U, V, W, X>(T arg1, U arg2, V arg3, W arg4, X arg5);
    public delegate void Callback<T, U, V, W, X, Y>(T arg1, U arg2, V arg3, W arg4, X arg5, Y arg6);

    public enum ClothAttrViewType : byte
    {
        None = 0,
        StoneInfo = 1,
        OldEffect = 2,
        NewEffect = 3,
        NewEffect_Dis = 4,
    }

    /// <summary>
    /// Grades rise with the value, from F at 0 to SSS at 8, so level &gt;= ClothAttrValueLevel.S
    /// selects S, SS and SSS.
    /// </summary>
    public enum ClothAttrValueLevel : byte
    {
        F = 0,
        E = 1,
        D = 2,
        C = 3,
        B = 4,
        A = 5,
        S = 6,
        SS = 7,
        SSS = 8,
    }

    /// <summary>
    /// Each color is its predecessor plus one, so Red is 1 through Purple at 7. Begin (0) is a
    /// base, not a color, and reordering one line renumbers every color after it.
    /// </summary>
    public enum ClothEffectSevenColorType : byte
    {
        Begin = 0,
        Red = Begin + 1,
        Orange = Red + 1,
        Yellow = Orange + 1,
        Green = Yellow + 1,
        Cyanogen = Green + 1,
        Blue = Cyanogen + 1,
        Purple = Blue + 1,
    };

    public enum AutoSpeechState : byte
    {
        Stop = 0,
        Speeching = 1,  //正在说话（自动）
        Pause = 2,      //暂停
    }

    //太鼓节奏游戏打击反馈结果
    public enum BeatResultRank : byte
    {
        /// <summary>
        /// Ranks rise from Miss (1) to Perfect (5), so comparisons order them. None means no
        /// result, and Max (6) is one past Perfect.
        /// </summary>
        None = 0,
        Miss = 1,
        Bad = 2,
        Good = 3,
        Cool = 4,
        Perfect = 5,
        Max = 6,
    }

    public enum ContinuousBeatBonus : byte
    {
        None = 0,
        Lv1 = 1,
        Lv2 = 2,
        Lv3 = 3,
        Lv4 = 4,
        Lv5 = 5,
        LvMax = 6,
    }

    //创建家庭类型
    public enum CeremonyPlayerType : byte
    {
        None = 0,
        Applicant,                  //申请者
        Rookie,                     //证婚人
    }

    //婚礼的状态类型
    public enum CeremonyState : byte
    {
        None = 0,
        Prepare,              //全部准备中
        Start,              //准备完成，流程开始
    }

    public enum BubblePos : byte
    {
        TL = 0,         //           左上
        TR = 1,         //           右上
        BL = 2,         //           左下
        BR = 3,         //           右下
    }

    public enum AnimationType : byte
    {
        None = 0,           //没有动画
        Default = 1,        //播放一次
        Shining = 2,        //循环
        Transform = 3,      //变身
    }

    public enum AmusementInteractActionType : byte
    {
        None = 0,
        Intimate,
        Friend,
        Funny,
        Recommend,
    }

    /// <summary>
    /// Only None is explicit, so UseDevice is 1 through StopPose at 7.
    /// </summary>
    public enum AmusementActionType : byte
    {
        None = 0,
        UseDevice,          //使用娱乐设施
        LeaveDevice,        //离开娱乐设施
        InviteDevice,       //邀请一起玩(只是消息)
        RequestDevice,      //一起玩（下线方）
        ResponseDevice,     //一起玩（受邀方）
    	Pose,				//pose了
    	StopPose,			//停止playmotion
    }

    public enum AmusementEvent : byte
    {
        None = 0,
        MerryGoRound = 1,
        ExtraExp = 2,
        PushSwing = 3,
        UnderseaBoat = 4,
        MiniTrain = 5,
        PendulumRide = 6,
        SwingCarousel = 7,
    }

    public enum AmusementQuitType : byte
    {
        Active = 0,
        HostKick = 1,
        Destroy = 2,
        Logout = 3,
        DestoryByHost = 4,
        FriendFollow = 5,
    }

    public enum AmusePartnerType : byte
    {
        None = 0,
        Lover,
        Couple,
    }

    /// <summary>
    /// Only None is numbered, so the rest take 1 to 7 in order. PlayerEnterDevice is 5, and
    /// inserting any member above it renumbers the three room-scene entries.
    /// </summary>
    public enum BehaviourID : byte
    {
        None = 0,
        PlayerMoveAndAnimation,
        PlayerOneShotAnimation,
        PlayerExpressLoveOnDevice,
        PlayerPickUpItemAnimation,
        // The room scene's things: a device taken, a thing visited at a place, a device chosen.
        PlayerEnterDevice,
        PlayerVisitItemAtPos,
        PlayerChooseDevice,
    }

    public enum BehaviourUIType : byte
    {
        None = 0, 
        OnDeviceUI,
        OneShotAniUI,
    }

    /// <summary>
    /// Move is Stand plus one, 1. Idle, Walk and Run continue implicitly as 2, 3 and 4.
    /// </summary>
    public enum AniMoveState : byte
    {
        Stand = 0,
        Move = Stand + 1,
        Idle,
        Walk,
        Run,
    };

    /// <summary>
    /// Zero is success, and each nonzero value names a reason the change was refused.
    /// ChangeConstellationResult follows the same convention.
    /// </summary>
    public enum ChangeRoleNameResult : byte
    {
      CHANGEROLENAME_SUCCESS = 0,
      CHANGEROLENAME_INVADROLENAME = 1,
      CHANGEROLENAME_DUPILICATED = 2,
      CHANGEROLENAME_CD = 3,
    };

    public enum ChangeConstellationResult : byte
    {
      CHANGECONSTELLATION_SUCCESS = 0,
      CHANGECONSTELLATION_INVALID_BIRTHDAY = 1,
      CHANGECONSTELLATION_IS_SAME = 2,
      CHANGECONSTELLATION_CANNOT_CHANGE = 3,
    };

    /// <summary>
    /// None is 0 and the rest count up implicitly, so Activated is 7 and HasSeleced 9.
    /// </summary>
    public enum ActiveCardStyleResult : byte
    {
        None        = 0,
        BlessCardError,
        NotNeedActive,
        NotEnough,
        HasActive,
        NotActive,
        FashionValueNotEnough,//时尚值不足
        Activated,            // 已激活
    	NoCouple,
    	HasSeleced,
    };

    public enum AmuseActionState : byte
    {
        Normal,       // 平常
        Create,       // 创建
        Open,         // 已开始
    };

    /// <summary>
    /// Steps count up from 1. CardGuideFinish is 6, yet steps continue after it up to TransferHouse
    /// at 13, and Max is 14.
    /// </summary>
    public enum BlessCardGuideStep : byte
    {
        None = 0,
        OpenWeddingInfo,
        RingBox,
        MianInfoArea,
        CardStyleBtn,
        PhotoWall,
        CardGuideFinish,
        SelectRing,
        OpenBlessCard,
        WriteBlessInfo,
        SendBraggingRights,
        ResearchInvite,
        InviteBridesmaid,
        TransferHouse,
        Max,
    }

    public enum AcceptStarFlagError : byte
    {
        FriendAcceptStar_Ok          = 0,
        FriendAcceptStar_NotFind     = 1,
        FriendAcceptStar_NotFriend   = 2,
        FriendAcceptStar_Selffull    = 3,    // 应援数已满
        FriendAcceptStar_Otherfull   = 4,    // 对方应援数已满
        FriendAcceptStar_Offline     = 5,    // 下线
        FriendAcceptStar_Deny        = 6,    // 非对方的应援分组不能加星
    }

    /// <summary>
    /// This enum is int-backed, unlike the byte-backed AcceptStarFlagError.
    /// FriendCancelStar_Notstar takes 1.
    /// </summary>
    public enum CancleStarError : int
    {
        FriendCancelStar_Ok = 0,
        FriendCancelStar_Notstar,
    }

    public enum ChatDanceType : byte
    {
        Default = 0,
        Announcement = 1,
        Activity = 2,
    };

    public enum BtnEventType : byte
    {
        None = 0,
        Receive,
        LevelUp,
        GotoMall,
        Equipment,
    	Exchange,
    }

    /// <summary>
    /// Stages run 0 to 6 in time order, and MAX is 7. Preparing is an alias, not a new stage, so a
    /// switch cannot contain both a BackstageNormal case and a Preparing case.
    /// </summary>
    public enum CatWalkTimeStage : byte
    {
    	None = 0,
    	SigningUp = 1,
    	BackstageNormal = 2,
    	BackstageLock = 3,
    	PKing = 4,
    	BackstagePhoto = 5,
    	End = 6,
    	MAX = 7,
    	// The name the cloth-setting screens give the backstage stage in which the clothes are
    	// still prepared (BackstageLock ends it).
    	Preparing = BackstageNormal,
    };

    public enum CatWalkSaveClothRes : byte
    {
        Success = 0,
        NotSignUp = 1,
        NotRightStage = 2,
        NotInRoom = 3,
        CountNotEnough = 4,
    };

    public enum CatWalkPraiseRes : byte
    {
        Scuess = 0,
        ServerError = 1,
        NotDanceGroup = 2,
        NotFighting = 3,
        NotDianzanCount = 4,
        DianzanCD = 5,
        NotCallDianzanCount = 6,
        CallDianzanCD = 7,
    };

    /// <summary>
    /// End takes 9, one past JinBiFly, and so equals the number of animations 0 to 8.
    /// </summary>
    public enum CatTreasureAni : byte
    {
        RockJinquanOnce = 0,
        RockJinquanFive = 1,

        JinquanSwitch = 2,
        RockBindMBOnce = 3,
        RockBindMBFive = 4,
        BindMbSwitch = 5,
        RotarySwitch = 6,
        SpecialReward = 7,
        JinBiFly = 8,
        End,
    };

    /// <summary>
    /// Max (6) is one past SpecialSlipPs and counts the six particle effects.
    /// </summary>
    public enum CatParticle : byte
    {
        Jinquan_OncePs = 0,
        Jinquan_FivePs = 1,
        BindMB_OncePs = 2,
        BindMB_FivePs = 3,
        SpecialGiftPs = 4,
        SpecialSlipPs = 5,
        Max = 6,
    };

    public enum CatTreasureType : byte
    {
        None = 0,
        MoneyTreasure,
        BindMBTreasure,
    };

    public enum CatWalkRewardTabType : byte
    {
        Current = 0,
        Season = 1,
    }

    //上下部分的交换方向
    public enum ChatType : byte
    {
        Up = 0,
        Down = 1,
    };

    /// <summary>
    /// Real channels run 0 to 7 and Max is 8. All, Hint and Studio sit above Max, so a loop bounded
    /// by Max never reaches them.
    /// </summary>
    public enum ChatChannel : byte
    {
        None = 0,
        Private = 1,        //私聊
        Current = 2,        //当前场景
        Global = 3,         //所有频道
        World = 4,          //世界频道
        DanceGroup = 5,     //舞盟频道
        System = 6,
        Admin = 7,
        Max = 8,
        All = 9,            // the chat window's tab of all channels, not a channel itself
        Hint = 10,          // the client's own hints in the chat window, not a channel itself
        Studio = 11,        // the studio's hints in the chat window
    }

    //聊天皮肤解锁状态
    public enum ChatSkinStatus : byte
    {
        /// <summary>
        /// Using is 3 and Max is 4, one past it.
        /// </summary>
        None = 0,
        Locked,
        Unlocked,
        Using,  //使用中
        Max,
    }

    //打赏收银台弹出方式
    public enum AwardType : int
    {
        /// <summary>
        /// This enum is int-backed. RechargeSpend (3) equals Recharge | Spend numerically, although
        /// the enum carries no Flags attribute.
        /// </summary>
        None    = 0,
        Recharge,           //充值
        Spend,              //消费
        RechargeSpend,      //充值+消费
    }

    public enum ChatChangeSkinRes : byte
    {
        Success = 0,            //操作成功
        InvalidParam,           //无效参数
        LockedSkin,             //皮肤被锁
        MismatchedChannel,      //当前场景无法使用该皮肤
    }

    public enum ChatPrivate2SelfRes : byte
    {
        None = 0,
        Success,
        PlayerNotExisted,       //玩家不存在
        ChatShield,             //(玩家在黑名单)
    }

    /// <summary>
    /// Each member is a single bit, so flags combine: VoiceChat | LargeEmotion is 0x05, and (flags
    /// &amp; ChatRequestFlag.AutoChat) != 0 tests one of them. FlagsAttribute makes ToString list
    /// combined names, such as "VoiceChat, LargeEmotion". A byte leaves bits 0x08 to 0x80 free.
    /// </summary>
    [System.FlagsAttribute]
    public enum ChatRequestFlag : byte
    {
        None            = 0X00,
        VoiceChat       = 0X01,
        AutoChat        = 0X02,
        LargeEmotion    = 0X04,
    }

    /// <summary>
    /// These bits are separate from ChatRequestFlag: 0x01 means VoiceChat in both, but 0x02 means
    /// AutoChat there and DanceGroupAnnouncement here.
    /// </summary>
    [System.FlagsAttribute]
    public enum ChatReceiveFlag : byte
    {
        None                    = 0X00,
        VoiceChat               = 0X01, //语音聊天
        DanceGroupAnnouncement  = 0X02, //舞盟公告显示
    }

    public enum BuyType : byte
    {
        None = 0,       // 无
        CountTime,      // 预计结束时间
        CountNum,       // 剩余数量
    }

    /// <summary>
    /// Values start at 1, so an unset field holds an unnamed 0.
    /// </summary>
    public enum ActivityStarType : byte
    {
        EActivityStarType_Normal = 1,     //直接赠送人气值
        EActivityStarType_Money = 2,      //通过赠送金券赠送人气值
        EActivityStarType_BindMCoin = 3,  //通过赠送舞币赠送人气值
    };

    /// <summary>
    /// The values are explicit and contiguous from 1 to 24. A new activity should take the next
    /// number rather than fill a gap, so that existing numbers keep their meaning.
    /// </summary>
    public enum ActivityType : byte
    {
        Activity_None = 0,
        Activity_ChargeReward = 1,
        Activity_ItemReward = 2,
        Activity_HourlyOnline = 3,
        Activity_PlainText = 4,
        Activity_CDKey = 5,
        Activity_FestivalFreeGift = 6,
        Activity_FestivalWish = 7,
        Activity_FestivalBless = 8,
        Activity_OnLineTime = 9,
        Activity_BindActivation = 10,
        Activity_Fresher = 11,
        Activity_Proprietary = 12,
        Activity_MallShare = 13,
        Activity_StudioShare = 14,
        Activity_SpendReward = 15,
        Activity_SpendMedalReward = 16,
        Activity_MedalBuyPackage = 17,
        Activity_RedEnvelope = 18,
        Activity_ExchangeSeal = 19,
        Activity_ExpenseAndRecharge = 20,
        Activity_OldUserReturn = 21,
        Activity_InviteShare = 22,
        Activity_OneYuan = 23,
        Activity_OnlineReward = 24,
    }

    /// <summary>
    /// Max (11) is one past Asset and equals the number of bundle kinds.
    /// </summary>
    public enum AssetBundleType : byte
    {
        Texture = 0,
        Sound = 1,
        Pre = 2,
        Material = 3,
        Animation = 4,
        Shd = 5,
        Model = 6,
        Scene = 7,
        Script = 8,
        ScriptDLL = 9,
        Asset = 10,
        Max = 11,
    }

    /// <summary>
    /// The loading states Waitting to LocalLoading take 0 to 2 and come before Finish (3), so a
    /// value below Finish means the asset is not yet ready.
    /// </summary>
    public enum AssetState : byte
    {
        Waitting = 0,
        DownLoading = 1,
        LocalLoading = 2,
        Finish = 3,
        HasRelease = 4,
    }

    public enum BuffType : byte
    {
        None = 0,
        Exp = 1,
        Transform = 2,
        RoomTop = 3,
        RoomColor = 4,
        ChatColor = 5,
        LWStarMusic = 6,
        LWStarDance = 7,
        LWStarScheming = 8,
        LWStarTipOff = 9,
        CoupleHurt = 10,
        CoupleHurtEnd = 11,
        CoupleRebegin = 12,
    }

    public enum ChildOutType : byte
    {
        BringOut,
        Break,
    }

    /// <summary>
    /// TypeMax is 6, one past ItemType_RightHand.
    /// </summary>
    public enum ChildItemType : byte
    {
        ItemType_None = 0,                  // 空
        ItemType_Hair,                      // 头发
        ItemType_Face,                      // 脸
        ItemType_Suit,                      // 套装
        ItemType_Skin,                      // 皮肤
        ItemType_RightHand,                 // 手持
        TypeMax,                            // 最大类型
    }

    public enum ChildStageState : byte
    {
        Normal,                             // 普通状态
        Amusement,                          // 娱乐设施
        Dance,                              // 节奏游戏
    }

    public enum ChildStateType : byte
    {
        None,                               // 无状态
        Stand,                              // 站立
        Play,                               // 玩耍
        Run,                                // 奔跑
        Win,                                // 成功
        Lose,                               // 失败
        Reception,
        Jump,
        I1Dance,
        I2Dance,
    }

    public enum ChildAnimationMode : byte
    {
        Loop,                               // 循环播放
        RandomOnce,                         // 随机播放一个动画一次
        QueueOnce,                          // 队列播放一个动画一次
    }

    /// <summary>
    /// Names are shared with ChildGoodsType but values are not, so a cast changes meaning: Hair (1)
    /// here becomes All there.
    /// </summary>
    public enum ChildBagFilter : byte
    {
        All,                                // 全部
        Hair,                               // 头发
        Face,                               // 脸
        Cloths,                             // 衣服
        Other,                              // 其他
        Props,                              // 道具
        Max,                                // 最大
    }

    /// <summary>
    /// None is 0 and All is 1. From Hair onward the values are 6 to 10, five above the same names
    /// in ChildBagFilter.
    /// </summary>
    public enum ChildGoodsType : byte
    {
        None,                               // 无
        All,                                // 全部
        New,                                // 新品
        Hot,                                // 热门
        Discount,                           // 打折
        Deduction,                          // 抵扣券
        Hair,                               // 头发
        Face,                               // 脸
        Cloths,                             // 衣服
        Other,                              // 其他
        Props,                              // 道具
    }

    public enum ChildSynType : byte
    {
        None = 0,
        ChangeCloth = 1,
        BringOut = 2,
        ChangeName = 3,
    }

    /// <summary>
    /// Only None is 0; the eight authorities run from 1 to 8.
    /// </summary>
    public enum AuthorityType : byte
    {
        None = 0,
        Auth_Briefing = 1,
        Auth_ChangeInfo = 2,
        Auth_MemberControl = 3,
        Auth_Application = 4,
        Auth_ChangeLeader = 5,
        Auth_Dismiss = 6,
        Auth_Upgrade = 7,
        Auth_Records = 8,
    }

    public enum CommonRingReceiveState : byte
    {
        None = 0,
        HasReceive,   ///<已领取
        CanReceive,   ///<可领取
        CanNotReceive,///<未达到领取条件
    }

    public enum ChildPorpsType : byte
    {
        None = 0,
        RequestChild,
        WaitChild,
    }

    public enum CheckResLoadingType : byte
    {
        None = 0,
        CheckConfig,
        DownloadConfig,
    }

    public enum ActivityStyle : byte
    {
        None = 0,//不显示角标
        New = 1,
        Hot = 2,
        Limited = 3,
    }

    /// <summary>
    /// ConllisionInCollisonCD has no explicit value and takes 3, after ConllisionNotInSameRoom (2).
    /// </summary>
    public enum ConllisionRes : byte
    {
        CollisionSuccess = 0,
        CollisionNotRoom = 1,
        ConllisionNotInSameRoom = 2,
        ConllisionInCollisonCD,
    }
}
