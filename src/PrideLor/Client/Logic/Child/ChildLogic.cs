/*
 * Client-side handlers for child features. RegistNetMessage binds server message types to private
 * callbacks. Each callback casts the incoming GameMsgBase to its concrete type and ignores
 * anything that doesn't cast. Results go to the shared static ChildData store, to the scene
 * through CommonLogicData.UnityLogic, or into tips whose text is looked up by a key prefix plus
 * the server's numeric code. Two parallel flows, XuYuanXing and XingYuan, ask the married partner
 * with a yes/no box, send the answer back, and on acceptance play a CG by switching scene.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
namespace PrideLor.Client.Logic.Child
{
    /// <summary>
    /// Declares no fields of its own, so all state it reads or changes lives in static data classes
    /// such as ChildData, CoupleData and CommonLogicData.
    /// </summary>
    public class ChildLogic:BaseLogic
    {
        public ChildLogic(NetMsgObserver netObserver) : base(netObserver)
        {}
        public override void RegistNetMessage()
        {
            // The base class registrations are added before the child-specific ones.
            base.RegistNetMessage();
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetHomeInfoRes, new NetMsgProcessor(this.OnGetHomeInfoRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestOutOrNotRes, new NetMsgProcessor(this.OnRequestOutOrNotRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynChildAttrInfo, new NetMsgProcessor(this.OnSynChildAttrInfo));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUseXuYuanXingRes, new NetMsgProcessor(this.OnRequestUseXuYuanXingRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynUseXuYuanXingRes, new NetMsgProcessor(this.OnSynUseXuYuanXingRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReceiveUseXuYuanXingRes, new NetMsgProcessor(this.OnReceiveUseXYXRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynAcceptUseXuYuanXingRes, new NetMsgProcessor(this.OnSynAcceptUseXYXRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUseXingYuanRes, new NetMsgProcessor(this.OnRequestUseXingyuanRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyntUseXingYuanRes, new NetMsgProcessor(this.OnSynUseXingYuanRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReceiveUseXingYuanRes, new NetMsgProcessor(this.OnReceiveUseXingYuanRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynAcceptUseXingYuanRes, new NetMsgProcessor(this.OnSynAcceptUseXingYuanRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendAwayChildRes, new NetMsgProcessor(this.OnSendAwayChildRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChildDressUpRes, new NetMsgProcessor(this.OnChildDressUpRes));
            // Both divorce-request success and the divorce notice map to the same handler, which
            // wipes local child data; the sync message on the next lines goes to OnBeSeparated
            // instead.
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, new NetMsgProcessor(this.OnRefreshCoupleState));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, new NetMsgProcessor(this.OnRefreshCoupleState));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynDivorced, new NetMsgProcessor(this.OnBeSeparated));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeChildNameRes, new NetMsgProcessor(this.OnChangeChildNameRes));
            this.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChildConfig, new NetMsgProcessor(this.OnGetChildConfig));
        }
		
		/// <summary>
		/// Clears all cached child data without reading the message, so it serves either registered
		/// message type.
		/// </summary>
		void OnRefreshCoupleState(GameMsgBase Msg)
		{
			ChildData.ClearChildData();
		}
		
		void OnBeSeparated(GameMsgBase Msg)
		{
			GameMsg_S2C_SynDivorced res = Msg as GameMsg_S2C_SynDivorced;
            if (res != null)
            {
				// Removes the child from the scene by the role ID carried in the message.
				CommonLogicData.UnityLogic.RemoveChildByDivorced(res.m_RoleID);
            }
		}
		
		void OnChildDressUpRes(GameMsgBase Msg)
		{
			GameMsg_S2C_ChildDressUpRes res = Msg as GameMsg_S2C_ChildDressUpRes;
            if (res != null)
            {
                // Zero is success; any other code becomes the tip key suffix, e.g. code 3 looks up
                // "ChildDressUpError_3".
                if(res.m_requestRes == 0)
                {
                    ChildData.RefreshChildAttr(res.m_RefreshAttr);
                }
				else
				{
					string tip = Data.Tips.SystemTips.GetTipsContent("ChildDressUpError_" + res.m_requestRes.ToString());
				    TipsBoxControl.ShowOKTipsBox(tip, null);
				}
            }
		}
		
		
		void OnSynChildAttrInfo(GameMsgBase Msg)
        {
            GameMsg_S2C_SynChildAttrInfo res = Msg as GameMsg_S2C_SynChildAttrInfo;
            if (res != null)
            {
                // Every sync updates the store; only sync type 2 also passes the attributes to
                // ChangeOutChild on the scene logic.
                ChildData.SynRefreshChildAtte(res.m_RefreshAttr);
                
                if (res.m_SynType == 2)
                {
                    CommonLogicData.UnityLogic.ChangeOutChild(res.m_RefreshAttr);
                }
            }
        }

        void OnSendAwayChildRes(GameMsgBase Msg)
        {
            GameMsg_S2C_SendAwayChildRes res = Msg as GameMsg_S2C_SendAwayChildRes;
            if (res != null)
            {
                if (res.m_requestRes == 0)
                {
					
					// If the main player sent the child away, the SongZou CG plays; anyone else
					// gets a message box entry naming the partner and the child.
					if(res.m_RoleID == CommonLogicData.MainPlayerID)
					{
						SceneSwitchMgr.TrySwitch(new ChildCGSceneSwitch(CGType.SongZou));
					}
					else
					{
						string tip = Data.Tips.SystemTips.GetTipsContent("MsgBox_ChildSendAway",CoupleData.CoupleName,res.m_ChildName);
						MsgBoxData.AddMsg(MsgBoxInfoType.UI_Button,UIFlag.ui_childhome,null,tip);
					}
					
					// Runs after either branch, so both sides drop the child by its ID.
					ChildData.DeletChildInfo(res.m_ChildID);
					
                }else
				{
					TipsBoxControl.ShowOKTipsBox(Data.Tips.SystemTips.GetTipsContent("SendAwayChild_Error_"+res.m_requestRes.ToString()), null);
				}
            }
        }

        void OnSynAcceptUseXingYuanRes(GameMsgBase Msg)
        {
            GameMsg_S2C_SynAcceptUseXingYuanRes res = Msg as GameMsg_S2C_SynAcceptUseXingYuanRes;
            if (res != null)
            {
                // With error 0, m_IsAccept decides between playing the XinYuan CG and a tip saying
                // the partner refused.
                if(res.m_Error == 0)
				{
					if(res.m_IsAccept)
					{
						SceneSwitchMgr.TrySwitch(new ChildCGSceneSwitch(CGType.XinYuan));
					}
					else
					{
						TipsBoxControl.ShowOKTipsBox(Data.Tips.SystemTips.GetTipsContent("RequestChild_RefuseUse"), null);
					}
					
					
				}else
				{
					string tip = Data.Tips.SystemTips.GetTipsContent("ReceiveXingyuan_Error_"+res.m_Error.ToString());
					TipsBoxControl.ShowOKTipsBox(tip, null);
				}
            }
        }

        void OnReceiveUseXingYuanRes(GameMsgBase Msg)
        {
            GameMsg_S2C_ReceiveUseXingYuanRes res = Msg as GameMsg_S2C_ReceiveUseXingYuanRes;
            // Nothing happens when m_IsAccept is false, so a refusal sent from this client gets no
            // further UI here.
            if (res != null && res.m_IsAccept)
            {
					if(res.m_Error == 0)
					{
						SceneSwitchMgr.TrySwitch(new ChildCGSceneSwitch(CGType.XinYuan));
					}
					else
					{
						string tip = Data.Tips.SystemTips.GetTipsContent("ReceiveXingyuan_Error_"+res.m_Error.ToString());
						TipsBoxControl.ShowOKTipsBox(tip, null);
					}
            }
        }

        void OnSynUseXingYuanRes(GameMsgBase Msg)
        {
			// The yes/no box appears only when married and ChildData.CanShowRequest allows it;
			// otherwise this client sends no answer.
			if(CoupleData.m_MyCoupleInfo.m_HasMarried && ChildData.CanShowRequest())
			{
				TipsBoxControl.ShowYesNoTipsBox(Data.Tips.SystemTips.GetTipsContent("RequestChild_SynUseXingYuan"),AgreeUseXY,RefuseUseXY);
			}
        }

        void RefuseUseXY()
        {
            // The lambda fills the outgoing message; the S2C type passed with it is the one
            // OnReceiveUseXingYuanRes handles.
            MsgSender.SendMsg<GameMsg_C2S_ReceiveUseXingYuan>((msg) => {
                if (msg != null)
                {
                    msg.m_IsAgree = false;
                }
			}, GameMsgType.MSG_S2C_ReceiveUseXingYuanRes);
        }

        void AgreeUseXY()
        {
            MsgSender.SendMsg<GameMsg_C2S_ReceiveUseXingYuan>((msg) => {
                if (msg != null)
                {
                    msg.m_IsAgree = true;
                }
            }, GameMsgType.MSG_S2C_ReceiveUseXingYuanRes);
        }

        void OnRequestUseXingyuanRes(GameMsgBase Msg)
        {
            GameMsg_S2C_RequestUseXingYuanRes res = Msg as GameMsg_S2C_RequestUseXingYuanRes;
            if (res != null)
            {
                // Only failures produce a tip; a zero result shows nothing here.
                if (res.m_requestRes != 0)
                {
					string tip = Data.Tips.SystemTips.GetTipsContent("ChildUseXingyuan_Error_"+res.m_requestRes.ToString());
					TipsBoxControl.ShowOKTipsBox(tip,null);
                }
            }
        }

        void OnSynAcceptUseXYXRes(GameMsgBase Msg)
        {
            GameMsg_S2C_SynAcceptUseXuYuanXingRes res = Msg as GameMsg_S2C_SynAcceptUseXuYuanXingRes;
            if (res != null)
            {
                if (res.m_Error == 0)
                {
					if(res.m_IsAcceptUse)
					{
						// The flag is set before the scene switch, so it is already true when the
						// XuYuanXing CG starts.
						ChildData.CanGetXinYuan = true;
						SceneSwitchMgr.TrySwitch(new ChildCGSceneSwitch(CGType.XuYuanXing));
					}
					else
					{
						TipsBoxControl.ShowOKTipsBox(Data.Tips.SystemTips.GetTipsContent("RequestChild_RefuseUse"), null);
					}
				}else
				{
					string tip = Data.Tips.SystemTips.GetTipsContent("RequestChild_ReceiveUseeError_" + res.m_Error.ToString());
					TipsBoxControl.ShowOKTipsBox(tip, null);
				}
            }
        }
		
		void OnReceiveUseXYXRes(GameMsgBase Msg)
        {
            GameMsg_S2C_ReceiveUseXuYuanXingRes res = Msg as GameMsg_S2C_ReceiveUseXuYuanXingRes;
            if (res != null && res.m_IsAccept)
            {
				// Here m_IsSuccess is a numeric code, not a bool: 0 plays the CG, and other values
				// pick a tip using the same key prefix as OnSynAcceptUseXYXRes.
				if (res.m_IsSuccess == 0)
				{
					SceneSwitchMgr.TrySwitch(new ChildCGSceneSwitch(CGType.XuYuanXing));
				}
				else
				{
					string tip = Data.Tips.SystemTips.GetTipsContent("RequestChild_ReceiveUseeError_" + res.m_IsSuccess.ToString());
					TipsBoxControl.ShowOKTipsBox(tip, null);
				}
            }
        }
		
		void OnSynUseXuYuanXingRes(GameMsgBase Msg)
        {
			if(CoupleData.m_MyCoupleInfo.m_HasMarried && ChildData.CanShowRequest())
			{
				// Unlike the XingYuan prompt, this text is formatted with the partner's name.
				TipsBoxControl.ShowYesNoTipsBox(Data.Tips.SystemTips.GetTipsContent("RequestChild_SynUseXYX",CoupleData.m_MyCoupleInfo.m_CoupleName),AgreeUse,RefuseUse);
			}
        }
		
		/// <summary>
		/// Both answers send the same message type and differ only in m_IsAgree.
		/// </summary>
		void RefuseUse()
		{
			MsgSender.SendMsg<GameMsg_C2S_ReceiveUseXuYuanXing>((msg) => {
                if (msg != null)
                {
                    msg.m_IsAgree = false;
                }
			}, GameMsgType.MSG_S2C_ReceiveUseXuYuanXingRes);
		}
		
		void AgreeUse()
		{
			MsgSender.SendMsg<GameMsg_C2S_ReceiveUseXuYuanXing>((msg) => {
                if (msg != null)
                {
                    msg.m_IsAgree = true;
                }
            }, GameMsgType.MSG_S2C_ReceiveUseXuYuanXingRes);
		}

        void OnRequestUseXuYuanXingRes(GameMsgBase Msg)
        {
            GameMsg_S2C_RequestUseXuYuanXingRes res = Msg as GameMsg_S2C_RequestUseXuYuanXingRes;
            if (res != null)
            {
                // m_IsSuccess is again a code where nonzero means failure, e.g. 2 looks up
                // "ChildUseXYXError_2".
                if (res.m_IsSuccess != 0)
                {
					string tip = Data.Tips.SystemTips.GetTipsContent("ChildUseXYXError_" + res.m_IsSuccess.ToString());
				    TipsBoxControl.ShowOKTipsBox(tip, null);
                }
            }
        }

        void OnRequestOutOrNotRes(GameMsgBase Msg)
        {
            GameMsg_S2C_RequestOutOrNotRes res = Msg as GameMsg_S2C_RequestOutOrNotRes;
            // On success, the attributes are applied to the store first, then each entry is handed
            // to the scene in list order.
            if (res != null && res.m_requestRes == 0)
            {
				ChildData.RefreshChildAttr(res.m_RefreshAttr);
				for(int i = 0; i < res.m_RefreshAttr.Count;++i)
				{
					CommonLogicData.UnityLogic.ChangeOutChild(res.m_RefreshAttr[i]);
				}
				
            }else
			{
				// The tip key is "ChildOut_Error_" plus the result code.
				string tip = Data.Tips.SystemTips.GetTipsContent("ChildOut_Error_" + res.m_requestRes.ToString());
				TipsBoxControl.ShowOKTipsBox(tip,null);
			}
        }

        void OnGetHomeInfoRes(GameMsgBase Msg)
        {
            GameMsg_S2C_GetHomeInfoRes res = Msg as GameMsg_S2C_GetHomeInfoRes;
            if (res != null)
            {
				// A null child list leaves the existing home data unchanged.
				if(res.m_GetChildList!=null)
				{
                	ChildData.SerializeHomeInfo(res.m_GetChildList);
				}
                

            }
        }
		
		void OnChangeChildNameRes(GameMsgBase Msg)
        {
            GameMsg_S2C_ChangeChildNameRes res = Msg as GameMsg_S2C_ChangeChildNameRes;
            if (res != null)
            {
				// A failed rename shows no tip and leaves the stored name as it was.
				if(res.m_requestRes == 0)
				{
					ChildData.ChangeChildName(res.m_ChildID,res.m_strChildName);
				}
            }
        }
		
		void OnGetChildConfig(GameMsgBase Msg)
		{
			GameMsg_S2C_ChildConfig res = Msg as GameMsg_S2C_ChildConfig;
			if(res != null)
			{
				// Stores the two item IDs from the server config in static ChildData fields.
				ChildData.WishLetterID = res.m_WishLetterID;
				ChildData.WishCardID = res.m_wishCardID;
			}
		}
		
		/// <summary>
		/// Factory that returns a new instance bound to the given observer.
		/// </summary>
		public static ChildLogic CreateLogic(NetMsgObserver netObserver)
		{
			return new ChildLogic(netObserver);
		}
    }
}
