/*
 * Connects server messages about bless cards and couple status to the static state in
 * BlessCardData. RequestCoupleInfo sends a couple info request and waits for its result, whose
 * handler stores the couple's card info. Activation and selection messages then edit that stored
 * state, and separation or divorce messages reset the style unlocks. Each handler casts the
 * message with as and ignores anything of another type.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Wedding;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;

namespace PrideLor.Client.Logic.WeddingBlessCard
{
	public class BlessCardLogic : BaseLogic
	{
		public BlessCardLogic (NetMsgObserver netObserver) : base(netObserver)
		{
		}

		static GameObject gameObject = null;

		public override void RegistNetMessage()
		{
			// The Result handlers check a result code before applying a change; the Syn handlers
			// apply theirs without one.
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ActivateBlessCardStyleResult, new NetMsgProcessor(OnActivateCardStyle));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ActivateBlessCardStyleSyn, new NetMsgProcessor(OnActivateCardStyleSyn));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectBlessCardStyleResult, new NetMsgProcessor(OnSelectCardStyle));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoupleInfoResult, new NetMsgProcessor(OnGetCoupleInfoResponse));
			NetObserver.AddNetMsgProcessor((GameMsgType)(ushort)GameMsgType.MSG_S2C_SelectBlessCardStyleSyn,new NetMsgProcessor(OnRefreshSelectStyle));
			// Four separation and divorce message types all lead to the same unlock reset.
			NetObserver.AddNetMsgProcessor((GameMsgType)(ushort)GameMsgType.MSG_S2C_NotifyBeSeparated,new NetMsgProcessor(NotifyBeSeparated));
			NetObserver.AddNetMsgProcessor((GameMsgType)(ushort)GameMsgType.MSG_S2C_NotifyDivorced,new NetMsgProcessor(NotifyBeSeparated));
			NetObserver.AddNetMsgProcessor((GameMsgType)(ushort)GameMsgType.MSG_S2C_RequestSeparateSuc,new NetMsgProcessor(NotifyBeSeparated));
			NetObserver.AddNetMsgProcessor((GameMsgType)(ushort)GameMsgType.MSG_S2C_RequestDivorceSuc,new NetMsgProcessor(NotifyBeSeparated));
			base.RegistNetMessage();
		}

		public static BlessCardLogic CreateLogic(NetMsgObserver netObserver)
		{
			return new BlessCardLogic(netObserver);
		}

		public static void RequestCoupleInfo(uint coupleId)
		{
			GameMsg_C2S_GetCoupleInfo getCoupleInfoRequest = new GameMsg_C2S_GetCoupleInfo();
			getCoupleInfoRequest.coupleID = coupleId;
			NetworkMgr.SendMsg(getCoupleInfoRequest);
			// The wait is tied to the GetCoupleInfoResult type, the same message
			// OnGetCoupleInfoResponse handles.
			MsgWaitMgr.StartWaiting((GameMsgType)(ushort)GameMsgType.MSG_S2C_GetCoupleInfoResult);
		}

		//祝福卡片通知
		void OnActivateCardStyle(GameMsgBase msg)
		{
			GameMsg_S2C_ActivateBlessCardStyleResult result = msg as GameMsg_S2C_ActivateBlessCardStyleResult;
			if (result != null)
			{
				// Present counts as success alongside OK; any other result leaves the style
				// locked.
				if(result.m_ActivateResult == ActivateCardResult.OK || result.m_ActivateResult == ActivateCardResult.Present)
				{
					BlessCardData.RefreshStyleInfo(result.m_ActivateStyleID);
				}

			}
		}
		void OnActivateCardStyleSyn(GameMsgBase msg)
		{
			GameMsg_S2C_ActivateBlessCardStyleSyn result = msg as GameMsg_S2C_ActivateBlessCardStyleSyn;
			if (result != null)
			{
				BlessCardData.RefreshStyleInfo(result.m_ActivateStyleID);
			}
		}

		void OnSelectCardStyle(GameMsgBase msg)
		{
			GameMsg_S2C_SelectBlessCardStyleResult result = msg as GameMsg_S2C_SelectBlessCardStyleResult;
			if (result != null)
			{
				// Without card info stored by an earlier couple info response the selection is
				// dropped; the style list is not re-sorted, so the newly selected card reaches the
				// front only on the next SortStyleList call.
				if(result.m_SelectResult == SelectCardResult.OK && BlessCardData.m_BlessCardInfo != null)
				{
					BlessCardData.m_BlessCardInfo.m_StyleId = result.m_SelectStyleID;
				}
			}
		}
		void OnGetCoupleInfoResponse(GameMsgBase msg)
		{
			GameMsg_S2C_GetCoupleInfoResult result = msg as GameMsg_S2C_GetCoupleInfoResult;
			if (result != null)
			{
				// Replaces the whole reference, so selections applied to the previous object are
				// not carried over.
				BlessCardData.SerializeCurStyleInfo(result.m_BlessCardInfo);
			}
		}

		void OnRefreshSelectStyle(GameMsgBase msg)
		{
			GameMsg_S2C_SelectBlessCardStyleSyn refreshStyle = msg as GameMsg_S2C_SelectBlessCardStyleSyn;
			if (refreshStyle != null)
			{
				if (BlessCardData.m_BlessCardInfo != null)
				{
					// Same update as a successful select result, applied whenever card info is
					// present.
					BlessCardData.m_BlessCardInfo.m_StyleId = refreshStyle.m_SelectStyleID;
				}
			}
		}

		private void NotifyBeSeparated(GameMsgBase msg)
		{
			// Keeps only style 1 unlocked rather than clearing all card data.
			BlessCardData.ClearUnlockInfo();
		}

	}
}
