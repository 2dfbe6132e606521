/*
 * Handles two server messages for the wedding room. A blessing notice becomes a friend-wedding tip
 * in the message box, and a child-info reply spawns a child model beside its parent, found among
 * MyWeddingRoomData's players. GetMainLogicObj sets the static object that OnBlessingNotify passes
 * as the message box target.
 */
using UnityEngine;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Child;
namespace PrideLor.Client.Logic.Wedding
{
    public class WeddingRoomLogic : BaseLogic
    {
        public WeddingRoomLogic(NetMsgObserver netObserver) : base(netObserver)
        {

        }

        /// <summary>
        /// Static, so every instance shares one target. It stays null until GetMainLogicObj is
        /// called.
        /// </summary>
        private static GameObject gameObject = null;

        /// <summary>
        /// 配置NetMsgProcessHandler
        /// </summary>
        public override void RegistNetMessage()
        {
            // Base registrations run first; the two handlers below are then added for their
            // message types.
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessingNotify, OnBlessingNotify);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChildByParentIDRes, CreatModelByAttr);
        }

        /// <summary>
        /// CreateLocalLogic
        /// </summary>
        public static WeddingRoomLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new WeddingRoomLogic(netObserver);
        }
        public static void GetMainLogicObj(GameObject gameObj) {
            gameObject = gameObj;
        }
        private void OnBlessingNotify(PrideLor.Client.Network.GameMsgBase msg) {
            GameMsg_S2C_BlessingNotify blessMsg = msg as GameMsg_S2C_BlessingNotify;
            string title = SystemTips.GetTipsContent("FriendWeddingRemind_Title");
            // Tip arguments are an empty first slot, the two names, then the line shifted by one.
            // Example: m_line 0 is shown as 1.
            string tips = SystemTips.GetTipsContent("FriendWeddingRemind_MSG", new string[] { string.Empty, blessMsg.m_FirstPeople, blessMsg.m_SecondPeople, (blessMsg.m_line + 1).ToString() });
           
            TipInfo info = new TipInfo();
            info.tips = tips;
            info.type = TipMsgType.FriendWeddingAlert;
            MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, info, gameObject, "ShowFriendWeddingRemind");
        }

        /// <summary>
        /// Looks for the parent whose role ID equals BringOutID, first among the ReplacePlayer
        /// objects and then among the outer-scene players, taking the first match. With no match,
        /// or no child info, nothing is created.
        /// </summary>
        private void CreatModelByAttr(PrideLor.Client.Network.GameMsgBase Msg)
        {

            GameMsg_S2C_GetChildByParentIDRes msg = Msg as GameMsg_S2C_GetChildByParentIDRes;

            if (msg != null && msg.m_GetChildInfo != null)
            {
                PlayerBase ParentPlayer = null;
                for (int i = 0; i < MyWeddingRoomData.m_WeddingInPlayer.Count; i++)
                {
                    PlayerBase temrPlayer = MyWeddingRoomData.m_WeddingInPlayer[i];
                    if (temrPlayer != null && msg.m_GetChildInfo.BringOutID == temrPlayer.RoleAttr.RoleID)
                    {
                        ParentPlayer = temrPlayer;
                        break;
                    }
                }
                if (ParentPlayer == null)
                {
                    for (int i = 0; i < MyWeddingRoomData.m_WeddingPlayer.Count; i++)
                    {
                        PlayerBase temrPlayer = MyWeddingRoomData.m_WeddingPlayer[i];
                        if (temrPlayer != null && msg.m_GetChildInfo.BringOutID == temrPlayer.RoleAttr.RoleID)
                        {
                            ParentPlayer = temrPlayer;
                            break;
                        }
                    }
                }
                if (ParentPlayer != null)
                {

                    // The child is spawned on the Player layer in the Amusement stage, beside the
                    // parent found above.
                    CommonLogicData.UnityLogic.CreatChildByMsg(msg.m_GetChildInfo, ParentPlayer, GameLayer.Player, ChildStageState.Amusement, true, false);
                }
            }
        }
    }
}
