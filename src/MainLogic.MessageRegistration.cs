/*
 * Builds the client's routing from message types to handlers in one pass. _RegNetMsg first creates
 * each feature logic against the shared NetObserver so it can add its own routes, then adds
 * MainLogic's own methods for the remaining types, including system connect and disconnect. Every
 * route, whether added inside a feature logic or here, lands on that one observer held through the
 * NetMonoBehaviour base. The Client alias only shortens the PrideLor.Client namespace in this
 * file.
 */
using Client = PrideLor.Client;

public partial class MainLogic : NetMonoBehaviour
{
	/// <summary>
	/// Wires every server message type this client handles. Each feature logic is built on this
	/// component's NetObserver and registers its own handlers, then MainLogic registers the
	/// handlers it keeps for itself. Each call adds registrations, so running this method twice on
	/// the same observer builds fresh instances for the logics made with new.
	/// </summary>
	private void _RegNetMsg()
	{
		// Feature logics go first, one per module. Which message types each one claims is decided
		// inside its RegistNetMessage, not here. Before adding a handler below, check that no
		// logic in this block already registers that type.
		Client.Logic.Mail.MailLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// Each line builds a logic bound to the shared NetObserver and calls RegistNetMessage on
		// what CreateLogic returned. The return value is not kept here.
		Client.Logic.Activeness.ActivenessLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Announcement.AnnouncementLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.MonthCard.MonthCardLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Puzzle.PuzzleLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// The friend feature is split: FriendRecommendLogic registers here and FriendLogic much
		// further down. Both are in Client.Logic.Friend, so check both when a friend message seems
		// unhandled.
		Client.Logic.Friend.FriendRecommendLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// ClothGroupLogic and ClothEffectLogic both come from Client.Logic.Cloth and register
		// separately. ClothDecomposeLogic below lives in its own namespace.
		Client.Logic.Cloth.ClothGroupLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Cloth.ClothEffectLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// MallSpecialLogic registers here and MallLogic later. Mall results are also routed to
		// MainLogic's own handlers further down in this method.
		Client.Logic.Mall.MallSpecialLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Experience.ExperienceLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// FresherQuestLogic is one of two quest logics. The other, QuestLogic, lives in
		// Client.Logic.MiShu.
		Client.Logic.Quest.FresherQuestLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Signin.SigninLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// Lantern work is spread over LanternLogic here, LanternShopLogic below, and many
		// MainLogic handlers for lantern stages, ranks and stories near the end of this method.
		Client.Logic.Lantern.LanternLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Handbook.HandbookLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Activity.ActivityLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// RedEnvelopeLogic and RedPacketLogic are separate classes in separate namespaces, each
		// registering its own types.
		Client.Logic.RedEnvelope.RedEnvelopeLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.MagicArray.MagicArrayLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Itembag.ItemBagLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Medal.MedalLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// Three dance group logics are created in a row here. DanceGroupFairyLogic and the new
		// DanceGroupLogic come further down.
		Client.Logic.DanceGroup.DanceGroupBigMamaLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.DanceGroup.DanceGroupShopLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.DanceGroup.DancegroupCeremonyLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// Gives the ceremony logic the GameObject this component is attached to. It follows the
		// CreateLogic call for the same class, so keep the two together and in this order if the
		// list is rearranged.
		Client.Logic.DanceGroup.DancegroupCeremonyLogic.GetMainLogicObj(base.gameObject);
		Client.Logic.Role.RoleLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// This factory is named CreatLogic, not CreateLogic, so a text search for CreateLogic
		// skips the ranking logic.
		Client.Logic.Rank.RankingLogic.CreatLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Vehicle.VehicleLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.MsgBox.MsgBoxLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Wedding.WeddingRoomLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// Same pairing as for the ceremony logic. The wedding room logic is created first and then
		// handed this component's GameObject.
		Client.Logic.Wedding.WeddingRoomLogic.GetMainLogicObj(base.gameObject);
		Client.Logic.DanceGroup.DanceGroupFairyLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.FashionValue.FashionValueLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Lantern.LanternShopLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.StarShow.StarShowLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Pose.PoseLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.CatTreasure.CatTreasureLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Visitor.VisitorLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// ChatLogic is written without the Client alias, so C# resolves it through MainLogic and
		// its base types or the global namespace, not through PrideLor.Client.Logic.
		ChatLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.WeddingBlessCard.BlessCardLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Couple.PhotoWallLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Intimacy.IntimacyLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// CatWalkLogic is reached directly as Client.Logic.CatWalkLogic, with no feature
		// sub-namespace. The CatWalk-named amusement handlers further down belong to this class or
		// its base, not to it.
		Client.Logic.CatWalkLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.VIP.VIPLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Mall.MallLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// LoginLogic registers its own types, yet the account login result is routed to
		// MainLogic's OnRoleLoginRes below.
		Client.Logic.Login.LoginLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.MiShu.QuestLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Friend.FriendLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// RoomLogic and NewRoomLogic both come from Client.Logic.Room and are both registered, one
		// after the other.
		Client.Logic.Room.RoomLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Room.NewRoomLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Amusement.AmusementLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Guide.NewGudieLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// Built with new rather than through CreateLogic. This method keeps no reference to the
		// instance, so each run of _RegNetMsg makes a new DanceGroupLogic.
		new Client.Logic.DanceGroup.DanceGroupLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.WeddingRing.WeddingRingLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.OneYuan.OneYuanPurchaseLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.LoveFund.LoveFundLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.LWStar.LWStarLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.LuckyToFlip.LuckyToFlipLoigc.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.HorseRaceLamp.HorseRaceLampLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Studio.StudioLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.RedPacket.RedPacketLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.ClothDecompose.ClothDecomposeLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		Client.Logic.Child.ChildLogic.CreateLogic(base.NetObserver).RegistNetMessage();
		// Like DanceGroupLogic, these two are built with new and not stored here. Each run of this
		// method creates new instances.
		new Client.Logic.BusinessCard.BusinessCardLogic(base.NetObserver).RegistNetMessage();
		new Client.Logic.StarMentor.StarMentorLogic(base.NetObserver).RegistNetMessage();
		// From here on the handlers are MainLogic's own methods. Connection loss and connection
		// setup come in as system message types on the same observer as server messages.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_SYSTEM_Disconnect, OnDisconnect);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_SYSTEM_Connect, OnConnected);
		// Login result and heartbeat request use MSG_ACCOUNT types rather than MSG_S2C, but go to
		// the same observer.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_ACCOUNT_HeartBeatRequest, OnHeartBeatRequest);
		// Role creation has two incoming types. One reports a created role and the other asks the
		// client to create one, and each has its own handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_CreateRoleSuc, OnCreateRole);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetRoleInfo, OnGetOtherPlayerInfo);
		// The four refresh types each map to a handler of matching name. None of them share a
		// handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RefreshChange, OnRefreshChange);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetCheckInVipReissue, OnGetSignInVipReissue);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SendRechargeRewardFinished, OnGetReChargeAwardFinished);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetLongActingRechargeInfo, OnGetReChargeInfo);
		// OnGetReChargeUser is fed by the broadcast type. The handler name alone does not show
		// this.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast, OnGetReChargeUser);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetLongActingRechargeSucess, OnGetReChargeAwardSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_FinishedFirstPayment, OnFinishFirstRecharge);
		// Mall results are handled here by MainLogic even though MallLogic and MallSpecialLogic
		// are registered above, so a mall change may span this list and those classes.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_MALL_AllGoodsInfo, OnGetAllGoodsResult);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_MALL_EnterMallRes, OnEnterMallRemaind);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SimulateBoxItem, OnSimulateBoxItem);
		// These dance group messages are handled in MainLogic, although dance group feature logics
		// are also registered above. Changing dance group behaviour may mean touching both places.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SendDanceGroupInfo, GetMyDanceGroup);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_EnterDanceGroupSuccess, EnterDanceGroup);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_KickedOutDanceGroup, DanceGroupKickOut);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ExitDanceGroupResult, QuitDanceGroupRes);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupRemoved, DanceGroupRemoved);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo, UpdateMyDanceGroupInfo);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AddDanceGroupMember, AddMyDanceGroupMember);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateDanceGroupMember, UpdateMyDanceGroupMember);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RemoveDanceGroupMember, RemoveMyDanceGroupMember);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup, UpdateApplyMember);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NotifyRemoveRequestEnter, RemoveApplyMember);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestUpgradeGroupResult, DanceGroupUpgrade);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult, OnChangeNameRes);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce, UpdateDanceGroupAnnounce);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateDanceGroupProfile, UpdateDanceGroupProfile);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_InviteDanceGroupMemberResult, OnInviteDanceGroupMemberResult);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember, OnBeInvitedAsDanceGroupMember);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult, OnAcceptDanceGroupMemberInvitationResult);
		// The in-time online reward type is handled by OnGetHourlyBasisReward. Look for that name,
		// not one matching the message type.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_InTimeOnlineReward, OnGetHourlyBasisReward);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetLevelUpRewardInfoRes, OnGetLevelUpReward);
		// This count update is its own type, apart from the reward success and failure pairs that
		// follow, so it reaches a different handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount, OnMsg_UpdateBuyItemGotMedal);
		// Success and failure arrive as separate message types, each with its own handler. This
		// holds for the medal rewards here and for the invitation code, UC VIP and recompense
		// groups further down.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, OnMsg_SpendForMedalRewardSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail, OnMsg_SpendForMedalRewardFail);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, OnMsg_BuyItemGotMedalRewardSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail, OnMsg_BuyItemGotMedalRewardFail);
		// Couple apply, reply and accept each have one handler. Unlike separate and divorce below,
		// none of these handlers is shared.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetCoupleApply, OnGetCoupleApply);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetCoupleReply, OnGetCoupleReply);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AcceptCoupleRequestSuc, OnAcceptSuc);
		// The separate-success and divorce-success types share RequestSeparateSuc, so that handler
		// must accept either message.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestSeparateSuc, RequestSeparateSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestDivorceSuc, RequestSeparateSuc);
		// Both the be-separated and the divorced notices go to NotifyBeSeparated, so a change
		// there affects both cases.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NotifyBeSeparated, NotifyBeSeparated);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NotifyDivorced, NotifyBeSeparated);
		// Intimacy, title and name updates for a couple each go to a Refresh handler of matching
		// name.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateCoupleIntimacy, RefreshCoupleIntimacy);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateCoupleTitle, RefreshCoupleTitle);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateCoupleName, RefreshCoupleName);
		// The wedding types from the prepare notice to the room state change are handled in
		// MainLogic, although WeddingRoomLogic is also registered above. A wedding change may need
		// both places.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NotifyWeddingPerpare, PerpareWeddingRemind);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NotifyWeddingStart, StartWedding);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_EnterWeddingRoomSuc, EnterWeddingRoom);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_QuitWeddingRoomSuc, QuitWeddingRoom);
		// Other players entering and leaving the wedding room have their own types, apart from
		// this client's own enter and quit successes just above.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_EnterWeddingPlayer, EnterWeddingPlayer);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_QuitWeddingPlayer, QuitWeddingPlayer);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_KickWeddingPlayerSuc, KickWeddingPlayerSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc, ChangeWeddingRoomPwd);
		// Setting a player type and being notified of a type change are two types with two
		// handlers, SetWeddingPlayerType and ChangeWeddingPlayerType.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc, SetWeddingPlayerType);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NotifyChangeWeddingPlayerType, ChangeWeddingPlayerType);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_WeddingRoomStateChanged, WeddingRoomStateChange);
		// Movement arrives as two types, MoveTo and MoveType, each with its own result handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_PlayerMoveTo, OnPlayerMoveResult);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_PlayerMoveType, OnPlayerMoveTypeResult);
		// Box and package opening results are separate types with separate handlers.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_OpenBoxResult, OnOpenBoxResult);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_OpenPackageResult, OnOpenPackageResult);
		// This type carries the S2G prefix rather than S2C, yet it is registered on the same
		// client observer as the rest.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2G_EqualizeResult, OnEqualizeResult);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestVipExtraRewardRes, OnGetVipExtraReward);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_BlessFriendSuc, OnGetBlessFriendReward);
		// Only the failure of an equip change is routed here. No success type for it is registered
		// in this method.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ChangeEquipItemFail, OnChangeEquipItemFail);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew, OnNotifyRoleVIPInfoChanged);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SynExtendItemBinData, OnRevItemStaticData);
		// A successful normal room creation goes to the handler named for entering the room. There
		// is no separate created handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_CreateAmuseRoomSuc, OnEnterAmusementRoomNormal);
		// Quitting a normal room has its own Normal handler, while the group family's quit goes to
		// OnQuitAmusementRoomCatWalk on the next line.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_QuitAmuseRoomSuc, OnQuitAmusementRoomNormal);
		// Amusement messages come in two families, plain Amuse and GroupAmuse, and each has its
		// own handler. The plain quit-player handler has no Normal suffix but is the counterpart
		// of OnPlayerQuitAmusementCatWalk.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc, OnQuitAmusementRoomCatWalk);
		// For enter-player types, plain Amuse goes to the Normal handler and GroupAmuse to the
		// CatWalk handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AmuseEnterPlayer, OnPlayerEnterAmusementNormal);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer, OnPlayerEnterAmusementCatWalk);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer, OnPlayerQuitAmusementCatWalk);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AmuseQuitPlayer, OnPlayerQuitAmusement);
		// Room info change and host promotion are plain Amuse types only. No GroupAmuse
		// counterpart is registered here.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ChangeAmuseRoomInfoSuc, OnChangeAmusementInfo);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AmusePromoteHostSuc, OnChangeAmusementHost);
		// The invitation notice and the invitation failure are separate types with their own
		// handlers.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AmuseInviteeNotice, OnBeInvitedAmusement);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AmuseInviteeFail, OnResponseInvitFail);
		// Plain Amuse actions go to OnDoActionSucNormal. The group family's device action goes to
		// the CatWalk action handler, and its pose success to OnDoPoseSucCatWalk, which has no
		// plain counterpart here.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DoAmusementActionSuc, OnDoActionSucNormal);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GroupAmuse_DoDeviceSuc, OnDoActionSucCatWalk);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GroupAmuse_PosedSuc, OnDoPoseSucCatWalk);
		// One event notice type feeds OnAmusementEvent. It is not split by family.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AmusementEventNotic, OnAmusementEvent);
		// Invitation code binding, inviter info and inviter reward each have a Suc and a Fail
		// type, giving six registrations for three operations.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_BindInvitationCodeSuc, OnBindInvitationInfoSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_BindInvitationCodeFail, OnBindInvitationInfoFail);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, OnGetInvitationInfoSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetInvitationInviterInfoFail, OnGetInvitationInfoFail);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc, OnGetInvitationRewardSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetInvitationInviterRewardFail, OnGetInvitationRewardFail);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpgradeInstanller, OnUpgradeInstanller);
		// MSG_S2C_DanceGroupInfo goes to OnGetMyDanceGroupInfo, while the similarly named
		// MSG_S2C_SendDanceGroupInfo earlier goes to GetMyDanceGroup. The two types have different
		// handlers.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupInfo, OnGetMyDanceGroupInfo);
		// Select and unlock results for Tuanhui each reach their own handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, OnSelectDanceGroupTuanhui);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, OnUnlockDanceGroupTuanhui);
		// The activity star group has a get-info result, an add-power result and an add-power
		// notify. The result and the notify are separate types with separate handlers.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult, OnDanceGroupActivityStarGetInfo);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult, OnDanceGroupAcitivityAddPower);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify, DanceGroupActivityAddPowerNotify);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
		// Records come as a full get result and as an add notify, handled apart, followed by a
		// change-day notify.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult, DanceGroupGetRecordsResult);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify, DanceGroupAddRecordsNotify);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_DanceGroupChangeDayNotify, DanceGroupChangeDayNotify);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetFresherAllSignReward, OnFresherAllSignReward);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AntiAddictionTip, OnAntiAddictionTip);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_PushRatingNotification, OnGetRatingNotification);
		// UC VIP status and detail each have Suc and Fail types, but the reward gain has only its
		// Suc type registered here.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, OnGetUCVIPStateSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc, OnGetUCVIPDetailSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GainUCVIPRewardSuc, OnGetUCVIPExpRewardSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail, OnGetUCVIPStateFail);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail, OnGetUCVIPDetailFail);
		// Besides the Suc and Fail pair, recompense has a sync type with its own handler,
		// OnSyncRecompenstateData.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetRecompenstateSuc, OnGetRecompenstateRes);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SyncRecompenstateData, OnSyncRecompenstateData);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetRecompenstateFail, OnGetRecompenstateFail);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ChangeRoomColor, OnChangeRoomColorSuc);
		// Role name change results arrive under the New type and go to OnChangeName. The dance
		// group name change result earlier uses OnChangeNameRes.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ChangeRoleNameResultNew, OnChangeName);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RechargeRewardsEnableSuc, OnRechargeRewardEnableSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc, OnRechargeRewardsRulesSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);
		// First payment has a state change type and a reward result type here, in addition to
		// FinishedFirstPayment near the top of this list. Each has its own handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_FirstPaymentStateChange, OnFirstPaymentStateChange);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, OnGetFirstRechargeRewards);
		// Buffs come as one type for all buffs and one for unapplying, each with its own handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetAllBuff, OnGetAllBuff);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UnApplyBuff, OnUnApplyBuff);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetStarRewardSuc, OnGetStarRewardSuc);
		// This lantern reward is routed to MainLogic, as are most lantern types from here to the
		// lantern room group.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RubLanternSuc, OnRubLanternRewardSuc);
		// Crystal purchase success and crystal recovery are separate types with separate handlers.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_BuyCrystalSuc, OnBuyCrystalSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_CrystalRecover, OnCrystalRecover);
		// Zone info, stage info, stage entry and lantern stage end each route to a separate
		// MainLogic handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SendZoneStageInfo, OnGetZoneStageInfo);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_EnterStageSuc, OnEnterStageSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_LanternStageEnd, OnLanternStageEnd);
		// Receiving a lantern request and a failed answer are routed here. No success type for
		// answering is registered in this method.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetLanternRequest, OnGetLanternRequest);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AnswerLanternRequestFail, OnAnswerLanternRequestFail);
		// A refresh of my lantern rank and the rank list response are separate types with separate
		// handlers.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RefreshMyLanternRank, OnRefreshMyLanternRank);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestLanternRankListRes, OnGetMyLanternRank);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetLanternBaseInfoResult, OnGetLanternBaseInfo);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GiveVitToFriendNotice, OnGetLanternNewVitNotice);
		// A successful stage purchase is sent to OnSkipStageSuc.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_BuyStageSuc, OnSkipStageSuc);
		// Main and themed stage lists have their own response types and handlers.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestMainStageListRes, OnGetMainStageList);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RequestThemedStageListRes, OnGetThemedStageList);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RefreshFriendInviteInfo, OnRefreshFriendInviteInfo);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ExchangePieceRewardSuc, OnExchangePieceRewardSuc);
		// Lantern room creation, match preparation and room quit follow. The creation and quit
		// successes each have their own handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_CreateLanternRoomSuc, OnCreateLanternRoomSuc);
		// The prepare-match message is handled by OnApplyLanternMatch.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_PrepareLanternMatch, OnApplyLanternMatch);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_QuitLanternRoomSuc, OnQuitLanternRoom);
		// Both the single-player and the many-player lantern quit messages share
		// OnQuitLanternPlayer. That handler must cope with either form.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_QuitLanternPlayer, OnQuitLanternPlayer);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_QuitLanternMany, OnQuitLanternPlayer);
		// Cooldown data arrives as a full get and as an update, each with its own handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetCoolDown, OnGetCoolDown);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_UpdateCoolDown, OnUpdateCoolDown);
		// Player settings come as a send type and an option success type, handled apart.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SendPlayerSetting, OnGetPlayerSettingSuc);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_OptionSettingSuc, OnOptionSettingSuc);
		// There are three social share types: plain, activity, and the can-share-first notice,
		// which goes to OnActivitySocialShareFirst.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SocialShare, OnSocialShare);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ActivitySocialShare, OnActivitySocialShare);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_CanSocialShareFirst, OnActivitySocialShareFirst);
		// Currency list, charge device validation and quota recharge each reach their own handler.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_AllowCurrencyList, OnGetAllowCurrencyList);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_ValidChargeDevice, OnValidChargeDevice);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_QuotaRecharge, OnRefreshQuota);
		// Player download progress and level refresh have one handler each.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_PlayerDownloading, OnPlayerDownLoadProgress);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_RefreshLevel, OnRefreshLevel);
		// Switching to room time and to normal room time are separate begin types with their own
		// handlers.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SwitchToRoomTimeBegin, OnSwitchToRoomTimeBegin);
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_SwitchToNormalRoomTimeBegin, OnSwitchToNormalRoomTimeBegin);
		// Group amusement room creation is also routed to the enter handler, matching the
		// normal-room case. It is registered here, away from the other GroupAmuse types.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GroupAmuse_CreateRoomSuc, OnEnterAmusementRoomCatWalk);
		// The tourist reward success message is shown through ShowBindUserReward.
		base.NetObserver.AddNetMsgProcessor(Client.Network.GameMsgType.MSG_S2C_GetTouristRewardSuc, ShowBindUserReward);
	}
}
