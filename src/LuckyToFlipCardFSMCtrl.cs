/*
 * Connects a card-flip panel to server flip results, PlayMaker state machines and reward item
 * slots. Start registers OnReceiveFlipResultInfo for the flip-result message. A click goes through
 * m_MainFlipCtrl.OnClickFlip, which receives a confirm callback that sends either a single-card
 * request (type 0, the clicked id) or a flip-all request (type 1, id m_MaxKey), with
 * OnHideFlipBlocking passed along. On a result, the handler writes the rare, point and all card
 * ids into the main FSM. It then stores the reward infos by type in LuckyToFlipData, fills item
 * slots and fires "FlipCard" on a card FSM. Card ids index m_CardFSM and m_Items directly.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LuckyToFlip;
using UnityEngine;

public class LuckyToFlipCardFSMCtrl : NetMonoBehaviour
{
	[SerializeField]
	private PlayMakerFSM[] m_CardFSM;

	[SerializeField]
	private PlayMakerFSM m_MainFSM;

	[SerializeField]
	private GlobUI_GoodsItem[] m_Items;

	[SerializeField]
	private LuckyToFlipTipsFSMCtrl m_TipsFSMCtrl;

	[SerializeField]
	private LuckyToFlip_Control m_MainFlipCtrl;

	/// <summary>
	/// Serves as the card id of a flip-all request and as the result id that means all cards were
	/// flipped; with the default 9, slots 0 to 8 are filled.
	/// </summary>
	[SerializeField]
	private byte m_MaxKey = 9;

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FlipCard, OnReceiveFlipResultInfo);
	}

	/// <summary>
	/// Closing a card only clears its IsOpen flag; opening it also shows that card's stored reward
	/// in its item slot.
	/// </summary>
	public void UpdateCardOpenState(int cardId, bool isOpen)
	{
		PlayMakerFSM fsm = GetFSMByID(cardId);
		if (fsm != null)
		{
			fsm.FsmVariables.GetFsmBool("IsOpen").Value = isOpen;
		}
		int openedCardId = -1;
		if (!isOpen)
		{
			return;
		}
		// The key scan only checks that the id exists in CardIdDict; if it is absent, openedCardId
		// stays -1 and no reward is shown.
		foreach (byte key in LuckyToFlipData.CardIdDict.Keys)
		{
			if (key == cardId)
			{
				openedCardId = key;
				break;
			}
		}
		if (openedCardId >= 0)
		{
			HandleFlipCardRewardInfo(LuckyToFlipData.CardIdDict[(byte)openedCardId]);
		}
	}

	public void InitCard(int cardId)
	{
		PlayMakerFSM fsm = GetFSMByID(cardId);
		if (fsm != null)
		{
			fsm.SendEvent("Init");
		}
	}

	/// <summary>
	/// The result handler passes -1 here and in the next two setters when that kind of reward is
	/// missing.
	/// </summary>
	public void UpdateRareId(int cardId)
	{
		SetFsmIntValue(m_MainFSM, "RareId", cardId);
	}

	public void UpdatePointId(int cardId)
	{
		SetFsmIntValue(m_MainFSM, "PointId", cardId);
	}

	public void UpdateAllId(int cardId)
	{
		SetFsmIntValue(m_MainFSM, "AllId", cardId);
	}

	/// <summary>
	/// Passed as the callback of every flip request and called directly on an error result, so the
	/// main FSM leaves its blocking state either way.
	/// </summary>
	public void OnHideFlipBlocking()
	{
		if (m_MainFSM != null)
		{
			m_MainFSM.SendEvent("OnFinishFlip");
		}
	}

	/// <summary>
	/// The third argument is false here and true in OnClickAll; the card id comes back to
	/// DoConfirmSingleCard as the callback data.
	/// </summary>
	private void OnClickCard(int cardId)
	{
		if (m_MainFlipCtrl != null)
		{
			m_MainFlipCtrl.OnClickFlip(DoConfirmSingleCard, cardId, false);
		}
	}

	/// <summary>
	/// The boxed value is unboxed as int and then narrowed to byte, so it must be a boxed int; a
	/// boxed byte would throw InvalidCastException.
	/// </summary>
	private void DoConfirmSingleCard(object cardId)
	{
		MsgSender.SendMsg(delegate(GameMsg_C2S_FlipCard msg)
		{
			msg.m_CardID = (byte)(int)cardId;
			msg.m_Type = 0;
		}, OnHideFlipBlocking, GameMsgType.MSG_S2C_FlipCard);
	}

	private void OnReceiveFlipResultInfo(GameMsgBase Msg)
	{
		GameMsg_S2C_FlipCard gameMsg_S2C_FlipCard = Msg as GameMsg_S2C_FlipCard;
		if (gameMsg_S2C_FlipCard != null)
		{
			// Error code 0 is success; any other code takes the error branch below.
			if (gameMsg_S2C_FlipCard.m_ErrorCode == 0)
			{
				FlipCardRewardInfo flipCardRewardInfo = null;
				// A missing reward of a kind writes -1 into its FSM variable, so stale ids from an
				// earlier flip are overwritten.
				UpdateRareId((gameMsg_S2C_FlipCard.RareReward == null) ? (-1) : gameMsg_S2C_FlipCard.RareReward.m_CardId);
				UpdatePointId((gameMsg_S2C_FlipCard.SuperReward == null) ? (-1) : gameMsg_S2C_FlipCard.SuperReward.m_CardId);
				UpdateAllId((gameMsg_S2C_FlipCard.AggregateReward == null) ? (-1) : gameMsg_S2C_FlipCard.AggregateReward.m_CardId);
				SetRewardType(gameMsg_S2C_FlipCard.RareReward);
				SetRewardType(gameMsg_S2C_FlipCard.SuperReward);
				SetRewardType(gameMsg_S2C_FlipCard.AggregateReward);
				// For a flip-all result, slots 0 to m_MaxKey-1 are filled from GetInfoById and
				// cards with no info are skipped; only card 0's FSM gets the flip event.
				if (gameMsg_S2C_FlipCard.m_CardID == m_MaxKey)
				{
					for (byte b = 0; b < m_MaxKey; b = (byte)(b + 1))
					{
						flipCardRewardInfo = gameMsg_S2C_FlipCard.GetInfoById(b);
						if (flipCardRewardInfo != null)
						{
							HandleFlipCardRewardInfo(flipCardRewardInfo);
						}
					}
					FlipCard(0);
				}
				else if (gameMsg_S2C_FlipCard.m_FlipCardReward.Count > 0)
				{
					flipCardRewardInfo = gameMsg_S2C_FlipCard.m_FlipCardReward[0];
					HandleFlipCardRewardInfo(flipCardRewardInfo);
					FlipCard(gameMsg_S2C_FlipCard.m_CardID);
				}
			}
			else
			{
				OnHideFlipBlocking();
				// The tip key is built from the code, e.g. error 3 gives "FlipResult_3".
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FlipResult_" + gameMsg_S2C_FlipCard.m_ErrorCode), null);
			}
			// The consume display is refreshed after both success and error.
			if (m_MainFlipCtrl != null)
			{
				m_MainFlipCtrl.ShowFlipCardConsume();
			}
		}
	}

	/// <summary>
	/// Each stored reward is later read and cleared by LuckyToFlipTipsFSMCtrl.GetRewardInfoByState;
	/// null infos and other reward types are ignored.
	/// </summary>
	private void SetRewardType(FlipCardRewardInfo info)
	{
		if (info != null)
		{
			switch (info.m_RewardType)
			{
			case FlipRewardType.Rare:
				LuckyToFlipData.RareCardRewardInfo = info;
				break;
			case FlipRewardType.Super:
				LuckyToFlipData.SuperCardRewardInfo = info;
				break;
			case FlipRewardType.Aggregate:
				LuckyToFlipData.AggregateCardRewardInfo = info;
				break;
			}
		}
	}

	private GlobUI_GoodsItem GetItemById(byte itemId)
	{
		// A byte id cannot be negative, so only the upper bound is checked; an id past the array
		// yields null and an error log.
		return (m_Items != null && itemId < m_Items.Length) ? m_Items[itemId] : null;
	}

	/// <summary>
	/// Item rewards pass the reward object; currency rewards map the money type and cast the amount
	/// to int.
	/// </summary>
	private void HandleFlipCardRewardInfo(FlipedCardRewardInfo info)
	{
		if (info != null)
		{
			GlobUI_GoodsItem itemById = GetItemById(info.m_CardId);
			if (itemById == null)
			{
				Debug.LogError("LuckyToFlipCardFSMCtrl.HandleFlipCardRewardInfo can not find item. id:" + info.m_CardId);
			}
			else if (info.m_MoneyType == Money_Type.Item)
			{
				itemById.InitGlobItem(info.m_Reward);
			}
			else
			{
				itemById.InitGlobItem(GetNumericaltype(info.m_MoneyType), (int)info.m_Money);
			}
		}
	}

	private ItemNumerical_Type GetNumericaltype(Money_Type money_Type)
	{
		switch (money_Type)
		{
		case Money_Type.MB:
			return ItemNumerical_Type.MCoin;
		case Money_Type.GoldCoin:
			return ItemNumerical_Type.Money;
		case Money_Type.MBbind:
			return ItemNumerical_Type.MBCoin;
		default:
			// Unmapped money types become None, and the slot is still initialised with the amount.
			return ItemNumerical_Type.None;
		}
	}

	private void OnClickAll()
	{
		if (m_MainFlipCtrl != null)
		{
			m_MainFlipCtrl.OnClickFlip(DoConfirmAll, null, true);
		}
	}

	private void DoConfirmAll(object data)
	{
		MsgSender.SendMsg(delegate(GameMsg_C2S_FlipCard msg)
		{
			msg.m_CardID = m_MaxKey;
			msg.m_Type = 1;
		}, OnHideFlipBlocking, GameMsgType.MSG_S2C_FlipCard);
	}

	private void OnOpenCard(int cardId)
	{
	}

	private void FlipCard(int cardId)
	{
		PlayMakerFSM fsm = GetFSMByID(cardId);
		if (fsm != null)
		{
			fsm.SendEvent("FlipCard");
		}
	}

	private PlayMakerFSM GetFSMByID(int cardId)
	{
		// Ids at or past the array length give null, and callers then skip the FSM event.
		if (m_CardFSM != null && cardId < m_CardFSM.Length)
		{
			return m_CardFSM[cardId];
		}
		return null;
	}

	private void SetFsmIntValue(PlayMakerFSM fsm, string valueName, int val)
	{
		if (!(fsm == null))
		{
			// A missing variable name leaves the FSM unchanged without an error.
			HutongGames.PlayMaker.FsmInt fsmInt = fsm.FsmVariables.FindFsmInt(valueName);
			if (fsmInt != null)
			{
				fsmInt.Value = val;
			}
		}
	}

	private void OnFinishFlip()
	{
		m_MainFlipCtrl.ShowFlipCardConsume();
	}
}
