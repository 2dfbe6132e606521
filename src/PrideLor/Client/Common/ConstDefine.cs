/*
 * Declares the client's shared enums, grouped by feature: room kinds, dance-group values, banquet
 * and wedding exits, download settings, emoji rolls, setting items, BigMama and fairy results, UI
 * targets, friend lists and errors, world layout, interaction results and effect parts. There is
 * no logic here, so the only rules are about numbering. Every enum is byte-based, so each value
 * must stay in 0..255, except ERoomInteractionStartRes, which has no base type and is therefore
 * int. A member without an explicit value is one more than the member before it, starting from 0,
 * so inserting or reordering a member renumbers every member after it.
 */
namespace PrideLor.Client.Common
{
    #region 房间相关
    /// <summary>
    /// Values run from Unknown = 0 to Challenge = 15 in listed order; for example Lantern is 3 and
    /// WeddingRoom is 9. Because default(CreateRoomType) is 0, a zeroed field reads as Unknown.
    /// </summary>
    public enum CreateRoomType : byte
    {
        Unknown,
        Normal,
        ProcGuide,				//创建引导关
        Lantern,				//灯笼世界
        Ceremony, 				//宴会
        BigMama,                //大妈
        Fairy,					//小精灵
        GroupAmuse,				//群里玩乐
        CatWalkBackStage,		//猫步后台
        WeddingRoom,			//新婚房
        AmuseRoom,				//玩乐房
        LWStarPVERoom,			//Lw只有PVE房间
        StarMentor,             //星眸计划专用房
        Theme,
        Lobby,
        Challenge,              //舞团挑战 (RainbowMatch)
    }
    #endregion

    #region 跳舞社团
    /// <summary>
    /// Founder = 0, SeniorMember = 1, NewComer = 2, so a zero-initialized field reads as Founder.
    /// </summary>
    public enum DanceGroupProperty : byte
    {
        Founder,        //创始人
        SeniorMember,   //资深成员
        NewComer        //新成员
    }
    /// <summary>
    /// Unlike the enum above it, every value is written out, and None = 0 makes a zeroed value mean
    /// no find type.
    /// </summary>
    public enum DanceGroupFindType : byte
    {
        None = 0,
        FindByID = 1,
        FindByName = 2
    }
    /// <summary>
    /// As in the other dance-group enums except DanceGroupProperty, None comes first and is
    /// therefore the zero and default value.
    /// </summary>
    public enum DanceGroupColor : byte
    {
        None,
        Red,
        Green,
        Blue
    }
    public enum DanceGroupActivityType : byte
    {
        None,
        Fire,               //营火
        BigMama,            //大妈
        Fairy,              //小精灵
        CatWalk             //猫步
    }
    public enum DanceGroupHallGuideType : byte
    {
        None,
        OpenHall,    	    //打开社团大厅
        ClickListItem       //点击列表条目
    }
    /// <summary>
    /// Max is 3, one past CurScore, so it equals the number of members before it, None included.
    /// </summary>
    public enum DanceGroupFairyRankType : byte
    {
        None,
        LastScore,					// 上次积分排名
        CurScore,                   // 本次积分排名
        Max
    }
    #endregion


    #region 宴会模式
    /// <summary>
    /// QuitTo_World is 0 and ECRQI_None is 3, so the none member is last and
    /// default(ECeremonyRoomQuitTo) is QuitTo_World.
    /// </summary>
    public enum ECeremonyRoomQuitTo : byte
    {
        QuitTo_World,               //退出到陌生人世界
        QuitTo_LanternWorld,        //退出到灯笼世界
        QuitTo_FriendFollow,       //退出到好友跟随，和好友在一起
        ECRQI_None
    }
    #endregion

    /// <summary>
    /// Here QuitTo_None is 0, and QuitTo_LanternWorld and QuitTo_FriendFollow are 2 and 3, against
    /// 1 and 2 in ECeremonyRoomQuitTo, so casting between the two enums by number changes the
    /// meaning.
    /// </summary>
    public enum EWeddingRoomQuitTo : byte
    {
        QuitTo_None,
        QuitTo_WeddingHall,
        QuitTo_LanternWorld,
        QuitTo_FriendFollow,
        QuitTo_WorldMap
    }

    #region 下载管理
    // 下载顺序 最前， 运行后
    public enum DownLoadOrderType : byte
    {
        Head,
        AfterRunning,
    }
    // 下载提示类型
    public enum DownLoadTipsSetting : byte
    {
        OnlyWifi,
        AllNetWorkType,
    }
    #endregion

    #region 摇的表情
    public enum EmojiType : byte
    {
        LittleLoveType,     //小心心
        DigitalDice,        //骰子
        TextDice,           //文本骰子
    }
    #endregion

    #region 设置数大类型（共通小项功能项目）
    /// <summary>
    /// Twelve members, numbered from 0 (RefuseStrangerChat) to 11 (NetWorkType). A setting appended
    /// at the end keeps the earlier values; one inserted in the middle shifts them.
    /// </summary>
    public enum DragSettingItems : byte
    {
        // 个人设置
        RefuseStrangerChat,
        RejectMessage,
        FixedCamera,
        EmptyScene,
        MoneyFirst,
        IntimateAsk,
        AcceptInviteRoom,
        ClothEffectControl,             // 爽服效果控制
        WorldMapEffect,
        WorldMapGyro,                   // 世界地图陀螺仪
        ShareLocation,                  // 同享位置
        NetWorkType                     // 网络类型
    }
    #endregion


    #region BigMama
    /// <summary>
    /// Explicit values 0 to 3 with None = 0. CallFiveTimes is 3, an ordinal code and not a count of
    /// five.
    /// </summary>
    public enum DrawTimeType : byte
    {
        None = 0,
        CallFree = 1,            //免费召唤
        CallOnce = 2,
        CallFiveTimes = 3
    }
    /// <summary>
    /// OK = 0 fixes the success value. The rest count up to UnKnown = 5, so UnKnown is the highest
    /// value and not the zero default.
    /// </summary>
    public enum FairyBugChallengeRes : byte
    {
        OK = 0,
        ShouldInDanceGroup,
        ShouldNotMengXin,
        ResNotEnough,       // 开启小精灵资源不足
        TimesNotEnough,     // 开启小精灵次数不足
        UnKnown
    }
    #endregion


    #region UI 相关枚举
    // 搜索、购买、购物车界面：打桌干哪出
    public enum ESerchUIUseAddress : byte
    {
        None,
        Mall,		        // 爽服
        DanceMall,	        // 舞蹈模式商店
        StarShowMall,	    // 造星模式商店
        LantaMall,          // 灯笼商店
        ItemBag,            // 帽包
        ItemBagStore,       // 仓库
        HandBook,           // 资料库
        StarShowItemBagPick,    // 星爱颜中背包
        ClothDecompose,     // 衣服分解
        MysticalStore,      // 神秘商店
        ChildBag,
    }

    public enum EChatWindowState : byte
    {
        None,
        Button,
        SmallChat,
        BigChat,
    }
    #endregion


    // Friend相关
    #region Friend
    public enum FriendType : byte
    {
        /// <summary>
        /// FriendList is 0 and None is 8, the last member, so a zeroed FriendType reads as
        /// FriendList and not as None.
        /// </summary>
        FriendList,
        BlackList,
        PlayerMate,
        ChatFriend,
        ChatContent,
        FindPlayer,
        NearPlayerList,
        FriendCircle,
        None,
    }
    public enum FriendTempType : byte
    {
        PlayMate,
        ChatMate,
    }

    /// <summary>
    /// Success = 0 and the failures run from 1 (ListEmpty) to 3 (GenderWrong), so any non-zero
    /// value is a failure.
    /// </summary>
    public enum FriendGroupError : byte
    {
        Success = 0,
        ListEmpty,
        NotFriend,
        GenderWrong
    }

    /// <summary>
    /// Max = 11 follows BigMama = 10 and equals the number of members before it, None included.
    /// </summary>
    public enum FriendUIFrom : byte
    {
        None,
        World,          		// 爽服
        Lobby,		        	// 大厅
        NormalRoom,	        	// 普通跳舞房间
        AmuseRoom,	        	// 玩乐房间
        WeddingRoom,       		// 新婚
        Lantern,    			// 灯笼世界
        TShow,					// 去秀房间
        Ceremony,				// 宴会
        Fairy,					// 小精灵
        BigMama,				// 大妈
        Max,
    }
    #endregion
    public enum FriendFollowError : byte
    {
        None,
        Fri_FollowError_FriendID,
        Fri_FollowError_Location,
    }

    #region 世界
    public enum EWorldModify_DataType : byte
    {
        WorldModify_Build,
        WorldModify_Dian,
        WorldModify_Trans
    }
    public enum EWorldModify_Build : byte
    {
        Hall,
        Shopping,
        Notice,
        Firm,
        Wedding,
        Shopping_2,
        Amusement,
        LivingGroom,
        Lantern_Guide_Hal
    }
    public enum EWorldModify_Dian : byte
    {
        Hall_Dian01,
        Hall_Dian02,
        Hall_Dian03,
        Hall_Dian04
    }
    public enum EWorldModify_Trans : byte
    {
        Hall_1,
        Hall_2,
        Mall_1,
        Mall_2
    }
    #endregion

    #region 约定标签枚举
    /// <summary>
    /// Max = 2, after ID = 0 and Name = 1.
    /// </summary>
    public enum FindFriendType : byte
    {
        ID,
        Name,
        Max,
    }

    /// <summary>
    /// Max = 4, one past the four criteria Level = 0 to Constellation = 3.
    /// </summary>
    public enum FindFriendNameType : byte
    {
        Level,                      //等级区间
        Sex,                        //性别id
        Age,                        //年龄
        Constellation,              //星座
        Max,
    }
    #endregion

    #region 玩乐牌室互动
    /// <summary>
    /// Success = 0; the eight failure cases run from 1 (Busyness) to 8 (OtherNotInRoom).
    /// </summary>
    public enum EChooseInteractActionRes : byte												// 发消息请求互动动作返回值
    {
        Success,																			// 成功
        Busyness,																			// 自己忙碌中
        OtherBusyness,																		// 对方忙碌中
        NotActionID,																		// 动作ID不存在
        NotItem,																			// 没有该物品
        LackItem,																			// 物品不足
        Offline,																			// 对方不在线
        NotInRoom,																			// 自己不在房间内
        OtherNotInRoom,                                                                     // 对方不在房间内
    }

    /// <summary>
    /// No base type is given, so this is int-sized. Its values are written out as 0 to 5, so moving
    /// members does not change them, but a new member appended without a value gets 6.
    /// </summary>
    public enum ERoomInteractionStartRes                                                   // 开始进入互动
    {
        Success = 0,                                                                       // 成功
        NotPlayer = 1,                                                                     // 玩家不存在, 服务器返回错误
        NotInteract = 2,                                                                   // 不存在互动, 在请求互动阶段, 服务器返回错误
        ItemError = 3,                                                                     // 道具不存在, 请求互动/开始互动/互动中都是否有可能返回该错误
        NotInRoom = 4,                                                                     // 请求时以及处于非房间状态, 服务器返回错误
        Busyness = 5,
    }

    public enum EInteractPlayerUIStatus : byte                                             // 互动谈条当前状态
    {
        None,                                                                              // 当前无状态, 就是显示出来供选择用的
        Photo,                                                                             // 拍照状态
        Busyness,                                                                          // 等待对方回复
    }

    public enum EUIViewType : byte                                                         // 当前弹出互动栏的界面
    {
        None,
        PersonBoard,                                                                       // 拍照
        AmusementInteract,                                                                 // 点击Player
    }
    #endregion

    #region UseMagic
    /// <summary>
    /// Max = 6 follows HandTail = 5.
    /// </summary>
    public enum EffectPart : byte		// 特效部位
    {
        None,
        HeadLeft,					    // 头左
        HeadRight,					    // 头右
        Hand,						    // 手
        Foot,						    // 足
        HandTail,					    // 双翅膀
        Max,
    }
    #endregion
}
