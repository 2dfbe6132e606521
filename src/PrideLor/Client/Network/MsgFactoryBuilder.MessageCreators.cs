/*
 * Registers message creators with MsgFactory: BuilderFactory hands it one creator and one
 * GameMsgType id per call, grouped loosely by game feature. Control runs straight down the method
 * with no branches, loops or fields of its own, so its whole effect is the sequence of
 * AddProductLine calls in the order written. Creators come in two shapes, a class's own static
 * CreateMsg or the generic CreateInstance<T>.Create, and both are passed by reference rather than
 * called, so no message object is built while registering. Most pairs use S2C-named classes and
 * ids, but some C2S-named classes are paired with C2S-named ids too. The using directives bring
 * the feature namespaces into scope for the class names below.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network.MsgBox;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Guide;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.HeartBeat;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Mail;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.Ranking;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Network.NewGuide;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Network.HorseRaceLamp;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.PlayMakerExtend;
using PrideLor.Client.Network.AntiAddictionTip;
using PrideLor.Client.Network.Share;
using PrideLor.Client.Network.MonthCard;
using PrideLor.Client.Network.Currency;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Handbook;
using PrideLor.Client.Network.RedEnvelope;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network.Intimacy;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.Pose;
using PrideLor.Client.Network.Visitor;
using PrideLor.Client.Network.OneYuan;
using PrideLor.Client.Network.LoveFund;
using PrideLor.Client.Network.LuckyToFlip;
using PrideLor.Client.Network.RedPacket;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Network.BusinessCard;
using PrideLor.Client.Network.StarMentor;
using PrideLor.Client.Network.Studio;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network.CatTreasure;

namespace PrideLor.Client.Network
{
	public partial class MsgFactoryBuilder
	{
		/// <summary>
		/// 构建消息工厂
		/// </summary>
		public static void BuilderFactory()
		{
			// BuilderFactory is static and takes no arguments, so it is called on the class itself
			// and reports nothing back; every statement is a separate registration with the
			// creator first and the id second. A class and its id are linked only by sitting in
			// the same call, not by spelling, so the two names can differ, and several pairs below
			// show that. To add a message, add one such call in its group, naming the id exactly
			// as GameMsgType declares it.
			MsgFactory.AddProductLine(GameMsg_S2C_AccountNotActive.CreateMsg, GameMsgType.MSG_ACCOUNT_NotActivated);
			// The check-activation result class drops the word "Result" that the id keeps, so a
			// search by the id name alone will not lead to GameMsg_S2C_CheckActiveRes.
			MsgFactory.AddProductLine(GameMsg_S2C_CheckActiveRes.CreateMsg, GameMsgType.MSG_ACCOUNT_CheckActivateResult);
			// The id is spelled MSG_ACCOUNT_QuickCreateAccooutResult as it stands in GameMsgType,
			// so a search for a differently spelled name will not find it. Only the exact spelling
			// compiles here.
			MsgFactory.AddProductLine(GameMsg_QuickCreateAccountRes.CreateMsg, GameMsgType.MSG_ACCOUNT_QuickCreateAccooutResult);

			//公告
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateAnnouncement.CreateMsg, GameMsgType.MSG_S2C_UpdateAnnouncement);
			// The class and id share the spelling "Annoucement", unlike the line above that uses
			// "Announcement"; the two are separate ids with separate creators.
			MsgFactory.AddProductLine(GameMsg_S2C_AnnoucementUpdated.CreateMsg, GameMsgType.MSG_S2C_AnnoucementUpdated);

			//奖品相关
			MsgFactory.AddProductLine(GameMsg_S2C_ItemAwardSuc.CreateMsg, GameMsgType.MSG_S2C_ItemAwardSuc);
			// Award success and failure are separate ids with separate classes, so each outcome
			// needs its own registration rather than one class carrying a status.
			MsgFactory.AddProductLine(GameMsg_S2C_ItemAwardFail.CreateMsg, GameMsgType.MSG_S2C_ItemAwardFail);

			//聊天相关
			MsgFactory.AddProductLine(GameMsg_S2C_Chat.CreateMsg, GameMsgType.MSG_S2C_CHAT);
			// The class name says Private2Self while the id says PRIVTOSELF; a search for the one
			// will not turn up the other, so trace this pair by the line itself.
			MsgFactory.AddProductLine(GameMsg_S2C_Chat_Private2Self.CreateMsg, GameMsgType.MSG_S2C_CHAT_PRIVTOSELF);
			// The class is named AutoSpeechResponse but is registered for
			// MSG_S2C_AutoChatResponse, so code that handles auto-chat replies finds its creator
			// under the chat id, not under a speech id.
			MsgFactory.AddProductLine(GameMsg_S2C_AutoSpeechResponse.CreateMsg, GameMsgType.MSG_S2C_AutoChatResponse);
			// The sync id is the one for auto-chat state; it stays distinct from the response id
			// on the line above, and each id has one creator registered here.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncAutoChatInfo.CreateMsg, GameMsgType.MSG_S2C_SyncAutoChatInfo);
			// Chat-skin change and chat-skin status sync use two ids; keeping both registered is
			// what lets either id be paired with its own class.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeChatSkin.CreateMsg, GameMsgType.MSG_S2C_ChangeChatSkin);
			MsgFactory.AddProductLine(GameMsg_S2C_SyncChatSkinStatus.CreateMsg, GameMsgType.MSG_S2C_SyncChatSkinStatus);
			// First use of the generic creator form: CreateInstance<T>.Create is referenced, not
			// called, just like the CreateMsg method groups. The class GameMSG_S2C_SyncChatKeyword
			// is paired with MSG_S2C_SendChatQuestInfo, so the id and class names differ.
			MsgFactory.AddProductLine(CreateInstance<GameMSG_S2C_SyncChatKeyword>.Create, GameMsgType.MSG_S2C_SendChatQuestInfo);


			//创建角色
			MsgFactory.AddProductLine(GameMsg_S2C_CreateRoleSuc.CreateMsg, GameMsgType.MSG_S2C_CreateRoleSuc);
			// Role creation has paired success and failure ids; the failure class is registered
			// separately, so neither outcome depends on the other's registration.
			MsgFactory.AddProductLine(GameMsg_S2C_CreateRoleFail.CreateMsg, GameMsgType.MSG_S2C_CreateRoleFail);

			//充值
			MsgFactory.AddProductLine(GameMsg_S2C_FinishedFirstPayment.CreateMsg, GameMsgType.MSG_S2C_FinishedFirstPayment);
			// First-payment reward result uses its own id, separate from the "finished first
			// payment" id above; both must stay registered for both kinds of message to get
			// creators.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFirstPaymentRewardsRes.CreateMsg, GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes);
			// State change of the first payment is a third id in this group; the three
			// first-payment ids are independent pairs, not a sequence the code enforces.
			MsgFactory.AddProductLine(GameMsg_S2C_FirstPaymentStateChange.CreateMsg, GameMsgType.MSG_S2C_FirstPaymentStateChange);
			// Class names here start GameMSG_ rather than GameMsg_; C# identifiers are
			// case-sensitive, so the exact casing must be used when referring to these classes.
			MsgFactory.AddProductLine(GameMSG_S2C_QuotaRecharge.CreateMsg, GameMsgType.MSG_S2C_QuotaRecharge);
			// The recharge-reward-finished class also uses the GameMSG_ casing; it is a different
			// identifier from any GameMsg_ spelling of the same words.
			MsgFactory.AddProductLine(GameMSG_S2C_SendRechargeRewardFinished.CreateMsg, GameMsgType.MSG_S2C_SendRechargeRewardFinished);

			//好友相关
			MsgFactory.AddProductLine(GameMsg_S2C_AddBlackFriendFail.CreateMsg, GameMsgType.MSG_S2C_AddBlackFriendFail);
			MsgFactory.AddProductLine(GameMsg_S2C_FriendApplication.CreateMsg, GameMsgType.MSG_S2C_FriendApplication);
			// The class is named SendFriendApplySuc but the id is MSG_S2C_FriendApplicationSuc, so
			// search by one name will not find the other.
			MsgFactory.AddProductLine(GameMsg_S2C_SendFriendApplySuc.CreateMsg, GameMsgType.MSG_S2C_FriendApplicationSuc);
			// Same naming split as the line above, for the failure case: SendFriendApplyFail goes
			// with MSG_S2C_FriendApplicationFail.
			MsgFactory.AddProductLine(GameMsg_S2C_SendFriendApplyFail.CreateMsg, GameMsgType.MSG_S2C_FriendApplicationFail);
			// The class GameMsg_S2C_GetFrindInfoListResult (spelled "Frind") is paired with
			// MSG_S2C_GetFriendOnlineInfoReuslt (spelled "Reuslt"); both spellings are as
			// declared, and only these exact forms compile.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFrindInfoListResult.CreateMsg, GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt);
			MsgFactory.AddProductLine(GameMsg_S2C_AcceptApplicationSuc.CreateMsg, GameMsgType.MSG_S2C_AcceptApplicationSuc);
			MsgFactory.AddProductLine(GameMsg_S2C_AcceptApplicationFail.CreateMsg, GameMsgType.MSG_S2C_AcceptApplicationFail);
			// The class spells "Applicaion" while the id spells "Application"; the pair is linked
			// only by this call.
			MsgFactory.AddProductLine(GameMsg_S2C_RefuseApplicaionSuc.CreateMsg, GameMsgType.MSG_S2C_RefuseApplicationSuc);
			MsgFactory.AddProductLine(GameMsg_S2C_RemoveFriendSuc.CreateMsg, GameMsgType.MSG_S2C_RemoveFriendSuc);
			MsgFactory.AddProductLine(GameMsg_S2C_RemoveFriendFail.CreateMsg, GameMsgType.MSG_S2C_RemoveFriendFail);
			// Refuse-application failure sits apart from its success line a few lines above, after
			// the remove-friend pair; order within the method does not pair ids, each call stands
			// alone.
			MsgFactory.AddProductLine(GameMsg_S2C_RefuseApplicaionFail.CreateMsg, GameMsgType.MSG_S2C_RefuseApplicationFail);
			MsgFactory.AddProductLine(GameMsg_S2C_AddBlackListSuc.CreateMsg, GameMsgType.MSG_S2C_AddBlackListSuc);
			MsgFactory.AddProductLine(GameMsg_S2C_AddBlackListFail.CreateMsg, GameMsgType.MSG_S2C_AddBlackListFail);
			MsgFactory.AddProductLine(GameMsg_S2C_RemoveBlackListSuc.CreateMsg, GameMsgType.MSG_S2C_RemoveBlackListSuc);
			MsgFactory.AddProductLine(GameMsg_S2C_RemoveBlackListFail.CreateMsg, GameMsgType.MSG_S2C_RemoveBlackListFail);
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateFriendInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateFriendInfo);
			MsgFactory.AddProductLine(GameMsg_S2C_FindPlayerResult.CreateMsg, GameMsgType.MSG_S2C_FindPlayerResult);
			MsgFactory.AddProductLine(GameMsg_S2C_FindPlayerFail.CreateMsg, GameMsgType.MSG_S2C_FindPlayerFail);
			// The class is NotifyHasBeenAccepted and the id is MSG_S2C_NotityHasBeenAccepted,
			// spelled "Notity" as it stands.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyHasBeenAccepted.CreateMsg, GameMsgType.MSG_S2C_NotityHasBeenAccepted);
			// The class GameMsg_S2C_AskPlayInfo is registered for MSG_S2C_GetRoleInfo, so the
			// role-info id's creator is found under this class, not under a name mentioning role
			// info.
			MsgFactory.AddProductLine(GameMsg_S2C_AskPlayInfo.CreateMsg, GameMsgType.MSG_S2C_GetRoleInfo);
			MsgFactory.AddProductLine(GameMsg_S2C_SendFriendDesireSec.CreateMsg, GameMsgType.MSG_S2C_SendFriendDesireSec);
			MsgFactory.AddProductLine(GameMsg_S2C_SendFriendDesireFail.CreateMsg, GameMsgType.MSG_S2C_SendFriendDesireFail);
			MsgFactory.AddProductLine(GameMsg_S2C_HasBeenRemovedFriend.CreateMsg, GameMsgType.MSG_S2C_HasBeenRemovedFriend);
			MsgFactory.AddProductLine(GameMsg_S2C_HasBeenRemovedBlackList.CreateMsg, GameMsgType.MSG_S2C_HasBeenRemovedBlackList);
			// The class names say OnlineInfo while the ids say PlayerInfo; this line and the next
			// pair temp-list success and failure with the ids MSG_S2C_GetTempListPlayerInfoSuc and
			// ...Fail.
			MsgFactory.AddProductLine(GameMsg_S2C_GetTempListPlayerOnlineInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc);
			MsgFactory.AddProductLine(GameMsg_S2C_GetTempListPlayerOnlineInfoFail.CreateMsg, GameMsgType.MSG_S2C_GetTempListPlayerInfoFail);
			MsgFactory.AddProductLine(GameMsg_S2C_GetBlackListOnlineInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc);
			// The failure class is spelled GetBlackOnlineInfoFai, while the id is
			// MSG_S2C_GetBlackListOnlineInfoFail; the spellings differ and only this line ties
			// them together.
			MsgFactory.AddProductLine(GameMsg_S2C_GetBlackOnlineInfoFai.CreateMsg, GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail);

			//基因
			MsgFactory.AddProductLine(GameMsg_S2C_AddGene.CreateMsg, GameMsgType.MSG_S2C_AddGeneNew);
			// Gene classes have no "New" suffix, but their ids do (MSG_S2C_AddGeneNew, DelGeneNew,
			// ResetGeneNew), so the class names alone do not match the id names.
			MsgFactory.AddProductLine(GameMsg_S2C_DelGene.CreateMsg, GameMsgType.MSG_S2C_DelGeneNew);
			MsgFactory.AddProductLine(GameMsg_S2C_ResetGene.CreateMsg, GameMsgType.MSG_S2C_ResetGeneNew);

			//物品相关
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshCollectCount.CreateMsg, GameMsgType.MSG_S2C_RefreshCollectCount);
			// Brilliant refresh has its own id, separate from the collect-count refresh above.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshBrilliant.CreateMsg, GameMsgType.MSG_S2C_RefreshBrilliant);
			// Serialized item info uses its own id and class, separate from the refresh ids in the
			// next group.
			MsgFactory.AddProductLine(GameMsg_S2C_SerializeItemInfo.CreateMsg, GameMsgType.MSG_S2C_SerializeItemInfo);
			// The heartbeat request pairs a class with no S2C or C2S prefix with an MSG_ACCOUNT_
			// id; it sits in the item group, but the group comment does not change what is
			// registered.
			MsgFactory.AddProductLine(GameMsg_HeartBeatRequest.CreateMsg, GameMsgType.MSG_ACCOUNT_HeartBeatRequest);

			//物品相关
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshItem.CreateMsg, GameMsgType.MSG_S2C_RefreshItem);
			// Batch item refresh is a separate id from the single refresh above it, so each form
			// of refresh message has its own class.
			MsgFactory.AddProductLine(GameMsg_S2C_BatchRefreshItem.CreateMsg, GameMsgType.MSG_S2C_BatchRefreshItem);
			// Use-item failure is registered on its own; the success path of using an item has no
			// id registered in this group.
			MsgFactory.AddProductLine(GameMsg_S2C_UseItemFailed.CreateMsg, GameMsgType.MSG_S2C_UseItemFailed);
			// The class GameMsg_S2C_RefreshItemForOther is paired with
			// MSG_S2C_RefreshItemForOtherNew; the "New" suffix exists only in the id name.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshItemForOther.CreateMsg, GameMsgType.MSG_S2C_RefreshItemForOtherNew);
			// A C2S-named class is registered here with a C2S-named id, so this factory is given
			// creators for outgoing-named messages as well as incoming ones.
			MsgFactory.AddProductLine(GameMsg_C2S_UseItem.CreateMsg, GameMsgType.MSG_C2S_UseItem);
			// ChangeEquip has a C2S class and an S2C class with matching base names; each
			// direction has its own class and its own id, as this line and the next show.
			MsgFactory.AddProductLine(GameMsg_C2S_ChangeEquip.CreateMsg, GameMsgType.MSG_C2S_ChangeEquipItem);
			// The S2C side of the equip change; its id is MSG_S2C_ChangeEquipItem while the class
			// omits "Item", so the class name is not a complete search key.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeEquip.CreateMsg, GameMsgType.MSG_S2C_ChangeEquipItem);
			// Item removal has only its C2S-named pair in this group.
			MsgFactory.AddProductLine(GameMsg_C2S_ItemRemove.CreateMsg, GameMsgType.MSG_C2S_ItemRemove);
			// Item column has C2S and S2C classes on this line and the next, again one class per
			// direction and id.
			MsgFactory.AddProductLine(GameMsg_C2S_ItemColumn.CreateMsg, GameMsgType.MSG_C2S_ItemColumn);
			// S2C side of the item column pair; without it, only the C2S-named id of the two would
			// have a creator here.
			MsgFactory.AddProductLine(GameMsg_S2C_ItemColumn.CreateMsg, GameMsgType.MSG_S2C_ItemColumn);
			// Money, points, bound points, experience, change, level and hot refreshes each use a
			// separate id, so each refreshed value has its own class rather than a shared one.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshMoney.CreateMsg, GameMsgType.MSG_S2C_RefreshMoney);
			// Points refresh; the bound-points refresh just after it is a separate id and class.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshPt.CreateMsg, GameMsgType.MSG_S2C_RefreshPt);
			//新增绑定元宝信息
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshPtBind.CreateMsg, GameMsgType.MSG_S2C_RefreshPtBind);
			// Experience refresh follows the bound-points pair; order among these refresh lines
			// carries no meaning, each call is independent.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshExp.CreateMsg, GameMsgType.MSG_S2C_RefreshExp);
			// A separate refresh id, distinct from the money and points refreshes above.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshChange.CreateMsg, GameMsgType.MSG_S2C_RefreshChange);
			// Level refresh has its own id and class, unrelated to the experience refresh
			// registration.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshLevel.CreateMsg, GameMsgType.MSG_S2C_RefreshLevel);
			// Last of the refresh ids in this group; each of these ids needs its own line to have
			// a creator.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshHot.CreateMsg, GameMsgType.MSG_S2C_RefreshHot);

			//房间孔明灯
			MsgFactory.AddProductLine(GameMsg_S2C_GetRoomListRes.CreateMsg, GameMsgType.MSG_S2C_GetRoomListRes);
			// Room creation success and failure use two ids and two classes.
			MsgFactory.AddProductLine(GameMsg_S2C_CreateRoomSuc.CreateMsg, GameMsgType.MSG_S2C_CreateRoomSuc);
			// Failure counterpart of the room-creation line above; its class is independent of the
			// success class.
			MsgFactory.AddProductLine(GameMsg_S2C_CreateRoomFail.CreateMsg, GameMsgType.MSG_S2C_CreateRoomFail);
			// Enter-room failure is registered here; no enter-room success id appears in this
			// group.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterRoomFail);
			// Prepare-match message for rooms, with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_PrepareMatch.CreateMsg, GameMsgType.MSG_S2C_PrepareMatch);
			// Invitee failure and invitee notice are two different ids on this line and the next.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteeFail.CreateMsg, GameMsgType.MSG_S2C_InviteeFail);
			// Notice counterpart to the invitee failure line above.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteeNotice.CreateMsg, GameMsgType.MSG_S2C_InviteeNotice);
			// The class spells RoomRequriePwd while the id spells MSG_S2C_RoomRequirePwd; the pair
			// is tied only by this call.
			MsgFactory.AddProductLine(GameMsg_S2C_RoomRequriePwd.CreateMsg, GameMsgType.MSG_S2C_RoomRequirePwd);

			//账号	
			MsgFactory.AddProductLine(GameMsg_LoginResult.CreateMsg, GameMsgType.MSG_ACCOUNT_LoginResult);
			// The class ends in Res while the id ends in Result; account creation result and the
			// role-creation request below are separate ids.
			MsgFactory.AddProductLine(GameMsg_S2C_CreateAccountRes.CreateMsg, GameMsgType.MSG_ACCOUNT_CreateAccountResult);
			// The require-create-role id is registered in the account group although its id uses
			// the MSG_S2C_ prefix, not MSG_ACCOUNT_.
			MsgFactory.AddProductLine(GameMsg_S2C_RequireCreateRole.CreateMsg, GameMsgType.MSG_S2C_RequireCreateRole);

			//邮件
			MsgFactory.AddProductLine(GameMsg_C2S_GetMailBox.CreateMsg, GameMsgType.MSG_C2S_GETMAILBOX);
			// Mail ids come in C2S and S2C pairs with matching upper-case names; each direction
			// has its own class and its own call.
			MsgFactory.AddProductLine(GameMsg_S2C_GetMailBox.CreateMsg, GameMsgType.MSG_S2C_GETMAILBOX);
			// C2S-named mail info request; its S2C result follows on the next line.
			MsgFactory.AddProductLine(GameMsg_C2S_GetMailInfo.CreateMsg, GameMsgType.MSG_C2S_GETMAILINFO);
			// S2C mail info; the id name is upper-case like the rest of this mail block.
			MsgFactory.AddProductLine(GameMsg_S2C_GetMailInfo.CreateMsg, GameMsgType.MSG_S2C_GETMAILINFO);
			// Send-mail request class, paired with the C2S send-mail id.
			MsgFactory.AddProductLine(GameMsg_C2S_SendMail.CreateMsg, GameMsgType.MSG_C2S_SENDMAIL);
			// Send-mail result class for the S2C send-mail id.
			MsgFactory.AddProductLine(GameMsg_S2C_SendMail.CreateMsg, GameMsgType.MSG_S2C_SENDMAIL);
			// Delete-mail request class with its C2S id.
			MsgFactory.AddProductLine(GameMsg_C2S_DeleteMail.CreateMsg, GameMsgType.MSG_C2S_DELETEMAIL);
			// Delete-mail result with its S2C id.
			MsgFactory.AddProductLine(GameMsg_S2C_DeleteMail.CreateMsg, GameMsgType.MSG_S2C_DELETEMAIL);
			// Get-mail-item request class with its C2S id.
			MsgFactory.AddProductLine(GameMsg_C2S_GetMailItem.CreateMsg, GameMsgType.MSG_C2S_GETMAILITEM);
			// Get-mail-item result with its S2C id.
			MsgFactory.AddProductLine(GameMsg_S2C_GetMailItem.CreateMsg, GameMsgType.MSG_S2C_GETMAILITEM);
			// Receive-mail notice has only an S2C id here, no C2S counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_ReceiveMail.CreateMsg, GameMsgType.MSG_S2C_RECEIVEMAIL);
			// Unread-mail notice, S2C only.
			MsgFactory.AddProductLine(GameMsg_S2C_UnReadMail.CreateMsg, GameMsgType.MSG_S2C_UNREADMAIL);
			// These two ids start Msg_S2C_ rather than MSG_S2C_; the identifier must be written
			// with that exact casing.
			MsgFactory.AddProductLine(GameMsg_S2C_ReceiveStrangerMailFlag.CreateMsg, GameMsgType.Msg_S2C_ReceiveStrangerMailFlag);
			// Set-stranger-mail flag uses the same Msg_ casing as the line above.
			MsgFactory.AddProductLine(GameMsg_S2C_SetStrangerMailFlag.CreateMsg, GameMsgType.Msg_S2C_SetStrangerMailFlag);

			// The one-key mail item messages use the generic CreateInstance form for both the
			// C2S-named and the S2C-named class.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_C2S_AKeyToGetMailItem>.Create, GameMsgType.MSG_C2S_AKEYTOGETMAILITEM);
			// S2C side of the one-key mail pair, also through CreateInstance<T>.Create.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_AKeyToGetMailItem>.Create, GameMsgType.MSG_S2C_AKEYTOGETMAILITEM);

			//商城
			MsgFactory.AddProductLine(GameMsg_C2S_MallGoodsInfo.CreateMsg, GameMsgType.MSG_C2S_MALL_GETGOODS);
			// The goods-info classes share a base name; the C2S one above is paired with
			// MSG_C2S_MALL_GETGOODS and this S2C one with MSG_S2C_MALL_GETGOODSRESULT.
			MsgFactory.AddProductLine(GameMsg_S2C_MallGoodsInfo.CreateMsg, GameMsgType.MSG_S2C_MALL_GETGOODSRESULT);
			// All-goods info uses a mixed-case id, MSG_S2C_MALL_AllGoodsInfo, unlike the
			// upper-case mall ids around it.
			MsgFactory.AddProductLine(GameMsg_S2C_AllMallGoodsInfo.CreateMsg, GameMsgType.MSG_S2C_MALL_AllGoodsInfo);
			// Mall refresh-info result has its own id, separate from the all-goods id above.
			MsgFactory.AddProductLine(GameMsg_S2C_MALLAction_RefreshInfoRes.CreateMsg, GameMsgType.MSG_S2C_MALLAction_RefreshInfoRes);
			// Some-goods request class with the C2S id.
			MsgFactory.AddProductLine(GameMsg_C2S_MallSomeGoods.CreateMsg, GameMsgType.MSG_C2S_MALL_GETSOMEGOODS);
			// Some-goods result; the class ends in Result, as does its id.
			MsgFactory.AddProductLine(GameMsg_S2C_MallSomeGoodsResult.CreateMsg, GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT);
			// Mall buy request with its C2S id.
			MsgFactory.AddProductLine(GameMsg_C2S_MallBuy.CreateMsg, GameMsgType.MSG_C2S_MALL_BUY);
			// The result class is named GameMsg_S2C_MallMallBuyResult, with "Mall" twice, paired
			// with MSG_S2C_MALL_BUYRESULT.
			MsgFactory.AddProductLine(GameMsg_S2C_MallMallBuyResult.CreateMsg, GameMsgType.MSG_S2C_MALL_BUYRESULT);
			// Mall send request with its C2S id.
			MsgFactory.AddProductLine(GameMsg_C2S_MallSend.CreateMsg, GameMsgType.MSG_C2S_MALL_SEND);
			// Send result class also repeats "Mall" in its name.
			MsgFactory.AddProductLine(GameMsg_S2C_MallMallSendResult.CreateMsg, GameMsgType.MSG_S2C_MALL_SENDRESULT);
			// Renew request class is MallRenewItem while the id is MSG_C2S_MALL_RENEW.
			MsgFactory.AddProductLine(GameMsg_C2S_MallRenewItem.CreateMsg, GameMsgType.MSG_C2S_MALL_RENEW);
			// Renew result with its S2C id.
			MsgFactory.AddProductLine(GameMsg_S2C_MallRenewResult.CreateMsg, GameMsgType.MSG_S2C_MALL_RENEWRESULT);
			// Ask-for request with its C2S id.
			MsgFactory.AddProductLine(GameMsg_C2S_MallAskFor.CreateMsg, GameMsgType.MSG_C2S_MALL_ASKFOR);
			// Ask-for result class repeats "Mall" in its name.
			MsgFactory.AddProductLine(GameMsg_S2C_MallMallAskForResult.CreateMsg, GameMsgType.MSG_S2C_MALL_ASKFORRESULT);
			// The be-asked class is MallMallBeAskedFor while the id is MSG_S2C_MALL_BEASKED.
			MsgFactory.AddProductLine(GameMsg_S2C_MallMallBeAskedFor.CreateMsg, GameMsgType.MSG_S2C_MALL_BEASKED);
			// Desire request with its C2S id.
			MsgFactory.AddProductLine(GameMsg_C2S_MallDesire.CreateMsg, GameMsgType.MSG_C2S_MALL_DESIRE);
			// Desire result with its S2C id.
			MsgFactory.AddProductLine(GameMsg_S2C_MallDesireResult.CreateMsg, GameMsgType.MSG_S2C_MALL_DESIRERESULT);
			// The remove-desire failure class, GameMsg_S2C_RemoveDesireItemFail, is paired with
			// MSG_S2C_MALL_REMOVE_DESIRE_FAIL; the id carries the MALL_ prefix that the class
			// omits.
			MsgFactory.AddProductLine(GameMsg_S2C_RemoveDesireItemFail.CreateMsg, GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL);

			//玩家
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleName.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleNameResultNew);
			// The signature class drops Res and the role-name class above drops ResultNew, both
			// present only in their ids.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeSignature.CreateMsg, GameMsgType.MSG_S2C_ChangeSignatureRes);

			//秘书任务
			MsgFactory.AddProductLine(GameMsg_S2C_GetQuestList.CreateMsg, GameMsgType.MSG_S2C_GetQuestListResult);
			// Quest accept result; quest list, accept, reward and state messages each have their
			// own ids in this group.
			MsgFactory.AddProductLine(GameMsg_S2C_AcceptQuestResult.CreateMsg, GameMsgType.MSG_S2C_AcceptQuestResult);
			// Quest reward result, separate from the accept result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetQuestRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetQuestRewardResult);
			// The class says QuestStateChange while the id says MSG_S2C_QuestStateChanged.
			MsgFactory.AddProductLine(GameMsg_S2C_QuestStateChange.CreateMsg, GameMsgType.MSG_S2C_QuestStateChanged);
			// Static quest bin data has its own id; a second id for new static bin data is
			// registered further down, after the VIP group.
			MsgFactory.AddProductLine(GameMsg_S2C_SendQuestStaticBinData.CreateMsg, GameMsgType.MSG_S2C_SendQuestStaticBinData);
			// Unrewarded quest notice with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_UnRewardQuest.CreateMsg, GameMsgType.MSG_S2C_UnRewardQuest);
			// Quest state result, separate from the state-changed id above.
			MsgFactory.AddProductLine(GameMsg_S2C_GetQuestStateRes.CreateMsg, GameMsgType.MSG_S2C_GetQuestStateRes);
			// Push-function and push-new-function are separate ids on this line and two lines
			// down.
			MsgFactory.AddProductLine(GameMsg_S2C_PushFunction.CreateMsg, GameMsgType.MSG_S2C_PushFunction);
			// Push new quest, with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_PushNewQuest.CreateMsg, GameMsgType.MSG_S2C_PushNewQuest);
			// Push new function, separate from push-function two lines up.
			MsgFactory.AddProductLine(GameMsg_S2C_PushNewFunction.CreateMsg, GameMsgType.MSG_S2C_PushNewFunction);

			//房间
			MsgFactory.AddProductLine(GameMsg_S2C_PrepareRoom.CreateMsg, GameMsgType.MSG_S2C_PrepareRoom);
			// Room start success and failure ids.
			MsgFactory.AddProductLine(GameMsg_S2C_StartRoomSuc.CreateMsg, GameMsgType.MSG_S2C_StartRoomSuc);
			// Start-room failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_StartRoomFail.CreateMsg, GameMsgType.MSG_S2C_StartRoomFail);
			// End-room success has no failure counterpart registered.
			MsgFactory.AddProductLine(GameMsg_S2C_EndRoomSuc.CreateMsg, GameMsgType.MSG_S2C_EndRoomSuc);
            // Quit-room success; indentation differs from neighboring lines but the statement is
            // the same form.
            MsgFactory.AddProductLine(GameMsg_S2C_QuitRoomSuc.CreateMsg, GameMsgType.MSG_S2C_QuitRoomSuc);
			// Quit-room failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitRoomFail.CreateMsg, GameMsgType.MSG_S2C_QuitRoomFail);
			// Kick-player failure, with no success id in this group.
			MsgFactory.AddProductLine(GameMsg_S2C_KickPlayerFail.CreateMsg, GameMsgType.MSG_S2C_KickPlayerFail);
			// Player enter and quit notices, one id each.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterPlayer.CreateMsg, GameMsgType.MSG_S2C_EnterPlayer);
			// Quit notice for a single player; the next line covers several.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitPlayer.CreateMsg, GameMsgType.MSG_S2C_QuitPlayer);
			// Quit-many, a separate id from single-player quit.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitMany.CreateMsg, GameMsgType.MSG_S2C_QuitMany);
			// Invitee list success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetInviteeListSuc.CreateMsg, GameMsgType.MSG_S2C_GetInviteeListSuc);
			// Invitee list failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_GetInviteeListFail.CreateMsg, GameMsgType.MSG_S2C_GetInviteeListFail);
			// Invite-player success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_InvitePlayerSuc.CreateMsg, GameMsgType.MSG_S2C_InvitePlayerSuc);
			// Invite-player failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_InvitePlayerFail.CreateMsg, GameMsgType.MSG_S2C_InvitePlayerFail);
			// Room position state change success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomPosStateSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomPosStateSuc);
			// Failure counterpart of the position state change.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomPosStateFail.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomPosStateFail);
			// Room info change success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomInfoSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomInfoSuc);
			// Failure counterpart of room info change.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomInfoFail.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomInfoFail);
			// Music info change success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeMusicInfoSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeMusicInfoSuc);
			// Failure counterpart of music info change.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeMusicInfoFail.CreateMsg, GameMsgType.MSG_S2C_ChangeMusicInfoFail);
			// Role room type change success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleRoomTypeSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc);
			// Failure counterpart of room type change.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleRoomTypeFail.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleRoomTypeFail);
			// Role room state change success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleRoomStateSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc);
			// Failure counterpart of room state change.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoleRoomStateFail.CreateMsg, GameMsgType.MSG_S2C_ChangeRoleRoomStateFail);
            // Round mark sync, registered amid the success and failure pairs.
            MsgFactory.AddProductLine(GameMsg_S2C_SyncRoundMark.CreateMsg, GameMsgType.MSG_S2C_SyncRoundMark);
            // Effect state sync, a separate id.
            MsgFactory.AddProductLine(GameMsg_S2C_SyncEffectState.CreateMsg, GameMsgType.MSG_S2C_SyncEffectState);	
			// The class says PromoteRoomOwner while the id says PromoteRoomHost; this line and the
			// next follow that split.
			MsgFactory.AddProductLine(GameMsg_S2C_PromoteRoomOwnerSuc.CreateMsg,GameMsgType.MSG_S2C_PromoteRoomHostSuc);
			// Failure counterpart with the same Owner and Host naming split.
			MsgFactory.AddProductLine(GameMsg_S2C_PromoteRoomOwnerFail.CreateMsg, GameMsgType.MSG_S2C_PromoteRoomHostFail);
			// Loading progress for room start, with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_LoadingStartRoomProgress.CreateMsg, GameMsgType.MSG_S2C_LoadingStartRoomProgress);

			//签到
			MsgFactory.AddProductLine(GameMsg_S2C_GetCheckInInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetCheckInInfoResult);
			// Check-in success and failure ids.
			MsgFactory.AddProductLine(GameMsg_S2C_CheckInSuc.CreateMsg, GameMsgType.MSG_S2C_CheckInSuc);
			// Check-in failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_CheckInFail.CreateMsg, GameMsgType.MSG_S2C_CheckInFail);
			// The accumulate-reward class uses the GameMSG_ casing unlike its group neighbours.
			MsgFactory.AddProductLine(GameMSG_S2C_GetAccumulateRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetAccumulateRewardResult);

			//充值送豪礼
			MsgFactory.AddProductLine(GameMsg_S2C_GetLongActingRechargeInfo.CreateMsg, GameMsgType.MSG_S2C_GetLongActingRechargeInfo);
			// Recharge broadcast, failure and success are separate ids.
			MsgFactory.AddProductLine(GameMsg_S2C_GetLongActingRechargeBroadcast.CreateMsg, GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast);
			// Recharge failure for this group.
			MsgFactory.AddProductLine(GameMsg_S2C_GetLongActingRechargeFail.CreateMsg, GameMsgType.MSG_S2C_GetLongActingRechargeFail);
			// The class and id both spell "Sucess" with a single c.
			MsgFactory.AddProductLine(GameMsg_S2C_GetLongActingRechargeSucess.CreateMsg, GameMsgType.MSG_S2C_GetLongActingRechargeSucess);

			//服务器列表
			MsgFactory.AddProductLine(GameMsg_Account_S2C_GetGameServersInfoRes.CreateMsg, GameMsgType.MSG_Account_S2C_GetGameServersInfoRes);
			// Switch-line result sits in the server list group with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchLineRes.CreateMsg, GameMsgType.MSG_S2C_SwitchLineRes);

			//VIP
			MsgFactory.AddProductLine(GameMsg_S2C_GetDailyVIPRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetDailyVIPRewardResult);
			// The class GameMsg_S2C_GetYearVIPReward is paired with
			// MSG_S2C_GetYearlyVIPRewardResult; "Yearly" and "Result" appear only in the id.
			MsgFactory.AddProductLine(GameMsg_S2C_GetYearVIPReward.CreateMsg, GameMsgType.MSG_S2C_GetYearlyVIPRewardResult);
			// VIP info update, with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateVIPInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateVIPInfo);
			// Level-up reward class uses GameMSG_ casing.
			MsgFactory.AddProductLine(GameMSG_S2C_LevelUpReward.CreateMsg, GameMsgType.MSG_S2C_LevelUpReward);
			// VIP experience reward success, also GameMSG_ casing.
			MsgFactory.AddProductLine(GameMSG_S2C_GetVIPExpRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetVIPExpRewardSuc);
			// The class has no "New" suffix but the id MSG_S2C_NotifyRoleVIPInfoChangedNew does.
			MsgFactory.AddProductLine(GameMSG_S2C_NotifyRoleVIPInfoChanged.CreateMsg, GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew);
			// VIP purchase result id.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestBuyVipRes.CreateMsg, GameMsgType.MSG_S2C_RequestBuyVipRes);
			// Open-VIP source id.
			MsgFactory.AddProductLine(GameMsg_S2C_GetOpenVipFrom.CreateMsg, GameMsgType.MSG_S2C_GetOpenVipFrom);
			// Active VIP rule id.
			MsgFactory.AddProductLine(GameMsg_S2C_GetActiveVipRule.CreateMsg, GameMsgType.MSG_S2C_GetActiveVipRule);
			// VIP extra reward result id.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestVipExtraRewardRes.CreateMsg, GameMsgType.MSG_S2C_RequestVipExtraRewardRes);

			// New static quest bin data is registered here, outside the quest group, next to
			// nothing it depends on; its position does not change what it registers.
			MsgFactory.AddProductLine(GameMsg_S2C_SendQuestNewStaticBinData.CreateMsg, GameMsgType.MSG_S2C_SendQuestNewStaticBinData);

			//新手引导
			MsgFactory.AddProductLine(GameMsg_S2C_GuideStepRes.CreateMsg, GameMsgType.MSG_S2C_GuideStepRes);
			// Guide step result and unlock function data have separate ids.
			MsgFactory.AddProductLine(GameMsg_S2C_AllUnlockFuncdata.CreateMsg,GameMsgType.MSG_S2C_AllUnlockFuncdata);
			// Show unlocked function, with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_ShowUnlockFunc.CreateMsg, GameMsgType.MSG_S2C_ShowUnlockFunc);
			// Guide reward, with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_GetGuideReward.CreateMsg, GameMsgType.MSG_S2C_GetGuideReward);

			// The be-asked send request and its result sit here, outside the mall group, with
			// GameMSG_ class names.
			MsgFactory.AddProductLine(GameMSG_C2S_MALL_BEASKED_SEND.CreateMsg, GameMsgType.MSG_C2S_MALL_BEASKED_SEND);
			// S2C result for the be-asked send, also with GameMSG_ casing.
			MsgFactory.AddProductLine(GameMSG_S2C_MALL_BEASKED_SENDRESULT.CreateMsg, GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT);

			// The enter-mall class lacks the MALL_ part that the id MSG_S2C_MALL_EnterMallRes
			// carries.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterMallRes.CreateMsg, GameMsgType.MSG_S2C_MALL_EnterMallRes);

			//在线时长相关
			MsgFactory.AddProductLine(GameMsg_S2C_InTimeOnlineReward.CreateMsg, GameMsgType.MSG_S2C_InTimeOnlineReward);
			// Extra experience activity state update, separate from online reward ids.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateExtraExpActivityState.CreateMsg, GameMsgType.MSG_S2C_UpdateExtraExpActivityState);
			// Online reward success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetOnlineRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetOnlineRewardSuc);
			// Failure counterpart of the online reward.
			MsgFactory.AddProductLine(GameMsg_S2C_GetOnlineRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetOnlineRewardFail);
			// Online reward info update, separate from the get-reward ids.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateOnlineRewardInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateOnlineRewardInfo);

			//升级有礼
			MsgFactory.AddProductLine(GameMsg_S2C_LevelUpRewardInfo.CreateMsg, GameMsgType.MSG_S2C_GetLevelUpRewardInfoRes);

			//招财猫领取电消息，舞动全明星买家秀送礼互动
			MsgFactory.AddProductLine(GameMsg_S2C_SendGift.CreateMsg, GameMsgType.MSG_S2C_SendGift);
			// Gift info update, with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateGiftInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateGiftInfo);
			// Gift result, with its own id.
			MsgFactory.AddProductLine(GameMsg_S2C_GetGiftResult.CreateMsg, GameMsgType.MSG_S2C_GetGiftResult);


			// Player setting and option setting messages use GameMSG_ casing.
			MsgFactory.AddProductLine(GameMSG_S2C_SendPlayerSetting.CreateMsg, GameMsgType.MSG_S2C_SendPlayerSetting);
			// Option setting success.
			MsgFactory.AddProductLine(GameMSG_S2C_OptionSettingSuc.CreateMsg , GameMsgType.MSG_S2C_OptionSettingSuc);
			// Option setting failure.
			MsgFactory.AddProductLine(GameMSG_S2C_OptionSettingFail.CreateMsg , GameMsgType.MSG_S2C_OptionSettingFail);
            // Simulated box item, with its own id.
            MsgFactory.AddProductLine(GameMsg_S2C_SimulateBoxItem.CreateMsg, GameMsgType.MSG_S2C_SimulateBoxItem);

			//舞团
			MsgFactory.AddProductLine(GameMsg_S2C_CreateDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_CreateDanceGroupResult);
			// Enter-group request result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestEnterDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_RequestEnterDanceGroupResult);
			// Cancel enter-group request result.
			MsgFactory.AddProductLine(GameMsg_S2C_CancelRequestEnterDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult);
			// Enter-group success notice.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterDanceGroupSuccess.CreateMsg, GameMsgType.MSG_S2C_EnterDanceGroupSuccess);
            // Group info result, different from the send-info id below.
            MsgFactory.AddProductLine(GameMsg_S2C_GetDanceGroupInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetDanceGroupInfoResult);
			// Full group info send.
			MsgFactory.AddProductLine(GameMsg_S2C_SendDanceGroupInfo.CreateMsg, GameMsgType.MSG_S2C_SendDanceGroupInfo);
			// Simple group info send, separate from the full info id above.
			MsgFactory.AddProductLine(GameMsg_S2C_SendSimpleDanceGroupInfo.CreateMsg, GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo);
			// Group info by name result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetDanceGroupInfoByNameResult.CreateMsg, GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult);
			// Group info list send.
			MsgFactory.AddProductLine(GameMsg_S2C_SendDanceGroupInfoList.CreateMsg, GameMsgType.MSG_S2C_SendDanceGroupInfoList);
			// Exit group result.
			MsgFactory.AddProductLine(GameMsg_S2C_ExitDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_ExitDanceGroupResult);
			// Leader change result.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeDanceGroupLeaderResult.CreateMsg, GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult);
			// Dismiss result.
			MsgFactory.AddProductLine(GameMsg_S2C_DismissDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_DismissDanceGroupResult);
			// Cancel-dismiss result.
			MsgFactory.AddProductLine(GameMsg_S2C_CancelDismissDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_CancelDismissDanceGroupResult);
			// Title change result, separate from the title-name update below.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeDanceGroupTitleResult.CreateMsg, GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult);
			// Kick-member result for the kicker.
			MsgFactory.AddProductLine(GameMsg_S2C_KickOutDanceGroupMemberResult.CreateMsg, GameMsgType.MSG_S2C_KickOutDanceGroupMemberResult);
			// Kicked-out notice for the member removed.
			MsgFactory.AddProductLine(GameMsg_S2C_KickedOutDanceGroup.CreateMsg, GameMsgType.MSG_S2C_KickedOutDanceGroup);
			// Color update result.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupColorResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupColorResult);
			// Badge update result.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupBadgeResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupBadgeResult);
			// Title name update result.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupTitleNameResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupTitleNameResult);
			// Profile update result.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupProfileResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupProfileResult);
			// Announcement update result.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupAnnouncementResult.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementResult);
			// Group removed notice.
			MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupRemoved.CreateMsg, GameMsgType.MSG_S2C_DanceGroupRemoved);
			// Base info update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupBaseInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo);
			// Member added.
			MsgFactory.AddProductLine(GameMsg_S2C_AddDanceGroupMember.CreateMsg, GameMsgType.MSG_S2C_AddDanceGroupMember);
			// Member updated.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupMember.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupMember);
			// Member removed.
			MsgFactory.AddProductLine(GameMsg_S2C_RemoveDanceGroupMember.CreateMsg, GameMsgType.MSG_S2C_RemoveDanceGroupMember);
			// Request-enter notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyRequestEnterDanceGroup.CreateMsg, GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup);
			// Remove request-enter notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyRemoveRequestEnter.CreateMsg, GameMsgType.MSG_S2C_NotifyRemoveRequestEnter);
			// The class says ChangeDanceGroupName but the id is MSG_S2C_UpdateDanceGroupNameNew.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeDanceGroupName.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupNameNew);
			// The class says ChangeDanceGroupMemberInfo but the id is
			// MSG_S2C_UpdateDanceGroupTitleNew.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeDanceGroupMemberInfo.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupTitleNew);
			// Reply to a single enter request.
			MsgFactory.AddProductLine(GameMsg_S2C_ReplyRequestEnterDanceGroupResult.CreateMsg, GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroupResult);
			// Reply to a list of enter requests.
			MsgFactory.AddProductLine(GameMsg_S2C_ReplyRequestListEnterDanceGroupResult.CreateMsg,GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult);
			// Contribute result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestContributeResult.CreateMsg, GameMsgType.MSG_S2C_RequestContributeResult);
			// Upgrade group result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestUpgradeGroupResult.CreateMsg, GameMsgType.MSG_S2C_RequestUpgradeGroupResult);
			// Name change request result, separate from the name update id above.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestChangeDanceGroupNameResult.CreateMsg, GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult);
			// Announcement update, separate from the announcement result id above.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupAnnounce.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce);
			// Profile update, separate from the profile result id above.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateDanceGroupProfile.CreateMsg, GameMsgType.MSG_S2C_UpdateDanceGroupProfile);
			// Invite member result.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteDanceGroupMemberResult.CreateMsg, GameMsgType.MSG_S2C_InviteDanceGroupMemberResult);
			// Be-invited notice.
			MsgFactory.AddProductLine(GameMsg_S2C_BeInvitedAsDanceGroupMember.CreateMsg, GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember);
			// Accept invitation result.
			MsgFactory.AddProductLine(GameMsg_S2C_AcceptDanceGroupMemberInvitationResult.CreateMsg, GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult);
			// Open group activity.
			MsgFactory.AddProductLine(GameMsg_S2C_OpenDanceGroupActivity.CreateMsg, GameMsgType.MSG_S2C_OpenDanceGroupActivity);
			// The idol messages switch to CreateInstance<T>.Create; the group mixes both creator
			// forms, and either is accepted per line.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetDanceGroupIdolInfoRes>.Create, GameMsgType.MSG_S2C_GetDanceGroupIdolInfoRes);
			// The class is SendGiftIdolRes while the id is MSG_S2C_SendGiftToIdolRes.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SendGiftIdolRes>.Create, GameMsgType.MSG_S2C_SendGiftToIdolRes);
			// Support idol result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SupportIdolRes>.Create, GameMsgType.MSG_S2C_SupportIdolRes);
			// Shake hands result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ShakeHandsRes>.Create, GameMsgType.MSG_S2C_ShakeHandsRes);
			// Idol info sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SyncDanceGroupIdolInfo>.Create, GameMsgType.MSG_S2C_SyncDanceGroupIdolInfo);
			// Back to the CreateMsg form for the constellation change result.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeConstellationRes.CreateMsg , GameMsgType.MSG_S2C_ChangeConstellationRes);

			// Badge select result.
			MsgFactory.AddProductLine(GameMsg_S2C_SelectDanceGroupTuanhuiResult.CreateMsg, GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult);
			// Badge unlock result.
			MsgFactory.AddProductLine(GameMsg_S2C_UnlockDanceGroupTuanhuiResult.CreateMsg, GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult);

			// The class is SaveDanceGroupTuanhuiResult while the id is
			// MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew.
			MsgFactory.AddProductLine(GameMsg_S2C_SaveDanceGroupTuanhuiResult.CreateMsg, GameMsgType.MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew);
            // Star activity info result.
            MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityStarGetInfoResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult);
            // The class name starts GameMg_, without the "s"; its id is
            // MSG_S2C_DanceGroupActivityStarAddPowerResult.
            MsgFactory.AddProductLine(GameMg_S2C_DanceGroupActivityAddPowerResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult);
            // Add-power notify, separate from the add-power result.
            MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityStarAddPowerNotify.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify);
            // Open packet result.
            MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityStarOpenPacketResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult);
            // Activity reset.
            MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupActivityReset.CreateMsg, GameMsgType.MSG_S2C_DanceGroupActivityReset);
            // Shop info result.
            MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupShopGetInfoResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult);
			// Shop item reset uses the CreateInstance form amid CreateMsg lines.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_DanceGroupShopItemReset>.Create, GameMsgType.MSG_S2C_DanceGroupShopItemReset);
			// Shop exchange result.
			MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupShopExchangeResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupShopExchangeResult);
			// The class and id both spell "Recrods".
			MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupGetRecrodsResult.CreateMsg, GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult);
			// The class spells "Recrods" but the id spells "Records".
			MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupAddRecrodsNotify.CreateMsg, GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify);
			// Day change notify.
			MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupChangeDayNotify.CreateMsg, GameMsgType.MSG_S2C_DanceGroupChangeDayNotify);
			// Be-refused refresh.
			MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupBeRefuseRefresh.CreateMsg, GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh);

			// All activities info success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetAllActivitiesInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc);
			// Failure counterpart of the activities info.
			MsgFactory.AddProductLine(GameMsg_S2C_GetAllActivitiesInfoFail.CreateMsg, GameMsgType.MSG_S2C_GetAllActivitiesInfoFail);
			// CD key info success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCDKeyInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetCDKeyInfoSuc);
			// Bind info success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetBindInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetBindInfoSuc);
			// Cumulative activity state update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateCumulativeActivityState.CreateMsg, GameMsgType.MSG_S2C_UpdateCumulativeActivityState);
			// Cumulative recharge reward success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCumulativeRechargeRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCumulativeRechargeRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail);
			// Cumulative recharge number update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateCumulativeRechargeNum.CreateMsg, GameMsgType.MSG_S2C_UpdateCumulativeRechargeNum);
			// Cumulative spend number update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateCumulativeSpendNum.CreateMsg, GameMsgType.MSG_S2C_UpdateCumulativeSpendNum);
			// Cumulative spend reward success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCumulativeSpendRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCumulativeSpendRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail);
			// Daily recharge or spend reward result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetDailyRechargeSpendRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetDailyRechargeSpendRewardResult);
			// Daily recharge or spend reward state sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SynDailyRechargeSpendRewardState.CreateMsg, GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState);
            // Player return share result.
            MsgFactory.AddProductLine(GameMsg_S2C_PlayerReturnShareResult.CreateMsg, GameMsgType.MSG_S2C_PlayerReturnShareResult);
			// Activity weight config uses CreateInstance.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ActivityWeightConfig>.Create, GameMsgType.MSG_S2C_ActivityWeightConfig);
			// Exchange item success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ExchangeItemSuc.CreateMsg, GameMsgType.MSG_S2C_ExchangeItemSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_ExchangeItemFail.CreateMsg, GameMsgType.MSG_S2C_ExchangeItemFail);
			// Festival free gift info.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalFreeGiftInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoSuc);
			// Festival wish info.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalWishInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalWishInfoSuc);
			// Festival bless info.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalBlessInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalBlessInfoSuc);
			// Festival gift success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalGiftSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalGiftSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalGiftFail.CreateMsg, GameMsgType.MSG_S2C_GetFestivalGiftFail);
			// Festival wish success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_FestivalWishSuc.CreateMsg, GameMsgType.MSG_S2C_FestivalWishSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_FestivalWishFail.CreateMsg, GameMsgType.MSG_S2C_FestivalWishFail);
			// Extra activity info.
			MsgFactory.AddProductLine(GameMsg_S2C_GetExtraActivityInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetExtraActivityInfoSuc);
			// Festival bless reward success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalBlessRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetFestivalBlessRewardSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFestivalBlessRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetFestivalBlessRewardFail);
			// Bless friend success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_BlessFriendSuc.CreateMsg, GameMsgType.MSG_S2C_BlessFriendSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_BlessFriendFail.CreateMsg, GameMsgType.MSG_S2C_BlessFriendFail);
			// Bless from friend notice.
			MsgFactory.AddProductLine(GameMsg_S2C_GetBlessFromFriend.CreateMsg, GameMsgType.MSG_S2C_GetBlessFromFriend);
			// Cumulative spend for medal reward success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCumulativeSpendForMedalRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail);
			// Buy item medal reward success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestBuyItemGotMedalRewardSuc.CreateMsg, GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestBuyItemGotMedalRewardFail.CreateMsg, GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail);
			// Buy item medal count update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount.CreateMsg, GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount);

			//情侣
			MsgFactory.AddProductLine(GameMsg_S2C_SendCoupleApplySuc.CreateMsg,GameMsgType.MSG_S2C_SendCoupleApplySuc);
			// Couple apply failure.
			MsgFactory.AddProductLine(GameMsg_S2C_SendCoupleApplyFail.CreateMsg , GameMsgType.MSG_S2C_SendCoupleApplyFail);
			// Get couple apply.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCoupleApply.CreateMsg,GameMsgType.MSG_S2C_GetCoupleApply);
			// Accept couple request success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_AcceptCoupleRequestSuc.CreateMsg,GameMsgType.MSG_S2C_AcceptCoupleRequestSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_AcceptCoupleRequestFail.CreateMsg,GameMsgType.MSG_S2C_AcceptCoupleRequestFail);
			// Couple reply.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCoupleReply.CreateMsg,GameMsgType.MSG_S2C_GetCoupleReply);
			// Separate request success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestSeparateSuc.CreateMsg,GameMsgType.MSG_S2C_RequestSeparateSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestSeparateFail.CreateMsg,GameMsgType.MSG_S2C_RequestSeparateFail);
			// Be-separated notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyBeSeparated.CreateMsg,GameMsgType.MSG_S2C_NotifyBeSeparated);
			// Divorce request success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestDivorceSuc.CreateMsg,GameMsgType.MSG_S2C_RequestDivorceSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestDivorceFail.CreateMsg,GameMsgType.MSG_S2C_RequestDivorceFail);
			// The class is NotifyBeDivorced while the id is MSG_S2C_NotifyDivorced.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyBeDivorced.CreateMsg,GameMsgType.MSG_S2C_NotifyDivorced);
			// Intimacy update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateCoupleIntimacy.CreateMsg,GameMsgType.MSG_S2C_UpdateCoupleIntimacy);
			// Title update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateCoupleTitle.CreateMsg,GameMsgType.MSG_S2C_UpdateCoupleTitle);
			// Name update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateCoupleName.CreateMsg, GameMsgType.MSG_S2C_UpdateCoupleName);
			// Love declaration change success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeLoveDeclarationSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeLoveDeclarationSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeLoveDeclarationFail.CreateMsg, GameMsgType.MSG_S2C_ChangeLoveDeclarationFail);
			// Love declaration change notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeLoveDeclaration.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeLoveDeclaration);
			
			//婚礼
			MsgFactory.AddProductLine(GameMsg_S2C_RequestWeddingRoomListRes.CreateMsg, GameMsgType.MSG_S2C_RequestWeddingRoomListRes);
			// Create wedding room failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestCreateWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail);
			// Try-enter failure, separate from the enter failure id below.
			MsgFactory.AddProductLine(GameMsg_S2C_TryEnterWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_TryEnterWeddingRoomFail);
			// Enter success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterWeddingRoomSuc.CreateMsg, GameMsgType.MSG_S2C_EnterWeddingRoomSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterWeddingRoomFail);
			// Start request failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestStartWeddingFail.CreateMsg, GameMsgType.MSG_S2C_RequestStartWeddingFail);
			// Auto-start failure.
			MsgFactory.AddProductLine(GameMsg_S2C_AutoStartWeddingFail.CreateMsg, GameMsgType.MSG_S2C_AutoStartWeddingFail);
			// Wedding start notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyWeddingStart.CreateMsg, GameMsgType.MSG_S2C_NotifyWeddingStart);
			// The class and id both spell "Perpare".
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyWeddingPerpare.CreateMsg, GameMsgType.MSG_S2C_NotifyWeddingPerpare);
			// Quit success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitWeddingRoomSuc.CreateMsg, GameMsgType.MSG_S2C_QuitWeddingRoomSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_QuitWeddingRoomFail);
			// Player enter.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterWeddingPlayer.CreateMsg, GameMsgType.MSG_S2C_EnterWeddingPlayer);
			// Player quit.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitWeddingPlayer.CreateMsg, GameMsgType.MSG_S2C_QuitWeddingPlayer);
			// Password change success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeWeddingRoomPwdSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeWeddingRoomPwdFail.CreateMsg, GameMsgType.MSG_S2C_ChangeWeddingRoomPwdFail);
			// Player type set success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_SetWeddingPlayerTypeSuc.CreateMsg, GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_SetWeddingPlayerTypeFail.CreateMsg, GameMsgType.MSG_S2C_SetWeddingPlayerTypeFail);
			// Player type change notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeWeddingPlayerType.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeWeddingPlayerType);
			// The class RequestEnterMyOwnWeddingRoomFail is paired with
			// MSG_S2C_EnterMyOwnWeddingRoomFail.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterMyOwnWeddingRoomFail);
			// Kick success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_KickWeddingPlayerSuc.CreateMsg, GameMsgType.MSG_S2C_KickWeddingPlayerSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_KickWeddingPlayerFail.CreateMsg, GameMsgType.MSG_S2C_KickWeddingPlayerFail);
			// Room state change.
			MsgFactory.AddProductLine(GameMsg_S2C_WeddingRoomStateChanged.CreateMsg, GameMsgType.MSG_S2C_WeddingRoomStateChanged);
			
			// Player movement messages sit outside any group.
			MsgFactory.AddProductLine(GameMsg_S2C_PlayerMoveTo.CreateMsg , GameMsgType.MSG_S2C_PlayerMoveTo);
			// Move type.
			MsgFactory.AddProductLine(GameMsg_S2C_PlayerMoveType.CreateMsg , GameMsgType.MSG_S2C_PlayerMoveType);
			// Player motion.
			MsgFactory.AddProductLine(GameMsg_S2C_PlayerMotion.CreateMsg , GameMsgType.MSG_S2C_PlayerMotion);

			// Box and package open results use GameMSG_ casing.
			MsgFactory.AddProductLine(GameMSG_S2C_OpenBoxResult.CreateMsg, GameMsgType.MSG_S2C_OpenBoxResult);
			// Package open result.
			MsgFactory.AddProductLine(GameMSG_S2C_OpenPackageResult.CreateMsg, GameMsgType.MSG_S2C_OpenPackageResult);
			MsgFactory.AddProductLine(GameMSG_S2C_EqualizeResult.CreateMsg, GameMsgType.MSG_S2G_EqualizeResult);

			//房息
			MsgFactory.AddProductLine(GameMsg_S2C_RoomReward.CreateMsg , GameMsgType.MSG_S2C_RoomReward);
			// The equip change failure uses GameMSG_ casing and sits in the room reward group.
			MsgFactory.AddProductLine(GameMSG_S2C_ChangeEquipItemFail.CreateMsg , GameMsgType.MSG_S2C_ChangeEquipItemFail);

			// Puzzle sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncPuzzleData.CreateMsg , GameMsgType.MSG_S2C_SyncPuzzleData);
			// Puzzle fill success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_FillPuzzleSuc.CreateMsg , GameMsgType.MSG_S2C_FillPuzzleSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_FillPuzzleFail.CreateMsg , GameMsgType.MSG_S2C_FillPuzzleFail);
			// Extend item bin data sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SynExtendItemBinData.CreateMsg , GameMsgType.MSG_S2C_SynExtendItemBinData);

			// Team mode switch success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchRoomTeamModeSuc.CreateMsg,GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchRoomTeamModeFail.CreateMsg,GameMsgType.MSG_S2C_SwitchRoomTeamModeFail);
			// Team join success and failure.
			MsgFactory.AddProductLine(GameMsg_S2C_JoinRoomTeamSuc.CreateMsg,GameMsgType.MSG_S2C_JoinRoomTeamSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_JoinRoomTeamFail.CreateMsg,GameMsgType.MSG_S2C_JoinRoomTeamFail);
			// Role team info update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateRoleRoomTeamInfo.CreateMsg,GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo);
			// Whole room team info update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateWholeRoomTeamInfo.CreateMsg,GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo);

			// The amusement classes use "Amusement" while the ids use "Amuse"; this holds for the
			// block below.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestAmusementRoomListRes.CreateMsg, GameMsgType.MSG_S2C_GetAmuseRoomListRes);
			// Create room success.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestCreateAmusementRoomSuc.CreateMsg, GameMsgType.MSG_S2C_CreateAmuseRoomSuc);
			// Create room failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestCreateAmusementRoomFail.CreateMsg, GameMsgType.MSG_S2C_CreateAmuseRoomFail);
			// The class says RequestAmusementRoomPwd while the id says
			// MSG_S2C_AmuseRoomRequirePwd.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestAmusementRoomPwd.CreateMsg, GameMsgType.MSG_S2C_AmuseRoomRequirePwd);
			
			// Enter failure.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterAmusementRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterAmuseRoomFail);
			// Quit success.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitAmusementRoomSuc.CreateMsg, GameMsgType.MSG_S2C_QuitAmuseRoomSuc);
			// Quit failure.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitAmusementRoomFail.CreateMsg, GameMsgType.MSG_S2C_QuitAmuseRoomFail);
			// Enter player.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterAmusementPlayer.CreateMsg, GameMsgType.MSG_S2C_AmuseEnterPlayer);
			// Quit player.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitAmusementPlayer.CreateMsg, GameMsgType.MSG_S2C_AmuseQuitPlayer);
			// Room info change success.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeAmusementRoomInfoSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeAmuseRoomInfoSuc);
			// Room info change failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeAmusementRoomInfoFail.CreateMsg, GameMsgType.MSG_S2C_ChangeAmuseRoomInfoFail);
			// Kick player failure.
			MsgFactory.AddProductLine(GameMsg_S2C_KickAmusementPlayerFail.CreateMsg, GameMsgType.MSG_S2C_AmuseKickPlayerFail);
			
			// The class says ChangeAmusementRoomHost while the id says AmusePromoteHost.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeAmusementRoomHostSuc.CreateMsg, GameMsgType.MSG_S2C_AmusePromoteHostSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeAmusementRoomHostFail.CreateMsg, GameMsgType.MSG_S2C_AmusePromoteHostFail);
			// Invite success.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteAmusementPlayerSuc.CreateMsg, GameMsgType.MSG_S2C_AmuseInvitePlayerSuc);
			// Invite failure.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteAmusementPlayerFail.CreateMsg, GameMsgType.MSG_S2C_AmuseInvitePlayerFail);
			// The class says InviteNotice while the id says InviteeNotice.
			MsgFactory.AddProductLine(GameMsg_S2C_AmusementInviteNotice.CreateMsg, GameMsgType.MSG_S2C_AmuseInviteeNotice);
			// The class says InviteResponseFail while the id says InviteeFail.
			MsgFactory.AddProductLine(GameMsg_S2C_AmusementInviteResponseFail.CreateMsg, GameMsgType.MSG_S2C_AmuseInviteeFail);
			// Action failure.
			MsgFactory.AddProductLine(GameMsg_S2C_DoAmusementActionFail.CreateMsg, GameMsgType.MSG_S2C_DoAmusementActionFail);
			// Action success.
			MsgFactory.AddProductLine(GameMsg_S2C_DoAmusementActionSuc.CreateMsg, GameMsgType.MSG_S2C_DoAmusementActionSuc);
			//花车、老虎机相关
			MsgFactory.AddProductLine(GameMsg_S2C_TShowBackroom_GetListRes.CreateMsg, GameMsgType.MSG_S2C_TShowBackroom_GetListRes);
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_EnterRoomSuc.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_CreateRoomSuc);
			// Enter backroom failure.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_EnterBackroomFail.CreateMsg, GameMsgType.MSG_S2C_TShow_EnterBackroomFail);
			// Quit success.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_QuitRoomSuc.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc);
			// Quit failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_QuitRoomFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail);
			// Enter player.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_EnterPlayer.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer);
			// Quit player.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_QuitPlayer.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer);
			// Kick player failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_KickPlayerFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_KickPlayerFail);
			// Device success.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_DoDeviceSuc.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_DoDeviceSuc);
			// Device failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_DoDeviceFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_DoDeviceFail);
			//花车代码时间同步
			MsgFactory.AddProductLine(GameMsg_S2C_AmusementEventNotic.CreateMsg, GameMsgType.MSG_S2C_AmusementEventNotic);

			//在线互动
			MsgFactory.AddProductLine(GameMsg_S2C_AmusementRecommendInteractResult.CreateMsg, GameMsgType.MSG_S2C_AmusementRecommendInteractResult);
			// The class is ChooseInteractActionRes while the id is MSG_S2C_ChooseRes.
			MsgFactory.AddProductLine(GameMsg_S2C_ChooseInteractActionRes.CreateMsg, GameMsgType.MSG_S2C_ChooseRes);
			// The class is InteractRequestRes while the id is MSG_S2C_InteractRequest.
			MsgFactory.AddProductLine(GameMsg_S2C_InteractRequestRes.CreateMsg, GameMsgType.MSG_S2C_InteractRequest);	
			// The id spells "Requset" as it stands.
			MsgFactory.AddProductLine(GameMsg_S2C_AgreeInteractRequestRes.CreateMsg, GameMsgType.MSG_S2C_AgreeInteractRequset);	
			// Start interact result.
			MsgFactory.AddProductLine(GameMsg_S2C_StartInteractResult.CreateMsg, GameMsgType.MSG_S2C_StartInteractResult);		
			// Other start interact sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncOtherStartInteract.CreateMsg, GameMsgType.MSG_S2C_SyncOtherStartInteract);

			// Position state change success and failure use CreateInstance.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ChangeAmuseRoomPosStateSuc>.Create, GameMsgType.MSG_S2C_ChangeAmuseRoomPosStateSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ChangeAmuseRoomPosStateFail>.Create, GameMsgType.MSG_S2C_ChangeAmuseRoomPosStateFail);

			// The class is spelled PicUpItemRefreshInfo while the id is
			// MSG_S2C_PickUpItemRefreshInfo.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_PicUpItemRefreshInfo>.Create, GameMsgType.MSG_S2C_PickUpItemRefreshInfo);
			// Pick-up item result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_PickUpItemRes>.Create, GameMsgType.MSG_S2C_PickUpItemRes);

			MsgFactory.AddProductLine(CreateInstance<GameMsg_C2S_AmuseCollisionConfig>.Create, GameMsgType.MSG_S2C_CollisionConfig);
			// Collision result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_AmuseCollisionRes>.Create, GameMsgType.MSG_S2C_CollisionRes);
			// Collision judge result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_AmuseCollisionJudgeRes>.Create, GameMsgType.MSG_S2C_CollisionJudgeRes);

            // Invitation code bind success.
            MsgFactory.AddProductLine(GameMsg_S2C_BindInvitationCodeSuc.CreateMsg, GameMsgType.MSG_S2C_BindInvitationCodeSuc);
            // Bind failure.
            MsgFactory.AddProductLine(GameMsg_S2C_BindInvitationCodeFail.CreateMsg, GameMsgType.MSG_S2C_BindInvitationCodeFail);
            // Inviter info success.
            MsgFactory.AddProductLine(GameMsg_S2C_GetInvitationInviterInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc);
            // Inviter info failure.
            MsgFactory.AddProductLine(GameMsg_S2C_GetInvitationInviterInfoFail.CreateMsg, GameMsgType.MSG_S2C_GetInvitationInviterInfoFail);
            // Inviter reward success.
            MsgFactory.AddProductLine(GameMsg_S2C_GetInvitationInviterRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetInvitationInviterRewardSuc);
            // Inviter reward failure.
            MsgFactory.AddProductLine(GameMsg_S2C_GetInvitationInviterRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetInvitationInviterRewardFail);
			// Upgrade installer; the class and id both spell "Instanller".
			MsgFactory.AddProductLine(GameMsg_S2C_UpgradeInstanller.CreateMsg, GameMsgType.MSG_S2C_UpgradeInstanller);
 
			// Black list.
			MsgFactory.AddProductLine(GameMsg_S2C_BlackList.CreateMsg, GameMsgType.MSG_S2C_BlackList);
			// Dance group info.
			MsgFactory.AddProductLine(GameMsg_S2C_DanceGroupInfo.CreateMsg, GameMsgType.MSG_S2C_DanceGroupInfo);
			//新手任务相关
			MsgFactory.AddProductLine(GameMsg_S2C_GetFresherRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetFresherRewardSuc);	
			// Fresher reward failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFresherRewardFail.CreateMsg, GameMsgType.MSG_S2C_GetFresherRewardFail);	
			// Fresher all sign reward.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFresherAllSignReward.CreateMsg, GameMsgType.MSG_S2C_GetFresherAllSignReward);

			// PlayMaker broadcast.
			MsgFactory.AddProductLine(GameMsg_S2C_PlayMakerBroadcast.CreateMsg, GameMsgType.MSG_S2C_PlayMakerBroadcast);
			// Anti-addiction tip.
			MsgFactory.AddProductLine(GameMsg_S2C_AntiAddictionTip.CreateMsg, GameMsgType.MSG_S2C_AntiAddictionTip);	
			
			//心动值相关
			MsgFactory.AddProductLine(GameMsg_S2C_BeginToSelectPartner.CreateMsg, GameMsgType.MSG_S2C_BeginToSelectPartner);
			// End to select partner.
			MsgFactory.AddProductLine(GameMsg_S2C_EndToSelectPartner.CreateMsg, GameMsgType.MSG_S2C_EndToSelectPartner);
			// Select partner.
			MsgFactory.AddProductLine(GameMsg_S2C_SelectPartner.CreateMsg, GameMsgType.MSG_S2C_SelectPartner);
			// Select partner failure.
			MsgFactory.AddProductLine(GameMsg_S2C_SelectPartnerFail.CreateMsg, GameMsgType.MSG_S2C_SelectPartnerFail);
			// The class is UpdateHeartBeatMark while the id is MSG_S2C_UpdateSweetValue.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateHeartBeatMark.CreateMsg, GameMsgType.MSG_S2C_UpdateSweetValue);	
			// Make friend.
			MsgFactory.AddProductLine(GameMsg_S2C_HeartBeatMakeFriend.CreateMsg, GameMsgType.MSG_S2C_HeartBeatMakeFriend);

			// The class says UCVIPState while the id says GetUCVIPRewardStatue.
			MsgFactory.AddProductLine(GameMsg_S2C_UCVIPStateSuc.CreateMsg, GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_UCVIPStateFail.CreateMsg, GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail);
			// The class says GetUCVIPReward while the id says GainUCVIPReward.
			MsgFactory.AddProductLine(GameMsg_S2C_GetUCVIPRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GainUCVIPRewardSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_GetUCVIPRewardFail.CreateMsg, GameMsgType.MSG_S2C_GainUCVIPRewardFail);
			// Reward detail success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetUCVIPRewardDetailSuc.CreateMsg, GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc);
			// Reward detail failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetUCVIPRewardDetailFail.CreateMsg, GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail);
			
			// Fresher quest.
			MsgFactory.AddProductLine(GameMsg_S2C_SendFresherQuest.CreateMsg, GameMsgType.MSG_S2C_SendFresherQuest);
			// Fresher quest reward success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFresherQuestRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetFresherQuestRewardSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFresherQuestRewardFail.CreateMsg,GameMsgType.MSG_S2C_GetFresherQuestRewardFail);
			// Unrewarded fresher quest.
			MsgFactory.AddProductLine(GameMsg_S2C_UnRewardFresherQuest.CreateMsg, GameMsgType.MSG_S2C_UnRewardFresherQuest);

			// Recompense data sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncRecompenstateData.CreateMsg, GameMsgType.MSG_S2C_SyncRecompenstateData);
			// Recompense success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetRecompenstateSuc.CreateMsg, GameMsgType.MSG_S2C_GetRecompenstateSuc);
			// Recompense failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetRecompenstateFail.CreateMsg, GameMsgType.MSG_S2C_GetRecompenstateFail);

			// Room color change.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeRoomColor.CreateMsg, GameMsgType.MSG_S2C_ChangeRoomColor);

			// The class is FindPlayer while the id is MSG_S2C_FindPlayerSetting.
			MsgFactory.AddProductLine(GameMsg_S2C_FindPlayer.CreateMsg, GameMsgType.MSG_S2C_FindPlayerSetting);

			// Cloth groups.
			MsgFactory.AddProductLine(GameMsg_S2C_GetClothGroups.CreateMsg, GameMsgType.MSG_S2C_GetClothGroups);
			// Select cloth group result.
			MsgFactory.AddProductLine(GameMsg_S2C_SelectClothGroupRes.CreateMsg, GameMsgType.MSG_S2C_SelectClothGroupRes);
			// Update cloth group result.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateClothGroupRes.CreateMsg, GameMsgType.MSG_S2C_UpdateClothGroupRes);
			// Update cloth group name result.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateClothGroupNameRes.CreateMsg, GameMsgType.MSG_S2C_UpdateClothGroupNameRes);

			// The id starts MsG_ as it stands.
			MsgFactory.AddProductLine(GameMsg_S2C_SelectFaceRes.CreateMsg, GameMsgType.MsG_S2C_SelectFaceRes);

			// Recharge rewards rules success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetRechargeRewardsRulesSuc.CreateMsg, GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc);
			// Recharge rewards enable success.
			MsgFactory.AddProductLine(GameMsg_S2C_RechargeRewardsEnableSuc.CreateMsg, GameMsgType.MSG_S2C_RechargeRewardsEnableSuc);

		    // Nearby players.
		    MsgFactory.AddProductLine(GameMsg_S2C_NearbyPlayers.CreateMsg, GameMsgType.MSG_S2C_NearbyPlayers);
		    // Transform ID refresh.
		    MsgFactory.AddProductLine(GameMsg_S2C_RefreshTransformID.CreateMsg, GameMsgType.MSG_S2C_RefreshTransformID);

			// Buff unapply.
			MsgFactory.AddProductLine(GameMsg_S2C_UnApplyBuff.CreateMsg, GameMsgType.MSG_S2C_UnApplyBuff);
			// All buffs.
			MsgFactory.AddProductLine(GameMsg_S2C_GetAllBuff.CreateMsg, GameMsgType.MSG_S2C_GetAllBuff);

			//打地鼠
			MsgFactory.AddProductLine(GameMsg_S2C_GetLanternBaseInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
			// Story result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestLanternStoryRes.CreateMsg, GameMsgType.MSG_S2C_RequestLanternStoryRes);
			// Story failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestLanternStoryFail.CreateMsg, GameMsgType.MSG_S2C_RequestLanternStoryFail);
			// Instance zone info.
			MsgFactory.AddProductLine(GameMsg_S2C_SendInstanceZoneInfo.CreateMsg, GameMsgType.MSG_S2C_SendInstanceZoneInfo);
			// Instance zone info failure.
			MsgFactory.AddProductLine(GameMsg_S2C_SendInstanceZoneInfoFail.CreateMsg, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
			// Zone stage info.
			MsgFactory.AddProductLine(GameMsg_S2C_SendZoneStageInfo.CreateMsg, GameMsgType.MSG_S2C_SendZoneStageInfo);
			// Zone stage info failure.
			MsgFactory.AddProductLine(GameMsg_S2C_SendZoneStageInfoFail.CreateMsg, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
			// Star reward success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetStarRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetStarRewardSuc);
			// The id starts MSF_ as it stands.
			MsgFactory.AddProductLine(GameMsg_S2C_GetStarRewardFail.CreateMsg, GameMsgType.MSF_S2C_GetStarRewardFail);
			// Rub lantern success.
			MsgFactory.AddProductLine(GameMsg_S2C_RubLanternSuc.CreateMsg, GameMsgType.MSG_S2C_RubLanternSuc);
			// The id starts MSF_ as it stands.
			MsgFactory.AddProductLine(GameMsg_S2C_RubLanternFail.CreateMsg, GameMsgType.MSF_S2C_RubLanternFail);
			// Lantern request.
			MsgFactory.AddProductLine(GameMsg_S2C_GetLanternRequest.CreateMsg, GameMsgType.MSG_S2C_GetLanternRequest);
			// Answer lantern request failure.
			MsgFactory.AddProductLine(GameMsg_S2C_AnswerLanternRequestFail.CreateMsg, GameMsgType.MSG_S2C_AnswerLanternRequestFail);
			// Lantern rank list result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestLanternRankListRes.CreateMsg, GameMsgType.MSG_S2C_RequestLanternRankListRes);
			// My lantern rank refresh.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshMyLanternRank.CreateMsg, GameMsgType.MSG_S2C_RefreshMyLanternRank);
			// VIP buy crystal info result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetVipBuyCrystalInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult);
			// Buy crystal success.
			MsgFactory.AddProductLine(GameMsg_S2C_BuyCrystalSuc.CreateMsg, GameMsgType.MSG_S2C_BuyCrystalSuc);
			// Buy crystal failure.
			MsgFactory.AddProductLine(GameMsg_S2C_BuyCrystalFail.CreateMsg, GameMsgType.MSG_S2C_BuyCrystalFail);
			// Crystal recover.
			MsgFactory.AddProductLine(GameMsg_S2C_CrystalRecover.CreateMsg, GameMsgType.MSG_S2C_CrystalRecover);

			// The class says SkipStage while the id says BuyStage.
			MsgFactory.AddProductLine(GameMsg_S2C_SkipStageSuc.CreateMsg, GameMsgType.MSG_S2C_BuyStageSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_SkipStageFail.CreateMsg, GameMsgType.MSG_S2C_BuyStageFail);
			// Enter stage success.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterStageSuc.CreateMsg, GameMsgType.MSG_S2C_EnterStageSuc);
			// Enter stage failure.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterStageFail.CreateMsg, GameMsgType.MSG_S2C_EnterStageFail);
			// Lantern stage end.
			MsgFactory.AddProductLine(GameMsg_S2C_LanternStageEnd.CreateMsg, GameMsgType.MSG_S2C_LanternStageEnd);

			// Main stage list result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestMainStageListRes.CreateMsg, GameMsgType.MSG_S2C_RequestMainStageListRes);
			// Themed stage list result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestThemedStageListRes.CreateMsg, GameMsgType.MSG_S2C_RequestThemedStageListRes);
			// Exchange piece reward success.
			MsgFactory.AddProductLine(GameMsg_S2C_ExchangePieceRewardSuc.CreateMsg, GameMsgType.MSG_S2C_ExchangePieceRewardSuc);
			// Failure counterpart.
			MsgFactory.AddProductLine(GameMsg_S2C_ExchangePieceRewardFail.CreateMsg, GameMsgType.MSG_S2C_ExchangePieceRewardFail);

			// Friend invite info refresh.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshFriendInviteInfo.CreateMsg, GameMsgType.MSG_S2C_RefreshFriendInviteInfo);
			// Friend contact info result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFriendContactInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetFriendContactInfoResult);
			// Give vit to friend result.
			MsgFactory.AddProductLine(GameMsg_S2C_GiveVitToFriendResult.CreateMsg, GameMsgType.MSG_S2C_GiveVitToFriendResult);
			// Give vit to friend notice.
			MsgFactory.AddProductLine(GameMsg_S2C_GiveVitToFriendNotice.CreateMsg, GameMsgType.MSG_S2C_GiveVitToFriendNotice);
			// The class and id both spell "Frined".
			MsgFactory.AddProductLine(GameMsg_S2C_GetVitFromFrined.CreateMsg, GameMsgType.MSG_S2C_GetVitFromFrinedResult);

			// Quick finish success.
			MsgFactory.AddProductLine(GameMsg_S2C_QuickFinishParcloseSuc.CreateMsg, GameMsgType.MSG_S2C_QuickFinishParcloseSuc);
			// Quick finish failure.
			MsgFactory.AddProductLine(GameMsg_S2C_QuickFinishParcloseFail.CreateMsg, GameMsgType.MSG_S2C_QuickFinishParcloseFail);

			// Cool down.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCoolDown.CreateMsg, GameMsgType.MSG_S2C_GetCoolDown);
			// Cool down update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateCoolDown.CreateMsg, GameMsgType.MSG_S2C_UpdateCoolDown);

			// Social share.
			MsgFactory.AddProductLine(GameMsg_S2C_SocialShare.CreateMsg, GameMsgType.MSG_S2C_SocialShare);
			// Activity social share.
			MsgFactory.AddProductLine(GameMsg_S2C_ActivitySocialShare.CreateMsg, GameMsgType.MSG_S2C_ActivitySocialShare);

            // First social share.
            MsgFactory.AddProductLine(GameMsg_S2C_CanSocialShareFirst.CreateMsg, GameMsgType.MSG_S2C_CanSocialShareFirst);

            // Blessing notify.
            MsgFactory.AddProductLine(GameMsg_S2C_BlessingNotify.CreateMsg, GameMsgType.MSG_S2C_BlessingNotify);

            // Blessing rank list result.
            MsgFactory.AddProductLine(GameMsg_S2C_GetBlessingRankListResult.CreateMsg, GameMsgType.MSG_S2C_GetBlessingRankListResult);
            // Wedding record list result.
            MsgFactory.AddProductLine(GameMsg_S2C_GetWeddingRecordListResult.CreateMsg, GameMsgType.MSG_S2C_GetWeddingRecordListResult);

			// Couple info result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCoupleInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetCoupleInfoResult);
			// Blessing value result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetBlessingValueResult.CreateMsg, GameMsgType.MSG_S2C_GetBlessingValueResult);
			// Person info result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetPersonInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetPersonInfoResult);
            // Blessing pair success.
            MsgFactory.AddProductLine(GameMsg_S2C_BlessingPairSuc.CreateMsg, GameMsgType.MSG_S2C_BlessingPairSuc);
            // Money blessing pair success.
            MsgFactory.AddProductLine(GameMsg_S2C_MoneyBlessingPairSuc.CreateMsg, GameMsgType.MSG_S2C_MoneyBlessingPairSuc);
            // Blessing error.
            MsgFactory.AddProductLine(GameMsg_S2C_BlessingError.CreateMsg, GameMsgType.MSG_S2C_BlessingError);

			// Couple red envelope gift info result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult);
			// Activate bless card style result.
			MsgFactory.AddProductLine(GameMsg_S2C_ActivateBlessCardStyleResult.CreateMsg, GameMsgType.MSG_S2C_ActivateBlessCardStyleResult);
			// Activate bless card style sync.
			MsgFactory.AddProductLine(GameMsg_S2C_ActivateBlessCardStyleSyn.CreateMsg, GameMsgType.MSG_S2C_ActivateBlessCardStyleSyn);
			// Select bless card style result.
			MsgFactory.AddProductLine(GameMsg_S2C_SelectBlessCardStyleResult.CreateMsg, GameMsgType.MSG_S2C_SelectBlessCardStyleResult);
			// Select bless card style sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SelectBlessCardStyleSyn.CreateMsg, GameMsgType.MSG_S2C_SelectBlessCardStyleSyn);
			//照片墙
			MsgFactory.AddProductLine(GameMSG_S2C_OpenPhotoWallStyleResult.CreateMsg, GameMsgType.MSG_S2C_OpenPhotoWallStyleResult);
			// Photo wall style select result.
			MsgFactory.AddProductLine(GameMSG_S2C_SelectPhotoWallStyleResult.CreateMsg, GameMsgType.MSG_S2C_SelectPhotoWallStyleResult);
			// Photo frame open result.
			MsgFactory.AddProductLine(GameMSG_S2C_OpenPhotoFrameResult.CreateMsg, GameMsgType.MSG_S2C_OpenPhotoFrameResult);
			// Photo wall jurisdiction set result.
			MsgFactory.AddProductLine(GameMSG_S2C_SetPhotoWallJurisdictionResult.CreateMsg, GameMsgType.MSG_S2C_SetPhotoWallJurisdictionResult);
			// Photo upload result.
			MsgFactory.AddProductLine(GameMSG_S2C_UploadPhotoResult.CreateMsg, GameMsgType.MSG_S2C_UploadPhotoResult);
			// Photo upload sync.
			MsgFactory.AddProductLine(GameMSG_S2C_SyncUploadPhoto.CreateMsg, GameMsgType.MSG_S2C_SyncUploadPhoto);
			// Phone upload result.
			MsgFactory.AddProductLine(GameMSG_S2C_InformPhoneUploadResultRet.CreateMsg, GameMsgType.MSG_S2C_InformPhoneUploadResultRet);
			// Photo wall view result.
			MsgFactory.AddProductLine(GameMSG_S2C_ViewPhotoWallResult.CreateMsg, GameMsgType.MSG_S2C_ViewPhotoWallResult);
			//摄影棚
			MsgFactory.AddProductLine(GameMsg_S2C_GetMyStudioInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetMyStudioInfoSuc);
			// My studio info failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetMyStudioInfoFail.CreateMsg, GameMsgType.MSG_S2C_GetMyStudioInfoFail);
			// Create studio failure.
			MsgFactory.AddProductLine(GameMsg_S2C_CreateStudioFail.CreateMsg, GameMsgType.MSG_S2C_CreateStudioFail);
			// Try enter my studio failure.
			MsgFactory.AddProductLine(GameMsg_S2C_TryEnterMyStudioFail.CreateMsg, GameMsgType.MSG_S2C_TryEnterMyStudioFail);
			// Enter studio success.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterStudioSuc.CreateMsg, GameMsgType.MSG_S2C_EnterStudioSuc);
			// Enter studio player.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterStudioPlayer.CreateMsg, GameMsgType.MSG_S2C_EnterStudioPlayer);
			// Quit studio success.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitStudioSuc.CreateMsg, GameMsgType.MSG_S2C_QuitStudioSuc);
			// Quit studio failure.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitStudioFail.CreateMsg, GameMsgType.MSG_S2C_QuitStudioFail);
			// Quit studio player.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitStudioPlayer.CreateMsg, GameMsgType.MSG_S2C_QuitStudioPlayer);
			// Close studio failure.
			MsgFactory.AddProductLine(GameMsg_S2C_CloseStudioFail.CreateMsg, GameMsgType.MSG_S2C_CloseStudioFail);
			// Studio closed notification.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioClosedNotification.CreateMsg, GameMsgType.MSG_S2C_StudioClosedNotification);
			// Studio soon close notify.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyStudioSoonClose.CreateMsg, GameMsgType.MSG_S2C_NotifyStudioSoonClose);
			// Studio renew success.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioRenewSuc.CreateMsg, GameMsgType.MSG_S2C_StudioRenewSuc);
			// Studio renew failure.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioRenewFail.CreateMsg, GameMsgType.MSG_S2C_StudioRenewFail);
			// Invite studio player success.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteStudioPlayerSuc.CreateMsg, GameMsgType.MSG_S2C_InviteStudioPlayerSuc);
			// Invite studio player failure.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteStudioPlayerFail.CreateMsg, GameMsgType.MSG_S2C_InviteStudioPlayerFail);
			// Invitee studio notice.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteeStudioNotice.CreateMsg, GameMsgType.MSG_S2C_InviteeStudioNotice);
			// Invitee studio response failure.
			MsgFactory.AddProductLine(GameMsg_S2C_InviteeStudioResponseFail.CreateMsg, GameMsgType.MSG_S2C_InviteeStudioResponseFail);
			// The studio state classes are built for the ChangeStudioState ids.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioChangeStateSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeStudioStateSuc);
			// Failure counterpart of the state change.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioChangeStateFail.CreateMsg, GameMsgType.MSG_S2C_ChangeStudioStateFail);
			// State change notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeStudioState.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeStudioState);
			// Player state change success.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioChangePlayerStateSuc.CreateMsg, GameMsgType.MSG_S2C_StudioChangePlayerStateSuc);
			// Player state change failure.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioChangePlayerStateFail.CreateMsg, GameMsgType.MSG_S2C_StudioChangePlayerStateFail);
			// Player state notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyStudioPlayerState.CreateMsg, GameMsgType.MSG_S2C_NotifyStudioPlayerState);
			// Kick out player success.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioKickOutPlayerSuc.CreateMsg, GameMsgType.MSG_S2C_StudioKickOutPlayerSuc);
			// Kick out player failure.
			MsgFactory.AddProductLine(GameMsg_S2C_StudioKickOutPlayerFail.CreateMsg, GameMsgType.MSG_S2C_StudioKickOutPlayerFail);
			// Curtain change success.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeCurtainSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeCurtainSuc);
			// Curtain change failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeCurtainFail.CreateMsg, GameMsgType.MSG_S2C_ChangeCurtainFail);
			// Curtain change notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeCurtain.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeCurtain);
			// Movement change success.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeMovementSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeMovementSuc);
			// Movement change failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeMovementFail.CreateMsg, GameMsgType.MSG_S2C_ChangeMovementFail);
			// Movement change notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NotifyChangeMovement.CreateMsg, GameMsgType.MSG_S2C_NotifyChangeMovement);

			// Wedding ring action sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncWeddingRingAction.CreateMsg, GameMsgType.MSG_S2C_SyncWeddingRingAction);
			// Wedding ring result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetWeddingRingResult.CreateMsg, GameMsgType.MSG_S2C_GetWeddingRingResult);
			// Wedding ring level up result.
			MsgFactory.AddProductLine(GameMsg_S2C_LevelUpWeddingRingResult.CreateMsg, GameMsgType.MSG_S2C_LevelUpWeddingRingResult);
			// Wedding dress exchange result uses CreateInstance.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ExchangeWeddingDressResult>.Create, GameMsgType.MSG_S2C_ExchangeWeddingDressResult);

			//月卡相关协议
			MsgFactory.AddProductLine(GameMsg_S2C_RequestMonthCardRes.CreateMsg, GameMsgType.MSG_S2C_RequestMonthCardRes);
			// Month card dredge success.
			MsgFactory.AddProductLine(GameMsg_S2C_DredgeMonthCardSuc.CreateMsg, GameMsgType.MSG_S2C_DredgeMonthCardSuc);
			// Month card dredge failure.
			MsgFactory.AddProductLine(GameMsg_S2C_DredgeMonthCardFail.CreateMsg, GameMsgType.MSG_S2C_DredgeMonthCardFail);
			// Month card renew success.
			MsgFactory.AddProductLine(GameMsg_S2C_RenewMonthCardSuc.CreateMsg, GameMsgType.MSG_S2C_RenewMonthCardSuc);
			// Month card renew failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RenewMonthCardFail.CreateMsg, GameMsgType.MSG_S2C_RenewMonthCardFail);
			// Month card rewards success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetMonthCardRewardsSuc.CreateMsg, GameMsgType.MSG_S2C_GetMonthCardRewardsSuc);
			// Month card rewards failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetMonthCardRewardsFail.CreateMsg, GameMsgType.MSG_S2C_GetMonthCardRewardsFail);
			// Multiple item use success.
			MsgFactory.AddProductLine(GameMsg_S2C_UseMutipleItemSuc.CreateMsg, GameMsgType.MSG_S2C_UseMutipleItemSuc);

			//活动相关协议
			MsgFactory.AddProductLine(GameMsg_S2C_RequestGroupBuyingListRes.CreateMsg, GameMsgType.MSG_S2C_RequestGroupBuyingListRes);
			// Group buying buy item result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestGroupBuyingBuyItemRes.CreateMsg, GameMsgType.MSG_S2C_RequestGroupBuyingBuyItemRes);

			// Limited edition list result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestLimitedEditionListRes.CreateMsg, GameMsgType.MSG_S2C_RequestLimitedEditionListRes);
			// Limited edition buy item result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestLimitedEditionBuyItemRes.CreateMsg, GameMsgType.MSG_S2C_RequestLimitedEditionBuyItemRes);
			
			// Auction list result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestAuctionListRes.CreateMsg, GameMsgType.MSG_S2C_RequestAuctionListRes);
			// Auction bid result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestAuctionBidRes.CreateMsg, GameMsgType.MSG_S2C_RequestAuctionBidRes);
			// Auction bid surpassed notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NoticeAuctionBidSurpassed.CreateMsg, GameMsgType.MSG_S2C_NoticeAuctionBidSurpassed);
			// Auction bid success notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NoticeAuctionBidSuccess.CreateMsg, GameMsgType.MSG_S2C_NoticeAuctionBidSuccess);


			//通用排行榜相关
			MsgFactory.AddProductLine(GameMsg_S2C_GetRankingTypesSuc.CreateMsg, GameMsgType.MSG_S2C_GetRankingTypesSuc);
			// Ranking data success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetRankingDatasSuc.CreateMsg, GameMsgType.MSG_S2C_GetRankingDatasSuc);
			// Ranking reward info success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetRankingRewardInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetRankingRewardInfoSuc);
 			// Top one info result uses CreateInstance with GameMSG_ casing.
 			MsgFactory.AddProductLine(CreateInstance<GameMSG_S2C_GetTopOneInfoResult>.Create,GameMsgType.MSG_S2C_GetTopOneInfoResult);		
			// The class is RankRoleActionConfig while the id is MSG_S2C_RoleActionConfigResult.
			MsgFactory.AddProductLine(CreateInstance<GameMSG_S2C_RankRoleActionConfig>.Create, GameMsgType.MSG_S2C_RoleActionConfigResult);

			// Recommend friends result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetRecommendFriendsResult.CreateMsg, GameMsgType.MSG_S2C_GetRecommendFriendsResult);

			//活跃度系统相关协议
			MsgFactory.AddProductLine(GameMsg_S2C_GetCheckInVipReissue.CreateMsg, GameMsgType.MSG_S2C_GetCheckInVipReissue);
			// Activeness data result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetActivenessDataRes.CreateMsg, GameMsgType.MSG_S2C_GetActivenessDataRes);
			// Activeness reward result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetActivenessRewardRes.CreateMsg, GameMsgType.MSG_S2C_GetActivenessRewardRes);

			//体验卡
			MsgFactory.AddProductLine(GameMsg_S2C_ReceiveGuideExperienceCard.CreateMsg, GameMsgType.MSG_S2C_ReceiveGuideExperienceCard);
			// Experience card info result.
			MsgFactory.AddProductLine(GameMsg_S2C_ExperienceCardInfoRes.CreateMsg, GameMsgType.MSG_S2C_ExperienceCardInfoRes);
			// Experience card info notify.
			MsgFactory.AddProductLine(GameMsg_S2C_ExperienceCardInfoNotify.CreateMsg, GameMsgType.MSG_S2C_ExperienceCardInfoNotify);
			
			// The class is InfoCenterChange while the id is Msg_S2C_InfoCenterNotification.
			MsgFactory.AddProductLine(GameMsg_S2C_InfoCenterChange.CreateMsg, GameMsgType.Msg_S2C_InfoCenterNotification);
			// Info center ID result.
			MsgFactory.AddProductLine(GameMsg_S2C_InfoCenterGetIDRes.CreateMsg, GameMsgType.Msg_S2C_InfoCenterGetIDRes);

			// Apply ceremony result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestApplyCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_RequestApplyCeremonyRes);
			// Ceremony state sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncCeremonyState.CreateMsg, GameMsgType.MSG_S2C_SyncCeremonyState);
			// Enter ceremony result.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_EnterCeremonyRes);
			// Quit ceremony result.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_QuitCeremonyRes);
			// Refresh ceremony result.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_RefreshCeremonyRes);
			// Start ceremony result.
			MsgFactory.AddProductLine(GameMsg_S2C_StartCeremonyRes.CreateMsg, GameMsgType.MSG_S2C_StartCeremonyRes);
			// Start ceremony failure.
			MsgFactory.AddProductLine(GameMsg_S2C_StartCeremonyFail.CreateMsg, GameMsgType.MSG_S2C_StartCeremonyFail);
			// Other player enter ceremony.
			MsgFactory.AddProductLine(GameMsg_S2C_OtherPlayerEnterCeremony.CreateMsg, GameMsgType.MSG_S2C_OtherPlayerEnterCeremony);
			// Other player quit ceremony.
			MsgFactory.AddProductLine(GameMsg_S2C_OtherPlayerQuitCeremony.CreateMsg, GameMsgType.MSG_S2C_OtherPlayerQuitCeremony);
			// Set ceremony rookie result.
			MsgFactory.AddProductLine(GameMsg_S2C_SetCeremonyRookieRes.CreateMsg, GameMsgType.MSG_S2C_SetCeremonyRookieRes);
			// Cancel ceremony rookie result.
			MsgFactory.AddProductLine(GameMsg_S2C_CancelCeremonyRookieRes.CreateMsg, GameMsgType.MSG_S2C_CancelCeremonyRookieRes);
			// Ceremony rookie sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncCeremonyRookie.CreateMsg, GameMsgType.MSG_S2C_SyncCeremonyRookie);
			// Kick ceremony player result.
			MsgFactory.AddProductLine(GameMsg_S2C_KickCeremonyPlayerRes.CreateMsg, GameMsgType.MSG_S2C_KickCeremonyPlayerRes);
			// The class and id both spell "Intruduction".
			MsgFactory.AddProductLine(GameMsg_S2C_SaveCeremonyIntruductionRes.CreateMsg, GameMsgType.MSG_S2C_SaveCeremonyIntruductionRes);
			// Ceremony record result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestCeremonyRecordRes.CreateMsg, GameMsgType.MSG_S2C_RequestCeremonyRecordRes);
			// Ceremony praise result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestCeremonyPraiseRes.CreateMsg, GameMsgType.MSG_S2C_RequestCeremonyPraiseRes);
			// Praise rookie result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestPraiseRookieRes.CreateMsg, GameMsgType.MSG_S2C_RequestPraiseRookieRes);
			// Praise info sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncPraiseInfo.CreateMsg, GameMsgType.MSG_S2C_SyncPraiseInfo);
			// Ceremony config sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncCeremonyConfig.CreateMsg, GameMsgType.MSG_S2C_SyncCeremonyConfig);
			// The class and id both spell "Cermony".
			MsgFactory.AddProductLine(GameMsg_S2C_SyncCermonyApplyTimes.CreateMsg, GameMsgType.MSG_S2C_SyncCermonyApplyTimes);

			//换装
			MsgFactory.AddProductLine(GameMsg_S2C_ReplaceClothEffectFail.CreateMsg, GameMsgType.MSG_S2C_ReplaceClothEffectFail);
			// Cloth effect replace result.
			MsgFactory.AddProductLine(GameMsg_S2C_ReplaceClothEffectResult.CreateMsg, GameMsgType.MSG_S2C_ReplaceClothEffectResult);
			// Effect level up result.
			MsgFactory.AddProductLine(GameMsg_S2C_LevelUpEffectResult.CreateMsg, GameMsgType.MSG_S2C_LevelUpEffectResult);
			// Effect level up failure.
			MsgFactory.AddProductLine(GameMsg_S2C_LevelUpEffectFail.CreateMsg, GameMsgType.MSG_S2C_LevelUpEffectFail);
			// The class says RefreshEffectChangeToOther while the id says
			// RefreshEffectChangeToOthersNew.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshEffectChangeToOther.CreateMsg, GameMsgType.MSG_S2C_RefreshEffectChangeToOthersNew);
			// Cloth effect handbook progress refresh.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshClothEffectHandbookProgress.CreateMsg, GameMsgType.MSG_S2C_RefreshClothEffectHandbookProgress);
			// Seven color progress refresh.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshSevenColorProgress.CreateMsg, GameMsgType.MSG_S2C_RefreshSevenColorProgress);
			// The class says RefreshSevenColorProgressForOther while the id says
			// RefreshColorProgressToOthersNew.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshSevenColorProgressForOther.CreateMsg, GameMsgType.MSG_S2C_RefreshColorProgressToOthersNew);

			//称号
			MsgFactory.AddProductLine(GameMsg_S2C_GetMedalInfo.CreateMsg, GameMsgType.MSG_S2C_GET_MEDALINFO);
			// The class name starts GameMSg_ as it stands.
			MsgFactory.AddProductLine(GameMSg_S2C_GetMedalConditionInfo.CreateMsg, GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO);
			// Medal handbook.
			MsgFactory.AddProductLine(GameMsg_S2C_MedalHandBook.CreateMsg, GameMsgType.MSG_S2C_MEDAL_HANDBOOK);
			// Medal exchange info.
			MsgFactory.AddProductLine(GameMsg_S2C_MedalExchangeInfo.CreateMsg, GameMsgType.MSG_S2C_MEDAL_EXCHANGE_INFO);
			// The class name starts GameMSg_ as it stands.
			MsgFactory.AddProductLine(GameMSg_S2C_SetMedalShow.CreateMsg, GameMsgType.MSG_S2C_MEDAL_SHOW);
			// Medal exchange.
			MsgFactory.AddProductLine(GameMsg_S2C_Medal_Exchange.CreateMsg, GameMsgType.MSG_S2C_MEDAL_EXCHANGE);
			// Medal activity info.
			MsgFactory.AddProductLine(GameMsg_S2C_Medal_ActivityInfo.CreateMsg, GameMsgType.MSG_S2C_MEDAL_ACT_INFO);
			// The class says Medal_GetConditionReward while the id says MSG_S2C_GET_MEDAL.
			MsgFactory.AddProductLine(GameMsg_S2C_Medal_GetConditionReward.CreateMsg, GameMsgType.MSG_S2C_GET_MEDAL);
			// Medal init.
			MsgFactory.AddProductLine(GameMsg_S2C_Medal_Init.CreateMsg, GameMsgType.MSG_S2C_MEDAL_INIT);
			// The class has no "New" suffix but the id does.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncMedalInfoToOthers.CreateMsg, GameMsgType.MSG_S2C_SyncMedalInfoToOthersNew);
			// Complete medal.
			MsgFactory.AddProductLine(GameMsg_S2C_GetCompleteMedal.CreateMsg, GameMsgType.MSG_S2C_GetCompleteMedal);
			// Medal score.
			MsgFactory.AddProductLine(GameMsg_S2C_GetMedalScore.CreateMsg, GameMsgType.MSG_S2C_GetMedalScore);
			// Medal score describe.
			MsgFactory.AddProductLine(GameMsg_S2C_MedalScoreDescribe.CreateMsg, GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE);

			//交易
			MsgFactory.AddProductLine(GameMsg_S2C_AllowCurrencyList.CreateMsg, GameMsgType.MSG_S2C_AllowCurrencyList);
			// Valid charge device.
			MsgFactory.AddProductLine(GameMsg_S2C_ValidChargeDevice.CreateMsg, GameMsgType.MSG_S2C_ValidChargeDevice);

			//系统设置
			MsgFactory.AddProductLine(GameMsg_S2C_PushRatingNotification.CreateMsg, GameMsgType.MSG_S2C_PushRatingNotification);

			//活动长期配置下发
			MsgFactory.AddProductLine(GameMsg_S2C_GetProprietaryRewardResult.CreateMsg, GameMsgType.MSG_S2C_GetProprietaryRewardResult);

			//服装配饰图鉴相关协议
			MsgFactory.AddProductLine(GameMsg_S2C_RequestHandbookCostumeInfo.CreateMsg, GameMsgType.MSG_S2C_RequestHandbookCostumeInfo);
			// My collect handbook.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestMyCollectHandbook.CreateMsg, GameMsgType.MSG_S2C_RequestMyCollectHandbook);
			// Costume personal info.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestCostumePersonalInfo.CreateMsg, GameMsgType.MSG_S2C_RequestCostumePersonalInfo);
			// Set costume state.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestSetCostumeState.CreateMsg, GameMsgType.MSG_S2C_RequestSetCostumeState);
			// Cloth effect personal info.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestClothEffectPersonalInfo.CreateMsg, GameMsgType.MSG_S2C_RequestClothEffectPersonalInfo);
			// Set cloth effect state.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestSetClothEffectState.CreateMsg, GameMsgType.MSG_S2C_RequestSetClothEffectState);

			//红包相关协议
			MsgFactory.AddProductLine(GameMsg_S2C_GetRedEnvelopeListResult.CreateMsg, GameMsgType.MSG_S2C_GetRedEnvelopeListResult);
			// Anonymity update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateAnonymity.CreateMsg, GameMsgType.MSG_S2C_UpdateAnonymity);
			// New red envelope notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NewRedEnvelopeNotice.CreateMsg, GameMsgType.MSG_S2C_NewRedEnvelopeNotice);
			// Red envelope detail failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GetRedEnvelopeDetailFail.CreateMsg, GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail);
			// Red envelope detail result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetRedEnvelopeDetailResult.CreateMsg, GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult);
			// Open red envelope result.
			MsgFactory.AddProductLine(GameMsg_S2C_OpenRedEnvelopeResult.CreateMsg, GameMsgType.MSG_S2C_OpenRedEnvelopeResult);
			// The class and id both spell "Enevlope".
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateCanGetRedEnevlopeNum.CreateMsg, GameMsgType.MSG_S2C_UpdateCanGetRedEnevlopeNum);

 			//坐骑相关服务器端消息
 			MsgFactory.AddProductLine(GameMsg_S2C_RequestUseVehicleRes.CreateMsg, GameMsgType.MSG_S2C_RequestUseVehicleRes);
 			// Cancel vehicle result.
 			MsgFactory.AddProductLine(GameMsg_S2C_RequestCancelVehicleRes.CreateMsg, GameMsgType.MSG_S2C_RequestCancelVehicleRes);
 			// The class is SyncPlayerVehicleState while the id is MSG_S2C_SYNC_HorseDataNew.
 			MsgFactory.AddProductLine(GameMsg_S2C_SyncPlayerVehicleState.CreateMsg, GameMsgType.MSG_S2C_SYNC_HorseDataNew);
 			// Receive carpool vehicle.
 			MsgFactory.AddProductLine(GameMsg_S2C_ReceiveCarpoolVehicle.CreateMsg, GameMsgType.MSG_S2C_ReceiveCarpoolVehicle);
 			// Reply carpool vehicle result.
 			MsgFactory.AddProductLine(GameMsg_S2C_ReplyCarpoolVehicleRes.CreateMsg, GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes);

			//魔法阵
			MsgFactory.AddProductLine(GameMsg_S2C_SyncMagicArrayConfig.CreateMsg, GameMsgType.MSG_S2C_SyncMagicArrayConfig);
			// Preview reward result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestPreviewRewardRes.CreateMsg, GameMsgType.MSG_S2C_RequestPreviewRewardRes);
			// Exchange list result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestExchangeListRes.CreateMsg, GameMsgType.MSG_S2C_RequestExchangeListRes);
			// Refresh exchange list failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestRefreshExchangeListFail.CreateMsg, GameMsgType.MSG_S2C_RequestRefreshExchangeListFail);
			// Do exchange item result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestDoExchangeItemRes.CreateMsg, GameMsgType.MSG_S2C_RequestDoExchangeItemRes);
			// Call magic array result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestCallMagicArrayRes.CreateMsg, GameMsgType.MSG_S2C_RequestCallMagicArrayRes);
			// Free call magic array notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NoticeFreeCallMagicArray.CreateMsg, GameMsgType.MSG_S2C_NoticeFreeCallMagicArray);
			// The class is GetLuckyStarInfoRes while the id is MSG_S2C_GetLuckyStarResult.
			MsgFactory.AddProductLine(GameMsg_S2C_GetLuckyStarInfoRes.CreateMsg, GameMsgType.MSG_S2C_GetLuckyStarResult);

			//新背包相关
			MsgFactory.AddProductLine(GameMsg_S2C_MoveItemFail.CreateMsg, GameMsgType.MSG_S2C_MoveItemFail);
			// Move item success.
			MsgFactory.AddProductLine(GameMsg_S2C_MoveItemSuccess.CreateMsg, GameMsgType.MSG_S2C_MoveItemSuccess);
			// Add storage failure.
			MsgFactory.AddProductLine(GameMsg_S2C_AddStorageFail.CreateMsg, GameMsgType.MSG_S2C_AddStorageFail);
			// Add storage success.
			MsgFactory.AddProductLine(GameMsg_S2C_AddStorageSuccess.CreateMsg, GameMsgType.MSG_S2C_AddStorageSuccess);
			// Bag config sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncBagConfig.CreateMsg, GameMsgType.MSG_S2C_SyncBagConfig);
			// Storage item used notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NoticeStorageItemUsed.CreateMsg, GameMsgType.MSG_S2C_NoticeStorageItemUsed);
			// Merge to storage notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NoticeMergeToStorage.CreateMsg, GameMsgType.MSG_S2C_NoticeMergeToStorage);

			//奇迹相关
			MsgFactory.AddProductLine(GameMsg_S2C_GetDesireListSuc.CreateMsg, GameMsgType.MSG_S2C_GetDesireListSuc);
			// Remove desire success.
			MsgFactory.AddProductLine(GameMsg_S2C_RemoveDesireSuc.CreateMsg, GameMsgType.MSG_S2C_RemoveDesireSuc);
			
			//炫光神笔相关协议
			MsgFactory.AddProductLine(GameMsg_S2C_RequestGuideFinishResult.CreateMsg, GameMsgType.MSG_S2C_RequestGuideFinishResult);

			//公会相关协议
			//GodBless, BigMama
			MsgFactory.AddProductLine(GameMsg_S2C_SyncBigMamaConfig.CreateMsg, GameMsgType.MSG_S2C_SyncBigMamaConfig);
			// Stage info sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncBigMamaStageInfo.CreateMsg, GameMsgType.MSG_S2C_SyncBigMamaStageInfo);
			// Fight result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestFightBigMamaRes.CreateMsg, GameMsgType.MSG_S2C_RequestFightBigMamaRes);
			// Reward result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestGetBigMamaRewardRes.CreateMsg, GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes);
			// State notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NoticeBigMamaState.CreateMsg, GameMsgType.MSG_S2C_NoticeBigMamaState);
			// Introduce.
			MsgFactory.AddProductLine(GameMsg_S2C_BigMamaIntroduce.CreateMsg, GameMsgType.MSG_S2C_BigMamaIntroduce);
			//waiting room
			MsgFactory.AddProductLine(GameMsg_S2C_PlayerDownloading.CreateMsg, GameMsgType.MSG_S2C_PlayerDownloading);
			//花车

			MsgFactory.AddProductLine(GameMsg_S2C_TShow_EnterRes.CreateMsg, GameMsgType.MSG_S2C_TShow_EnterRes);
			// Stage info result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_GetStageInfoRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetStageInfoRes);
			// The class is GetFightingTime while the id is GetFightingTimeRes.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_GetFightingTime.CreateMsg, GameMsgType.MSG_S2C_TShow_GetFightingTimeRes);
			// Period reward result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_RequestPeriodRewardRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes);
			// Season reward result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_RequestSeasonRewardRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes);
			// Reward result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_GetRewardRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetRewardRes);
			// Sign up result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_SignUpRes.CreateMsg, GameMsgType.MSG_S2C_TShow_SignUpRes);
			// Signed up.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_SignedUp.CreateMsg, GameMsgType.MSG_S2C_TShow_SignedUp);
			// Sign up reminder.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_SignUpReminder.CreateMsg, GameMsgType.MSG_S2C_TShow_SignUpReminder);
			// Rank list result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_GetRankListRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetRankListRes);
			// Top list result uses GameMSG_ casing.
			MsgFactory.AddProductLine(GameMSG_S2C_TShow_GetTopListRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetTopListRes);
			// Saved cloth result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_GetSavedClothRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetSavedClothRes);
			// Save cloth result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_SaveClothRes.CreateMsg, GameMsgType.MSG_S2C_TShow_SaveClothRes);
			// Delete cloth group result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_DeleteClothGroupRes.CreateMsg, GameMsgType.MSG_S2C_TShow_DeleteClothGroupRes);
			// Enter backroom notify.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_NotifyEnterBackroom.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyEnterBackroom);
			// Start fighting.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_StartFighting.CreateMsg, GameMsgType.MSG_S2C_TShow_StartFighting);
			// End fighting.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_EndFighting.CreateMsg, GameMsgType.MSG_S2C_TShow_EndFighting);
			// Fight data result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_RequestFightDataRes.CreateMsg, GameMsgType.MSG_S2C_TShow_RequestFightDataRes);
			// The class is NotifyFightEndResult while the id is NotifyFightEnd.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_NotifyFightEndResult.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyFightEnd);
			// Round score notify.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_NotifyRoundScore.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyRoundScore);
			// Loading timeout.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_LoadingTimeout.CreateMsg, GameMsgType.MSG_S2C_TShow_LoadingTimeout);
			// Role round start.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_StartRoleRound.CreateMsg, GameMsgType.MSG_S2C_TShow_StartRoleRound);
			// Role score notify.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_NotifyRoleScore.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyRoleScore);
			// Posed success sits in the TShow group.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_PosedSuc.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_PosedSuc);
			// Posed failure.
			MsgFactory.AddProductLine(GameMsg_S2C_GroupAmuse_PosedFail.CreateMsg, GameMsgType.MSG_S2C_GroupAmuse_PosedFail);
		
			// Photo info result.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_GetPhotoInfoRes.CreateMsg, GameMsgType.MSG_S2C_TShow_GetPhotoInfoRes);
			// Reward notify.
			MsgFactory.AddProductLine(GameMsg_S2C_TShow_NotifyReward.CreateMsg, GameMsgType.MSG_S2C_TShow_NotifyReward);
			// The class says PraiseResult while the id says DianzanResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_TShow_PraiseResult>.Create, GameMsgType.MSG_S2C_TShow_DianzanResult);
			// The class says CallPraiseResult while the id says CallDianzanResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_TShow_CallPraiseResult>.Create, GameMsgType.MSG_S2C_TShow_CallDianzanResult);

			//朗威之星
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_ConfigData>.Create,GameMsgType.MSG_S2C_LWStarLotteryConfigData);
			// Affair result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_AffairResult>.Create,GameMsgType.MSG_S2C_AffairResult);
			// The class is LookPrivilegeResult while the id is LookPrivilegeRes.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LookPrivilegeResult>.Create,GameMsgType.MSG_S2C_LookPrivilegeRes);
			// Use privilege result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_UsePrivilegeResult>.Create,GameMsgType.MSG_S2C_UsePrivilegeResult);
			// The class is BeUsedPrivilege while the id is BeUsePrivilegeResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_BeUsedPrivilege>.Create,GameMsgType.MSG_S2C_BeUsePrivilegeResult);
			// My affair result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_MyAffairResult>.Create,GameMsgType.MSG_S2C_MyAffairResult);
			// Party info result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_GetPartyInfoRes>.Create,GameMsgType.MSG_S2C_LWStar_GetPartyInfoRes);
			// Join party result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_JoinPartyRes>.Create,GameMsgType.MSG_S2C_LWStar_JoinPartyRes);
			// The class is LWStarLotteryViewResult while the id is LWStarLotteryViewRes.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStarLotteryViewResult>.Create,GameMsgType.MSG_S2C_LWStarLotteryViewRes);
			// Join lottery result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_JoinLotteryRes>.Create,GameMsgType.MSG_S2C_LWStar_JoinLotteryRes);
			// The class is LWStarDeleteEventRes while the id is LWStar_DeleteEventRes.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStarDeleteEventRes>.Create,GameMsgType.MSG_S2C_LWStar_DeleteEventRes);
			// Photo info result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetPhotoInfoRes>.Create,GameMsgType.MSG_S2C_GetPhotoInfoRes);
			// Can get medal notice.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_NoticeCanGetMedal>.Create,GameMsgType.MSG_S2C_LWStar_NoticeCanGetMedal);
			// Exchange cloth result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_GetExchangeClothRes>.Create,GameMsgType.MSG_S2C_LWStar_GetExchangeClothRes);
			// Get medal result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_GetMedalRes>.Create,GameMsgType.MSG_S2C_LWStar_GetMedalRes);
			// Exchange result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_ExchangeRes>.Create,GameMsgType.MSG_S2C_LWStar_ExchangeRes);
			// Ranking list.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_SeeRankingList>.Create,GameMsgType.MSG_S2C_LWStar_SeeRankingList);
			// Hall of fame info result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_GetFameOfHallInfoRes>.Create,GameMsgType.MSG_S2C_LWStar_GetFameOfHallInfoRes);

			// The class spells "Chram" while the id spells "Charm".
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_SyncChramInfo>.Create,GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes);
			// Start challenge result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_StartChallengeRes>.Create,GameMsgType.MSG_S2C_LWStar_StartChallengeRes);
			// The class says StartPromotionRes while the id says StartPromoteRes.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_StartPromotionRes>.Create,GameMsgType.MSG_S2C_LWStar_StartPromoteRes);
			// End promote result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_EndPromoteRes>.Create,GameMsgType.MSG_S2C_LWStar_EndPromoteRes);
			// The class says StartPKNotify while the id says StartPKRes.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_StartPKNotify>.Create,GameMsgType.MSG_S2C_LWStar_StartPKRes);
			// Common dance end result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_CommonDanceEndResult>.Create,GameMsgType.MSG_S2C_LWStar_CommonDanceEndResult);

			// TShow single result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_TShowSingleResult>.Create, GameMsgType.MSG_S2C_LWStar_TShowSingleResult);
			// The class says TShowMultiResult while the id says TShowDanceEndResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_LWStar_TShowMultiResult>.Create, GameMsgType.MSG_S2C_LWStar_TShowDanceEndResult);


			//道具相关
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetBuffStatusRes>.Create,GameMsgType.MSG_S2C_GetBuffStatusRes);

			//新阵营
			MsgFactory.AddProductLine(GameMsg_S2C_FairyCheckReward.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK);
			// The class says FairyStorageCount while the id says FAIRYLAND_STORAGEBOX_INFO.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyStorageCount.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO);
			// The class says FairyRankRule while the id says FAIRYLAND_RANK_CONFIG.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyRankRule.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG);
			// Rank.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyRank.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_RANK);
			// Config.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyConfig.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_CONFIG);
			// The class says FairyLevelInfo while the id says FAIRYLAND_CHAPTER_INFO.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyLevelInfo.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO);
			// The class says FairyDanceFinish while the id says FAIRYLAND_END_DANCE_INFO.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyDanceFinish.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_END_DANCE_INFO);
			// Reward.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyReward.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_REWARD);
			// The class says FairyRandomReward while the id says FAIRYLAND_END_RANDOMREWARD.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyRandomReward.CreateMsg, GameMsgType.MSG_S2C_FAIRYLAND_END_RANDOMREWARD);
			// The class and id both spell "Chanllege".
			MsgFactory.AddProductLine(GameMsg_S2C_FairyChanllegeNotify.CreateMsg, GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify);
			// The class says FairyCurLevelNotify while the id says FAIRYLandCurrentChapterNotify.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyCurLevelNotify.CreateMsg, GameMsgType.MSG_S2C_FAIRYLandCurrentChapterNotify);
			// The class says FairyCurScoreNotify while the id says FAIRYLandChapterScoreNotify.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyCurScoreNotify.CreateMsg, GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify);
			// State notify.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyStateNotify.CreateMsg, GameMsgType.MSG_S2C_FAIRYLandStateNotify);
			// The class says GetFairyRoomListRes while the id says GetFairyLandRoomListResult.
			MsgFactory.AddProductLine(GameMsg_S2C_GetFairyRoomListRes.CreateMsg, GameMsgType.MSG_S2C_GetFairyLandRoomListResult);
			// Reset zero.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyResetZero.CreateMsg, GameMsgType.MSG_S2C_FairyLandResetZero);
			// The class says FairyBugChallenge while the id says FairyLandBuyChanllengeTimes.
			MsgFactory.AddProductLine(GameMsg_S2C_FairyBugChallenge.CreateMsg, GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes);

			//房间
			MsgFactory.AddProductLine(GameMsg_S2C_NewCreateRoomSuc.CreateMsg, GameMsgType.MSG_S2C_NewCreateRoomSuc);

			// Cloth effect transform info sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncClothEffectTransformInfo.CreateMsg, GameMsgType.MSG_S2C_SyncClothEffectTransformInfo);
			// Transform result.
			MsgFactory.AddProductLine(GameMsg_S2C_TransformResult.CreateMsg, GameMsgType.MSG_S2C_TransformResult);
			// Transform to other.
			MsgFactory.AddProductLine(GameMsg_S2C_TransformToOther.CreateMsg, GameMsgType.MSG_S2C_TransformToOther);
			// Cancel transform result.
			MsgFactory.AddProductLine(GameMsg_S2C_CancelTransformResult.CreateMsg, GameMsgType.MSG_S2C_CancelTransformResult);
			// Select transform title result.
			MsgFactory.AddProductLine(GameMsg_S2C_SelectTransformTitleResult.CreateMsg, GameMsgType.MSG_S2C_SelectTransformTitleResult);
			// Cancel transform title result.
			MsgFactory.AddProductLine(GameMsg_S2C_CancelTransformTitleResult.CreateMsg, GameMsgType.MSG_S2C_CancelTransformTitleResult);

			//招财猫
			MsgFactory.AddProductLine(GameMsg_S2C_GetCatTreasureInfoSuc.CreateMsg, GameMsgType.MSG_S2C_GetCatTreasureInfoSuc);
			// Request treasure times success.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestTreasureTimesSuc.CreateMsg, GameMsgType.MSG_S2C_RequestTreasureTimesSuc);
			// Bind MB treasure start.
			MsgFactory.AddProductLine(GameMsg_S2C_BindMBTreasureStart.CreateMsg, GameMsgType.MSG_S2C_BindMBTreasureStart);
			// Free call refresh.
			MsgFactory.AddProductLine(GameMsg_S2C_FreeCallRefresh.CreateMsg, GameMsgType.MSG_S2C_FreeCallRefresh);

			// Switch to other room result.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchToOtherRoomResult.CreateMsg, GameMsgType.MSG_S2C_SwitchToOtherRoomResult);
			// Switch to other room time begin.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchToOtherRoomTimeBegin.CreateMsg, GameMsgType.MSG_S2C_SwitchToOtherRoomTimeBegin);

			// Switch to room result.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchToRoomResult.CreateMsg, GameMsgType.MSG_S2C_SwitchToRoomResult);
			// Switch to room time begin.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchToRoomTimeBegin.CreateMsg, GameMsgType.MSG_S2C_SwitchToRoomTimeBegin);
			// Room event notice.
			MsgFactory.AddProductLine(GameMsg_S2C_RoomEventNotice.CreateMsg, GameMsgType.MSG_S2C_RoomEventNotice);
			// The class and id both spell "Noticy".
			MsgFactory.AddProductLine(GameMsg_S2C_RoomIntimacyNoticy.CreateMsg, GameMsgType.MSG_S2C_RoomIntimacyNoticy);

			//打地鼠房间
			MsgFactory.AddProductLine(GameMsg_S2C_GetLanternRoomListRes.CreateMsg, GameMsgType.MSG_S2C_GetLanternRoomListRes);
			// Create room success.
			MsgFactory.AddProductLine(GameMsg_S2C_CreateLanternRoomSuc.CreateMsg, GameMsgType.MSG_S2C_CreateLanternRoomSuc);
			// Create room failure.
			MsgFactory.AddProductLine(GameMsg_S2C_CreateLanternRoomFail.CreateMsg, GameMsgType.MSG_S2C_CreateLanternRoomFail);
			// The class spells "Requrie" while the id spells "Require".
			MsgFactory.AddProductLine(GameMsg_S2C_LanternRoomRequriePwd.CreateMsg, GameMsgType.MSG_S2C_LanternRoomRequirePwd);
			// Enter room failure.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterLanternRoomFail.CreateMsg, GameMsgType.MSG_S2C_EnterLanternRoomFail);
			// Prepare match.
			MsgFactory.AddProductLine(GameMsg_S2C_PrepareLanternMatch.CreateMsg, GameMsgType.MSG_S2C_PrepareLanternMatch);
			// Quit room success.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitLanternRoomSuc.CreateMsg, GameMsgType.MSG_S2C_QuitLanternRoomSuc);
			// Quit room failure.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitLanternRoomFail.CreateMsg, GameMsgType.MSG_S2C_QuitLanternRoomFail);
			// Enter player.
			MsgFactory.AddProductLine(GameMsg_S2C_EnterLanternPlayer.CreateMsg, GameMsgType.MSG_S2C_EnterLanternPlayer);
			// Quit player.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitLanternPlayer.CreateMsg, GameMsgType.MSG_S2C_QuitLanternPlayer);
			// Quit many.
			MsgFactory.AddProductLine(GameMsg_S2C_QuitLanternMany.CreateMsg, GameMsgType.MSG_S2C_QuitLanternMany);
			// Stage info change success.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeLanternStageInfoSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc);
			// Stage info change failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeLanternStageInfoFail.CreateMsg, GameMsgType.MSG_S2C_ChangeLanternStageInfoFail);
			// Ten times state change success.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeLanternTenTimesStateSuc.CreateMsg, GameMsgType.MSG_S2C_ChangeLanternTenTimesStateSuc);
			// Ten times state change failure.
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeLanternTenTimesStateFail.CreateMsg, GameMsgType.MSG_S2C_ChangeLanternTenTimesStateFail);
			// Buy ten times success.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestBuyTenTimesSuc.CreateMsg, GameMsgType.MSG_S2C_RequestBuyTenTimesSuc);
			// Buy ten times failure.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestBuyTenTimesFail.CreateMsg, GameMsgType.MSG_S2C_RequestBuyTenTimesFail);
			// Ten times free chance notice.
			MsgFactory.AddProductLine(GameMsg_S2C_NoticeTenTimesFreeChance.CreateMsg, GameMsgType.MSG_S2C_NoticeTenTimesFreeChance);
			// Target score update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateLanternTargetScore.CreateMsg, GameMsgType.MSG_S2C_UpdateLanternTargetScore);
			// Simple info.
			MsgFactory.AddProductLine(GameMsg_S2C_GetLanternSimpleInfo.CreateMsg, GameMsgType.MSG_S2C_GetLanternSimpleInfo);
			// Room player info result.
			MsgFactory.AddProductLine(GameMsg_S2C_GetLanternRoomPlayerInfoRes.CreateMsg, GameMsgType.MSG_S2C_GetLanternRoomPlayerInfoRes);
			// Switch to normal room result.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchToNormalRoomResult.CreateMsg, GameMsgType.MSG_S2C_SwitchToNormalRoomResult);
			// Switch to normal room time begin.
			MsgFactory.AddProductLine(GameMsg_S2C_SwitchToNormalRoomTimeBegin.CreateMsg, GameMsgType.MSG_S2C_SwitchToNormalRoomTimeBegin);
			// Fashion value refresh.
			MsgFactory.AddProductLine(GameMsg_S2C_RefreshFashionValue.CreateMsg, GameMsgType.MSG_S2C_RefreshFashionValue);
			// Old player fashion tips.
			MsgFactory.AddProductLine(GameMsg_S2C_OldPlayerFashionTips.CreateMsg, GameMsgType.MSG_S2C_OldPlayerFashionTips);
			// Player fashion result.
			MsgFactory.AddProductLine(GameMsg_S2C_RequestPlayerFashionResult.CreateMsg, GameMsgType.MSG_S2C_RequestPlayerFashionResult);
			// The class says GetLanternInfoResult while the id says GetLanternShopInfoResult.
			MsgFactory.AddProductLine(GameMsg_S2C_GetLanternInfoResult.CreateMsg, GameMsgType.MSG_S2C_GetLanternShopInfoResult);
			// Exchange lantern result.
			MsgFactory.AddProductLine(GameMsg_S2C_ExchangeLanternResult.CreateMsg, GameMsgType.MSG_S2C_ExchangeLanternResult);
			// Lantern stage multi end.
			MsgFactory.AddProductLine(GameMsg_S2C_LanternStageMultiEnd.CreateMsg, GameMsgType.MSG_S2C_LanternStageMultiEnd);

			//好友跟随
			MsgFactory.AddProductLine(GameMsg_S2C_FriendFollowRequirePwd.CreateMsg, GameMsgType.MSG_S2C_FriendFollowRequirePwd);
			// Follow failure.
			MsgFactory.AddProductLine(GameMsg_S2C_FriendFollowFail.CreateMsg, GameMsgType.MSG_S2C_FriendFollowFail);
			//好友数量
			MsgFactory.AddProductLine(GameMsg_S2C_ResultFriendNum.CreateMsg, GameMsgType.MSG_S2C_ResultFriendNum);
			//亲密好友系统
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_FriendGrouping>.Create, GameMsgType.MSG_S2C_FriendGrouping);
			// Friend circle info.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_FriendCircleInfo>.Create, GameMsgType.MSG_S2C_FriendCircleInfo);
			// Friend circle config info.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_FriendCircleConfigInfo>.Create, GameMsgType.MSG_S2C_FriendCircleConfigInfo);
			// Do call to friend.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_DoCallToFriend>.Create, GameMsgType.MSG_S2C_DoCallToFriend);
			// Call info result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_CallInfoRes>.Create, GameMsgType.MSG_S2C_CallInfoRes);
			//明星好友系统
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_BecomeStarFriend>.Create, GameMsgType.MSG_S2C_BecomeStarFriend);
			// Become star notify friend.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_BecomeStarNotifyFriend>.Create, GameMsgType.MSG_S2C_BecomeStarNotifyFriend);
			// Accept star friend.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_AcceptStarFriend>.Create, GameMsgType.MSG_S2C_AcceptStarFriend);
			// Accept star notify friend.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_AcceptStarNotifyFriend>.Create, GameMsgType.MSG_S2C_AcceptStarNotifyFriend);
			// Invite star friend.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_InviteStarFriend>.Create, GameMsgType.MSG_S2C_InviteStarFriend);
			// Cancel star friend.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_CancelStarFriend>.Create, GameMsgType.MSG_S2C_CancelStarFriend);
			// Star friend progress.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_StarFriendProgress>.Create, GameMsgType.MSG_S2C_StarFriendProgress);
			// Star friend config.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_StarFriendConfig>.Create, GameMsgType.MSG_S2C_StarFriendConfig);

			//大明星系统
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SyncShopData.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncShopData);
			// Headline info result; the trailing comment describes this line only.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetHeadlineInfoRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes);//咨询数据相关
			// The class says GetFansRewards while the id says GetFanRewardsRes.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetFansRewards.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetFanRewardsRes);
			// The class says GetRankRewardInfo while the id says GetRankRewardInfoRes.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetRankRewardInfo.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetRankRewardInfoRes);
			// Sign up info result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetSignUpInfoRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes);
			// Role sign up info result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetRoleSignUpInfoRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetRoleSignUpInfoRes);

			// Idols result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetIdolsRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetIdolsRes);//偶像数据相关

			// Delete idol result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_DeleteIdolRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_DeleteIdolRes);

			// Suggest idol result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetSuggestIdolRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetSuggestIdolRes);

			// The class spells "Funs" while the id spells "Fans".
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetFunsRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetFansRes);//粉丝数据相关

			// Support result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SupportRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_SupportRes);//小偶像偶像开场相关

			// Save cloth result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SaveClothRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_SaveClothRes);

			// Agent info result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetAgentInfoRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes);


			// The class says LevelUpRes while the id says ModelUpgradeRes.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_LevelUpRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes);

			// Send gift result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SendGiftRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_SendGiftRes);

			// The class says GetAnnounceList while the id says AnnouncementsList.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetAnnounceList.CreateMsg, GameMsgType.MSG_S2C_StarShow_AnnouncementsList);
			// Refresh failed.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_RefreshFailed.CreateMsg, GameMsgType.MSG_S2C_StarShow_RefreshFailed);
			// Execute result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_ExecuteRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ExecuteRes);
			// Popularity infos result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetPopularityInfosRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetPopularityInfosRes);
			// Popularity rewards result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetPopularityRewardsRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetPopularityRewardsRes);
			// Actions sync.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SyncActions.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncActions);
			// Unlock action result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_UnlockActionRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_UnlockActionRes);

			// The class says GetMyAnnounceRes while the id says GetMyAnnouncementRes.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetMyAnnounceRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes);
			// Quick finish result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_QuickFinishRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_QuickFinishRes);


			// Announcement rewards result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GetAnnRewardsRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes);
			// Cancel locked announcement result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_CancelLockedAnnRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_CancelLockedAnnRes);

			// Friend data update.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_UpdateFriendData.CreateMsg, GameMsgType.MSG_S2C_StarShow_UpdateFriendData);

			// Guest result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GuestRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GuestRes);
			// Guest all result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_GuestAllRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_GuestAllRes);
			// Receive result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_ReceiveRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ReceiveRes);
			// Receive all result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_ReceiveAllRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ReceiveAllRes);
			// Invite result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_InviteRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_InviteRes);
			// Invite refused result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_InviteRefusedRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_InviteRefusedRes);
			// Invite accepted result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_InviteAcceptedRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes);
			// Notify accepted.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_NotifyAccepted.CreateMsg, GameMsgType.MSG_S2C_StarShow_NotifyAccepted);
			// Terminate result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_TerminateRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_TerminateRes);
			// Exchange item result.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_ExchangeItemRes.CreateMsg, GameMsgType.MSG_S2C_StarShow_ExchangeItemRes);

			// All friends data sync.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SyncAllFriendsData.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncAllFriendsData);
			// Refresh sync.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SyncRefresh.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncRefresh);
			// Static data sync.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SyncStaticData.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncStaticData);
			// Role data sync.
			MsgFactory.AddProductLine(GameMsg_S2C_StarShow_SyncRoleData.CreateMsg, GameMsgType.MSG_S2C_StarShow_SyncRoleData);

			// Refresh activity result uses CreateInstance.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_StarShow_RefreshActivityRes>.Create,GameMsgType.MSG_S2C_StarShow_RefreshActivityRes); 
			
			#region Pose

			// Unlocked pose update.
			MsgFactory.AddProductLine(GameMsg_S2C_UpdateUnlockedPose.CreateMsg, GameMsgType.MSG_S2C_UpdateUnlockedPose);
			// Unlock pose result.
			MsgFactory.AddProductLine(GameMsg_S2C_UnlockPoseRes.CreateMsg, GameMsgType.MSG_S2C_UnlockPoseRes);

			#endregion Pose

			// The class says TouristRewardInfo while the id says TouristRewardInfoSuc.
			MsgFactory.AddProductLine(GameMsg_S2C_TouristRewardInfo.CreateMsg, GameMsgType.MSG_S2C_TouristRewardInfoSuc);
			// Tourist reward success.
			MsgFactory.AddProductLine(GameMsg_S2C_GetTouristRewardSuc.CreateMsg, GameMsgType.MSG_S2C_GetTouristRewardSuc);
			//称号系统
			MsgFactory.AddProductLine(GameMsg_S2C_ChangeTitleResult.CreateMsg, GameMsgType.MSG_S2C_ChangeTitleResult);
			// Title info sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncTitleInfo.CreateMsg, GameMsgType.MSG_S2C_SyncTitleInfo);
			// Title to others sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncTitleToOthers.CreateMsg, GameMsgType.MSG_S2C_SyncTitleToOthers);

			//糖果
			MsgFactory.AddProductLine(GameMsg_S2C_SyncCandyResult.CreateMsg, GameMsgType.MSG_S2C_SyncCandyResult);
			// Candy result to others sync.
			MsgFactory.AddProductLine(GameMsg_S2C_SyncCandyResultToOthers.CreateMsg, GameMsgType.MSG_S2C_SyncCandyResultToOthers);

			//1元购系统
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_UnitaryBuyStatus>.Create, GameMsgType.MSG_S2C_UnitaryBuyStatus);
			// Unitary buy info result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetUnitaryBuyInfoRes>.Create, GameMsgType.MSG_S2C_GetUnitaryBuyInfoRes);
			// Unitary buy result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_UnitaryBuy_BuyRes>.Create, GameMsgType.MSG_S2C_UnitaryBuy_BuyRes);

			//零零有你相关协议
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_InvestorsCountResult>.Create, GameMsgType.MSG_S2C_InvestorsCountResult);
			// Invest result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RequestInvestResult>.Create, GameMsgType.MSG_S2C_RequestInvestResult);
			// Investment reward result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetInvestmentRewardResult>.Create, GameMsgType.MSG_S2C_GetInvestmentRewardResult);
			// Investor receive state result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_InvestorReceiveStateResult>.Create, GameMsgType.MSG_S2C_InvestorReceiveStateResult);
			// The class and id both spell "Confige".
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetInvestmentConfige>.Create, GameMsgType.MSG_S2C_GetInvestmentConfige);
			// Reward state update.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_UpdateRewardState>.Create, GameMsgType.MSG_S2C_UpdateRewardState);
			// The id starts Msg_ as it stands.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_InvestIsNew>.Create, GameMsgType.Msg_S2C_InvestIsNew);

			//翻翻乐
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SendFlipCardConfig>.Create, GameMsgType.MSG_S2C_FlipCardConfig);
			// The class says RedPointState while the id says FlipCardRedPointState.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RedPointState>.Create, GameMsgType.MSG_S2C_FlipCardRedPointState);
			// Flip card.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_FlipCard>.Create, GameMsgType.MSG_S2C_FlipCard);
			// Refresh card.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RefreshCard>.Create, GameMsgType.MSG_S2C_RefreshCard);
			// The class says GetLuckyCard while the id says LuckyCardInfo.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetLuckyCard>.Create, GameMsgType.MSG_S2C_LuckyCardInfo);	
			// The class says GetLuckyPlayerList while the id says LuckyPlayerInfo.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetLuckyPlayerList>.Create, GameMsgType.MSG_S2C_LuckyPlayerInfo);


			//飞行活动
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_HorseRaceLampConfig>.Create , GameMsgType.MSG_S2C_HorseRaceLampConfig);
			// Horse race lamp result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_HorseRaceLampRes>.Create, GameMsgType.MSG_S2C_HorseRaceLampRes);
			//头像框
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_HeadBorder_InitDataRes>.Create, GameMsgType.MSG_S2C_HeadBorder_InitDataRes);
			// The class spells "HeadBorder" while the id spells "HeadBoder".
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_HeadBorder_Change>.Create, GameMsgType.MSG_S2C_HeadBoder_Change);
			// The class spells "HeadBoder" while the id spells "HeadBorder".
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_HeadBoder_Sync>.Create, GameMsgType.MSG_S2C_HeadBorder_Sync);	
			//红包
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RedPacketSyn>.Create, GameMsgType.MSG_S2C_RedPacketSyn);
			// Red packet config.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RedPacketConfig>.Create, GameMsgType.MSG_S2C_RedPacketConfig);
			// Full service red packet.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_FullServiceRedPacket>.Create, GameMsgType.MSG_S2C_FullServiceRedPacket);
			// Send red packet.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SendRedPacket>.Create, GameMsgType.MSG_S2C_SendRedPacket);
			// The class says GrabPacket while the id says GrabRedPacket.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GrabPacket>.Create, GameMsgType.MSG_S2C_GrabRedPacket);
			// The class and id both spell "Recieved".
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_MyRecievedPacket>.Create, GameMsgType.MSG_S2C_MyRecievedPacket);
			// The class and id both spell "Sended".
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_MySendedPacket>.Create, GameMsgType.MSG_S2C_MySendedPacket);
			// Word red packet.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_WordRedPacket>.Create, GameMsgType.MSG_S2C_WordRedPacket);
			// Cumulative MB coin notice.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_CumulativeMbCoinNotice>.Create, GameMsgType.MSG_S2C_CumulativeMbCoinNotice);
			// Red packet message box sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RedPacketMsgBoxSyn>.Create, GameMsgType.MSG_S2C_RedPacketMsgBoxSyn);
			// Hand back packet.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_HandBackPacket>.Create, GameMsgType.MSG_S2C_HandBackPacket);
			//头像表情
			MsgFactory.AddProductLine(CreateInstance<GameMSG_S2C_SendHeadEmoji>.Create, GameMsgType.MSG_S2C_SendHeadEmoji);
			// Head emoji sync uses GameMSG_ casing.
			MsgFactory.AddProductLine(CreateInstance<GameMSG_S2C_SyncHeadEmoji>.Create, GameMsgType.MSG_S2C_SyncHeadEmoji);
			// Head emoji config.
			MsgFactory.AddProductLine(CreateInstance<GameMSG_S2C_HeadEmojiConfig>.Create, GameMsgType.MSG_S2C_HeadEmojiConfig);

			//装备分解
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetClothDecomposeInfoResult>.Create, GameMsgType.MSG_S2C_GetClothDecomposeInfoResult);
			// The class says DecomposeResult while the id says ClothDecomposeResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_DecomposeResult>.Create, GameMsgType.MSG_S2C_ClothDecomposeResult);

			//玄铁商店
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetMysticalStoreInfoResult>.Create, GameMsgType.MSG_S2C_GetMysticalStoreInfoResult);
			// Mystical store info sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SyncMysticalStoreInfo>.Create, GameMsgType.MSG_S2C_SyncMysticalStoreInfo);
			// Refresh mystical store result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RefreshMysticalStoreResult>.Create, GameMsgType.MSG_S2C_RefreshMysticalStoreResult);
			// Exchange mystical item result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ExchangeMysticalItemResult>.Create, GameMsgType.MSG_S2C_ExchangeMysticalItemResult);

			//亲子系统
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RequestUseXuYuanXingRes>.Create, GameMsgType.MSG_S2C_RequestUseXuYuanXingRes);
			// Use XuYuanXing sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SynUseXuYuanXingRes>.Create, GameMsgType.MSG_S2C_SynUseXuYuanXingRes);
			// Receive use XuYuanXing.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ReceiveUseXuYuanXingRes>.Create, GameMsgType.MSG_S2C_ReceiveUseXuYuanXingRes);
			// Accept use XuYuanXing sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SynAcceptUseXuYuanXingRes>.Create, GameMsgType.MSG_S2C_SynAcceptUseXuYuanXingRes);


			// Use XingYuan request result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RequestUseXingYuanRes>.Create, GameMsgType.MSG_S2C_RequestUseXingYuanRes);
			// The class and id both spell "Synt".
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SyntUseXingYuanRes>.Create, GameMsgType.MSG_S2C_SyntUseXingYuanRes);
			// Receive use XingYuan.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ReceiveUseXingYuanRes>.Create, GameMsgType.MSG_S2C_ReceiveUseXingYuanRes);
			// Accept use XingYuan sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SynAcceptUseXingYuanRes>.Create, GameMsgType.MSG_S2C_SynAcceptUseXingYuanRes);


			// Child by parent ID result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetChildByParentIDRes>.Create, GameMsgType.MSG_S2C_GetChildByParentIDRes);
			// Home info result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_GetHomeInfoRes>.Create, GameMsgType.MSG_S2C_GetHomeInfoRes);
			// Out or not result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_RequestOutOrNotRes>.Create, GameMsgType.MSG_S2C_RequestOutOrNotRes);
			// Child attr info sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SynChildAttrInfo>.Create, GameMsgType.MSG_S2C_SynChildAttrInfo);
			// Send away child result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SendAwayChildRes>.Create, GameMsgType.MSG_S2C_SendAwayChildRes);
			// Change child name result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ChangeChildNameRes>.Create, GameMsgType.MSG_S2C_ChangeChildNameRes);
			// Child dress up result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ChildDressUpRes>.Create, GameMsgType.MSG_S2C_ChildDressUpRes);
			// Divorced sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SynDivorced>.Create, GameMsgType.MSG_S2C_SynDivorced);
			// Child config.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_ChildConfig>.Create, GameMsgType.MSG_S2C_ChildConfig);

			//名片
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_BusinessCardConfig>.Create,GameMsgType.MSG_S2C_BusinessCardConfig);
            // The class says BusinessCardActiveUnLock while the id says BusinessCardUnlockCard.
            MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_BusinessCardActiveUnLock>.Create,GameMsgType.MSG_S2C_BusinessCardUnlockCard);
            // The class says BusinessCardRequireInfo while the id says
            // BusinessCardRequireCardInfo.
            MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_BusinessCardRequireInfo>.Create,GameMsgType.MSG_S2C_BusinessCardRequireCardInfo);
            // Business card equip.
            MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_BusinessCardEquip>.Create, GameMsgType.MSG_S2C_BusinessCardEquip);
			//导师系统
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMParcloseBriefInfoResult>.Create, GameMsgType.MSG_S2C_GetParcloseBriefInfoResult);
			// The SM prefix is only in the class names here.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMParcloseDetailedInfoResult>.Create, GameMsgType.MSG_S2C_GetParcloseDetailedInfoResult);
			// Invited by friend.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMInvitedByFriend>.Create, GameMsgType.MSG_S2C_InvitedByFriend);
			// The class is StarMentorGetInviteList while the id is MSG_S2C_FriendList.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_StarMentorGetInviteList>.Create, GameMsgType.MSG_S2C_FriendList);
			// Inviting friend result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMInvitingFriendResult>.Create, GameMsgType.MSG_S2C_InvitingFriendResult);
			// The class is StarMentorGetMentorList while the id is MSG_S2C_MentorList.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_StarMentorGetMentorList>.Create, GameMsgType.MSG_S2C_MentorList);
			// Select mentor result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMSelectMentorResult>.Create, GameMsgType.MSG_S2C_SelectMentorResult);
			// Mentor select sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMSyncMentorSelect>.Create, GameMsgType.MSG_S2C_SyncMentorSelect);
			// Parclose info sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMSyncParcloseInfo>.Create, GameMsgType.MSG_S2C_SyncParcloseInfo);
			// Parclose close sync.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMSyncParcloseClose>.Create, GameMsgType.MSG_S2C_SyncParcloseClose);
			// Refresh mentor result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMRefreshMentorResult>.Create, GameMsgType.MSG_S2C_RefreshMentorResult);
			// Mentor refresh reset.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMMentorRefreshReset>.Create, GameMsgType.MSG_S2C_MentorRefreshReset);
			// Mentor rank result.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMMentorRankResult>.Create, GameMsgType.MSG_S2C_MentorRankResult);
			// The class is SMRankRewardResult while the id is MSG_S2C_MentorRankRewardResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMRankRewardResult>.Create, GameMsgType.MSG_S2C_MentorRankRewardResult);		
			// The class is SMOpenBoxResult while the id is MSG_S2C_OpenStarMentorBoxResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMOpenBoxResult>.Create, GameMsgType.MSG_S2C_OpenStarMentorBoxResult);		
			// The class is SMDanceResult while the id is MSG_S2C_DanceResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMDanceResult>.Create, GameMsgType.MSG_S2C_DanceResult);		
			// The class is SMAcceptOrRefuseResult while the id is MSG_S2C_HostRespondResult.
			MsgFactory.AddProductLine(CreateInstance<GameMsg_S2C_SMAcceptOrRefuseResult>.Create, GameMsgType.MSG_S2C_HostRespondResult);
		}


	}
}
