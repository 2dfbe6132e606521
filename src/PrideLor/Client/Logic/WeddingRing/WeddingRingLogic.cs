/*
 * Registers handlers for wedding ring server messages and passes successful get and level-up
 * results to WeddingRingData, with the ring's special flag and config index. A result whose error
 * code is not Error.OK changes nothing.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic.Loading;


namespace PrideLor.Client.Logic.WeddingRing
{
	public class WeddingRingLogic : BaseLogic
	{
		public WeddingRingLogic (NetMsgObserver netObserver) : base(netObserver)
		{}
		
		static GameObject gameObject = null;
		
		public override void RegistNetMessage()
		{ 
			base.RegistNetMessage();
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncWeddingRingAction,new NetMsgProcessor(OnSyncRingAction));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetWeddingRingResult,new NetMsgProcessor(OnGetRingResult));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpWeddingRingResult,new NetMsgProcessor(OnLevelUpResult));
		   
		}

		void OnLevelUpResult(GameMsgBase Msg)
		{
			GameMsg_S2C_LevelUpWeddingRingResult result = Msg as GameMsg_S2C_LevelUpWeddingRingResult;
			if(result != null)
			{
				if(result.m_nError == (int)Error.OK)
				{
					// Cast to uint to match the config Index that WeddingRingData compares
					// against.
					WeddingRingData.UpdateUplevelRing(result.m_bSpecial,(uint)result.m_nIndex);
				}
			}
		}

		void OnGetRingResult(GameMsgBase Msg)
		{
			GameMsg_S2C_GetWeddingRingResult result = Msg as GameMsg_S2C_GetWeddingRingResult;
			if(result != null)
			{
				if(result.m_nError == (int)Error.OK)
				{
					// For a common ring this also moves the received threshold and recomputes
					// which ring can be taken next.
					WeddingRingData.UpdateReceiveRing(result.m_bSpecial,(uint)result.m_nIndex);
				}
			}
		}

		void OnSyncRingAction(GameMsgBase Msg)
		{
			GameMsg_S2C_SyncWeddingRingAction result = Msg as GameMsg_S2C_SyncWeddingRingAction;
		}

		public static WeddingRingLogic CreateLogic(NetMsgObserver netObserver)
		{
			return new WeddingRingLogic(netObserver);
		}
		
	}
}
