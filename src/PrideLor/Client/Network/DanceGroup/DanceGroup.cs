namespace PrideLor.Client.Network.DanceGroup
{
    public enum BigMamaGuideRewardType : byte
	{
		/// <summary>
		/// No explicit values, so CompleteGuide is 0 and SkipGuide is 1; inserting a member shifts
		/// both.
		/// </summary>
		CompleteGuide,//完成倒计时
		SkipGuide,//中间弹窗跳过
	};

    public enum EDanceGroupShakeHandsRes : byte
    {
        Success = 0,                //成功
        NoDanceGroup = 1,           //自己没有舞团
        DanceGroupNotExist = 2,     //舞团不存在
        NotGroupMember = 3,         //不是舞团成员
        NoLeader = 4,               //不是舞团会长
        IdolNotExist = 5,           //男神女神不对
        HeartNoEnough = 6,          //心数不够
    }

    public enum EDanceGroupSupportIdolRes : byte
    {
        Success = 0,                //成功
        NoDanceGroup = 1,           //自己没有舞团
        CurrencyNoEnough = 2,       //货币不够
        DanceGroupNotExist = 3,     //舞团不存在
        IdolNotExist = 4,           //男神女神不对
        MaxHeartCount = 5,          //达到上限
    }

    public enum EDanceGroupDonateGiftRes : byte
    {
        Success = 0,                //成功
        NoDanceGroup = 1,           //自己没有舞团
        ItemNoEnough = 2,           //道具不足
        DanceGroupNotExist = 3,     //舞团不存在
        NotGroupMember = 4,         //不是舞团成员
        NoLeader = 5,               //不是舞团会长
        IdolNotExist = 6,           //男神女神不对
        MaxHeartCount = 7,          //达到上限
    }
    
    /// <summary>
    /// Notify (9) is not a failure but a push notice sharing this code set.
    /// </summary>
    public enum EDanceGroupBadgeResult : byte
    {
        EDanceGroupBadgeResult_Success = 0,             //操作成功
        EDanceGroupBadgeResult_NoInDG = 1,              //未加入舞团
        EDanceGroupBadgeResult_DGNotExist = 2,          //舞团不存在
        EDanceGroupBadgeResult_NoPrivilege = 3,         //无权限
        EDanceGroupBadgeResult_NotExistBadgeOrEffect = 4,//徽章或者徽章特效不存在
        EDanceGroupBadgeResult_NoEnoughRes = 5,         //没有足够的资源（目前指活力、舞团币、舞团舞豆其中的一个）
        EDanceGroupBadgeResult_BadgeLock = 6,           //没有解锁该徽章
        EDanceGroupBadgeResult_EffectLock = 7,          //没有解锁该特效
        EDanceGroupBadgeResult_EffectHasUnlock = 8,     //该徽章特效已经解锁
        EDanceGroupBadgeResult_Notify = 9,              //通知
    }


    //神像升星结果
	public enum CeremonyErrorTypr : byte
	{
		ECeremonyErrType_OK,                 //成功
		ECeremonyErrType_RightNotEnough,     //权限不足
		ECeremonyErrType_ResNotEnough,       //资源
		ECeremonyErrType_NotMember,          //不是舞团成员
		/// <summary>
		/// OnApply is 4; every later member depends on this position even though it has no comment.
		/// </summary>
		ECeremonyErrType_OnApply,
		ECeremonyErrType_Running,            //正在升级中
		ECeremonyErrType_Internal,           //升星内部错误
        ECeremonyErrType_NotOpen,            //未开启
        ECeremonyErrType_StateErr,           //状态错误
        ECeremonyErrType_NotMengxin,         //萌新不能
        ECeremonyErrType_SequenceRedumplicate, //发送序列号重复
        ECeremonyErrType_SequenceError,      //现在不能发包
        ECeremonyErrType_NotNewMan,          //不是萌新，将界面退出到发放奖励界面
        ECeremonyErrType_NoNewMan,            //没有需要帮助的萌新
        ECeremonyErrType_NotInRoom,     //不在仪式房间
        ECeremonyErrType_SequenceErr, //发包时序列号错误
        ECeremonyErrType_InOtherRoom,       //在其他房间
        ECeremonyErrType_NoApplicant,       //没有应答者
        /// <summary>
        /// The lowercase "Eceremony" prefix stands as is; renaming it would break every reference
        /// to it.
        /// </summary>
        EceremonyErrType_CreatorIsKicked,   //清空了原来的房间，准备重启新的房间
        ECeremonyErrType_GroupDismissed,    //舞团解散了
	};

    //神像升星房间退出原因们
    public enum CeremonyQuitType : byte
    {
        ActiveQuit,        //主动离开房间
        KickOutRoom,       //被踢出房间
        DestroyRoom,       //房间销毁
        QuitDanceGroup,    //退出舞团
        KickOutDanceGroup, //被踢出舞团
        FriendFollow,      //好友跟随
    };
    /// <summary>
    /// Only Success is numbered; the rest follow as 1, 2, 3.
    /// </summary>
    public enum EAcceptDanceGroupMemberResult : byte
    {
        EAcceptDanceGroupMemberResult_Success = 0,				//成功
        EAcceptDanceGroupMemberResult_GroupNotExist,			//舞团不存在
        EAcceptDanceGroupMemberResult_MaxCount,					//舞团人数已满
        EAcceptDanceGroupMemberResult_HasGroup,					//已在舞团
    }
    /// <summary>
    /// Implicit numbering, so InCD is 8.
    /// </summary>
    public enum EInviteDanceGroupMemberResult : byte
    {
		EInviteDanceGroupMemberResult_Success = 0,				//成功
        EInviteDanceGroupMemberResult_Initializing,				//初始化
        EInviteDanceGroupMemberResult_NoInGroup,				//自己不在舞团
        EInviteDanceGroupMemberResult_NoAuthority,				//没有权限
        EInviteDanceGroupMemberResult_MaxCount,					//人数达到该舞团上限
        EInviteDanceGroupMemberResult_NotInSameLine,			//被邀请者与自己不在同一条线
        EInviteDanceGroupMemberResult_InviteeHasGroup,			//被邀请者已经在一个舞团
        EInviteDanceGroupMemberResult_InBlackList,				//在黑名单
        EInviteDanceGroupMemberResult_InCD,						//CD
    }

	//大妈状态
	public enum BigMamaState : byte
	{
		NotOpen,								//状态未开
		InProgress,								//任务进行中
		Success,								//任务成功		
	};

	//奖励状态
	public enum BigMamaRewardState : byte
	{
		None,									//无奖励
		HasReward,								//有奖励
		AlreadyGet,								//已领取
	};

	//打败大妈怪物类型
	public enum BigMamaBeaterType : byte
	{
		NpcXiaoLian = 0,						//小怜
		NpcXiaoRuan = 1,						//小软
		DanceGroupMember = 2,					//舞团成员
	};
}
