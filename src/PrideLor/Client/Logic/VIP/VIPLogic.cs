/*
 * Connects VIP network messages to VIPData and the UI. RegistNetMessage binds four server messages
 * to handlers. A level-up reward is shown through ShowRewardMgr using the privilege table. A new
 * CVIPInfo is stored and pushed to the main player and room data. A list of VIP sources each
 * triggers a reward request back to the server. The popup rules are handed to VIPData.
 * SendVIPTipsState lets other code report the tips state to the server.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Player;
using UnityEngine;

namespace PrideLor.Client.Logic.VIP
{
    /// <summary>
    /// VIP的相关接口
    /// </summary>
    public class VIPLogic : BaseLogic
    {
        public VIPLogic(NetMsgObserver netObserver):base(netObserver)
        {
        }

        public static VIPLogic CreateLogic(NetMsgObserver NetObserver)
        {
            return new VIPLogic(NetObserver);
        }

        public override void RegistNetMessage()
        {
            // Runs the base registration first, then adds the VIP handlers to the same observer.
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpReward, OnLevelUpReward);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOpenVipFrom, OnGetOpenVipFrom);
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActiveVipRule, OnGetActiveVIPRules);
        }

		public static void SendVIPTipsState(VIPTipsType tipsType)
		{
			GameMsg_C2S_SetVipTipState msg = new GameMsg_C2S_SetVipTipState();
			// The enum is sent as a single byte, so its values must fit in 0 to 255.
			msg.m_VIPTipsType = (byte)tipsType;
			NetworkMgr.SendMsg(msg);
		}

        /// <summary>
        /// 当VIP升级时，服务器会给相关物品，客户端显示物品
        /// </summary>
        /// <param name="msg"></param>
        private void OnLevelUpReward(GameMsgBase msg)
        {
            GameMSG_S2C_LevelUpReward msgVip = msg as GameMSG_S2C_LevelUpReward;
            if (msgVip != null)
            {
                // The reward comes from the locally loaded privilege table, not the message. If
                // LoadVIPData has not supplied that level, no window is shown.
                CVIPPrivilegeInfo vipInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(msgVip.m_nVIPLevel);
                if (vipInfo != null)
                {
                    RewardWndParam param = new RewardWndParam();
                    param.m_type = RewardWndType.VIPLevelUp;
                    param.AddMoney(Money_Type.GoldCoin, (uint)vipInfo.m_nMoney);
                    param.SetReward(vipInfo.m_listItem);
                    // The level text is stored in the param and also passed as RegistUI's last
                    // argument.
                    param.m_str = msgVip.m_nVIPLevel.ToString();
                    ShowRewardMgr.RegistUI(UIFlag.ui_reward, FunctionType.VIP, param,true,MsgBoxInfoType.Message, param.m_str);
                }   
            }
        }

        private void OnUpdateVIPInfo(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateVIPInfo msgVip = msg as GameMsg_S2C_UpdateVIPInfo;
            if (msgVip != null)
            {
                // The message's info object replaces the old one entirely before the player is
                // refreshed, so the refresh reads the new values.
                VIPData.Instance.VIPInfo = msgVip.m_vipInfo;
                RefreshMainPlayerVIP();
            }
        }

        /// <summary>
        /// MainPlayer刷新VIP信息
        /// </summary>
        private void RefreshMainPlayerVIP()
        {
            PlayerBase mainplayer = CommonLogicData.MainPlayer;
            if (mainplayer != null)
            {
                // The role attributes are set first, then the icon and animation are refreshed,
                // then the room's copy is updated by role id.
                mainplayer.SetRoleAttrVIPInfo(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
                mainplayer.RefreshVIPIcon();
                mainplayer.RefreshVIPAnimation();
                RoomData.RefreshVIPInfo(mainplayer.RoleAttr.RoleID, VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
            }
            else
            {
                Debug.LogError("MainLogic RefreshMainPlayerVIP, NewPlayer can not be null.");
            }        
        }

        private void OnGetOpenVipFrom(GameMsgBase msg)
        {
            GameMsg_S2C_GetOpenVipFrom msgVip = msg as GameMsg_S2C_GetOpenVipFrom;
            if (msgVip != null)
            {
                // Sends one GameMsg_C2S_RequestVipExtraReward per entry; an empty list sends
                // nothing.
                for (int i = 0; i < msgVip.m_ListOpenVipFrom.Count; i++)
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_RequestVipExtraReward()
                    {
                        m_nVipRewardType = msgVip.m_ListOpenVipFrom[i]
                    });
                }
            }
        }

        /// <summary>
        /// 处理VIP开通说明弹框协议
        /// </summary>
        /// <param name="msg"></param>
        private void OnGetActiveVIPRules(GameMsgBase msg)
        {
            GameMsg_S2C_GetActiveVipRule msgVip = msg as GameMsg_S2C_GetActiveVipRule;
            if (msgVip != null)
            {
                VIPData.GetVIPRulesData(msgVip);
            }
        }
    }
}
