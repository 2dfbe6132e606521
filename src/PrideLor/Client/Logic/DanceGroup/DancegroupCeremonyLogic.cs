/*
 * Keeps the client's dance group ceremony state in step with the server and moves the player
 * between the ceremony scenes. The constructor's owner calls RegistNetMessage, which binds one
 * handler per server message. Each handler casts the message with `as` and ignores it on a
 * mismatch. Results go into the static fields of DanceGroupCeremonyData and MyDanceGroupData, and
 * then trigger a scene switch, a tip box or a coroutine on MainCoroutine. DoEnterCeremony and
 * DoSwitchLine are static entry points that refuse while another room is held. Otherwise they send
 * a request and block on MsgWaitMgr until the matching reply arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Common;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Room;

namespace PrideLor.Client.Logic.DanceGroup
{
    public class DancegroupCeremonyLogic : BaseLogic
    {
        public DancegroupCeremonyLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }
        /// <summary>
        /// Static, so it is shared by every instance. It is written only by GetMainLogicObj and
        /// read only when the ceremony notice is queued. Until it is set, the notice is queued with
        /// a null target.
        /// </summary>
        static GameObject gameObject = null;

        /// <summary>
        /// The base registrations run first. Each following line maps one server message type to a
        /// handler; a message whose object is not the expected class does nothing in that handler.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyConfig, OnSyncCeremonyConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCermonyApplyTimes, OnSyncCeremonyApplyCount);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyState, OnSyncCeremonyState);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterCeremonyRes, OnEnterCeremonyRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitCeremonyRes, OnQuitCeremonyRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshCeremonyRes, OnRefreshCeremonyRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony, OtherPlayerEnterCeremony);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony, OtherPlayerQuitCeremony);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyRookie, OnSyncCeremonyRookie);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartCeremonyRes, OnStartCeremonyRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartCeremonyFail, OnStartCeremonyFail);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChildByParentIDRes, CreatModelByAttr);
            
        }

        //主逻辑必须提供的方法
        public static DancegroupCeremonyLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DancegroupCeremonyLogic(netObserver);
        }

        /// <summary>
        /// Stores the caller's object rather than returning one. Later ceremony notices are
        /// addressed to whatever object was stored last.
        /// </summary>
        public static void GetMainLogicObj(GameObject gameObj)
        {
            gameObject = gameObj;
        }
        /// <summary>
        /// Overwrites all seven ceremony and praise settings at once. The server's praise duration
        /// is stored as the praise cooldown time.
        /// </summary>
        private void OnSyncCeremonyConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncCeremonyConfig res = msg as GameMsg_S2C_SyncCeremonyConfig;
            if (res != null)
            {
                DanceGroupCeremonyData.m_nFreeCeremonyCount = res.m_nFreeCeremonyCount;
                DanceGroupCeremonyData.m_nCeremonyMoneyType = res.m_nCeremonyMoneyType;
                DanceGroupCeremonyData.m_nCeremonyMoneyCount = res.m_nCeremonyMoneyCount;
                DanceGroupCeremonyData.m_nFreePraiseCount = res.m_nFreePraiseCount;
                DanceGroupCeremonyData.m_nPraiseMoneyType = res.m_nPraiseMoneyType;
                DanceGroupCeremonyData.m_nPraiseMoneyCount = res.m_nPraiseMoneyCount;
                DanceGroupCeremonyData.m_nPraiseCDTime = res.m_nPraiseDuration;
            }
        }

        /// <summary>
        /// The apply count is written only when the player has a group and its info object is
        /// already loaded; in any other case the update is dropped.
        /// </summary>
        private void OnSyncCeremonyApplyCount(GameMsgBase msg)
        {
            GameMsg_S2C_SyncCermonyApplyTimes res = msg as GameMsg_S2C_SyncCermonyApplyTimes;
            if (res != null && MyDanceGroupData.HasDanceGroup && MyDanceGroupData.m_MyGroupInfo != null)
            {
                MyDanceGroupData.m_MyGroupInfo.m_nCeremonyCount = res.m_nCeremonyApplyCount;
            }
        }
        
        private void OnSyncCeremonyState(GameMsgBase msg)
        {
            GameMsg_S2C_SyncCeremonyState res = msg as GameMsg_S2C_SyncCeremonyState;
            if (res != null)
            {
                // The state is stored before the notice check below, so that check reads
                // m_bHasRoom as it stands after this sync.
                DanceGroupCeremonyData.SyncGroupCeremonyState(res);

                // Queues a notice only when the ceremony feature switch is on, the state is 1 and
                // the player is not already in a ceremony room. The tip text is empty and the box
                // carries the title, the notice type, the stored target object and the method name
                // "ShowCeremonyNotice".
                if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupCeremony) && res.m_nCeremonyState == 1 && !DanceGroupCeremonyData.m_bHasRoom)
                {
                    string title = SystemTips.GetTipsContent("Ceremony_MsgBoxTitle");
                    TipInfo info = new TipInfo();
                    info.tips = string.Empty;
                    info.type = TipMsgType.CeremonyNotice;
                    MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, info, gameObject, "ShowCeremonyNotice");
                }
            }
        }

        /// <summary>
        /// Five checks run in order, and each one that fails overwrites the tip key, so the last
        /// failing check decides the message. For example, a player in both a wedding room and a
        /// ceremony room sees the "InCeremony" tip. If a check fails but its tip text is empty,
        /// nothing is shown.
        /// </summary>
        public static void DoEnterCeremony()
        {
            bool canEnter = true;
            string content = string.Empty;
            if (RoomData.RoomID != 0)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InRoom");
            }
            if (AmusementData.m_RoomId != 0)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InAmuse");
            }
            if (MyWeddingRoomData.m_WeddingRoomId != 0)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InWedding");
            }
            if (DanceGroupCeremonyData.m_bHasRoom)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCeremony");
            }
            if (DanceGroupBigMamaData.m_bHadRoom)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InBigMama");
            }
            
            if(canEnter)
            {
                GameMsg_C2S_RequestEnterCeremony request = new GameMsg_C2S_RequestEnterCeremony();
                NetworkMgr.SendMsg(request);
                // Blocks the UI until MSG_S2C_EnterCeremonyRes arrives, which OnEnterCeremonyRes
                // handles.
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterCeremonyRes);
            }
            else if (!string.IsNullOrEmpty(content))
            {
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
        }
        
        private void OnEnterCeremonyRes(GameMsgBase msg)
        {
            GameMsg_S2C_EnterCeremonyRes res = msg as GameMsg_S2C_EnterCeremonyRes;
            if (res != null)
            {
                // On success the room data is stored and marked as not fake before the scene
                // switch, so the out-room scene builds from it.
                if(res.m_nErrorType == 0)
                {
                    DanceGroupCeremonyData.SerializeCeremonyRoom(res.m_CeremonyRoomInfo);
                    DanceGroupCeremonyData.IsFakeRoom = false;
                    SceneSwitchMgr.TrySwitch(new CeremonyOutRoomSceneSwitch());
                }
                else
                {
                    // The tip key is built from the error code; error 3, for example, reads the
                    // text under "Ceremony_EnterRes_3".
                    string content = SystemTips.GetTipsContent("Ceremony_EnterRes_" + res.m_nErrorType.ToString());
                    TipsBoxMgr.ShowOKTipsBox(content, null);
                }
            }
        }
        
        /// <summary>
        /// Uses the same five room checks, in the same order, as DoEnterCeremony. When they pass,
        /// it asks the server to move the player to the line stored as the group's ceremony line.
        /// </summary>
        public static void DoSwitchLine()
        {
            bool canEnter = true;
            string content = string.Empty;
            if (RoomData.RoomID != 0)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InRoom");
            }
            if (AmusementData.m_RoomId != 0)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InAmuse");
            }
            if (MyWeddingRoomData.m_WeddingRoomId != 0)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InWedding");
            }
            if (DanceGroupCeremonyData.m_bHasRoom)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCeremony");
            }
            if (DanceGroupBigMamaData.m_bHadRoom)
            {
                canEnter = false;
                content = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InBigMama");
            }

            if (canEnter)
            {
                GameMsg_C2S_SwitchLine request = new GameMsg_C2S_SwitchLine();
                request.m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID;
                NetworkMgr.SendMsg(request);
                // The wait is given two message types: the switch-line reply and the role-created
                // reply.
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
            }
            else if (!string.IsNullOrEmpty(content))
            {
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
        }

        /// <summary>
        /// Only an error type of 0 acts. Any other code leaves the scene unchanged and shows no
        /// tip.
        /// </summary>
        private void OnQuitCeremonyRes(GameMsgBase msg)
        {
            GameMsg_S2C_QuitCeremonyRes res = msg as GameMsg_S2C_QuitCeremonyRes;
            if(res != null)
            {
                if(res.m_nErrorType == 0)
                {
                    // Passes the data layer's QuitCeremonyRoom routine and the server's quit info
                    // to the scene switch manager, instead of calling the routine here.
                    SceneSwitchMgr.TrySwitch(DanceGroupCeremonyData.QuitCeremonyRoom, res.m_QuitInfo);
                }
            }
        }
        
        private void OnRefreshCeremonyRes(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshCeremonyRes res = msg as GameMsg_S2C_RefreshCeremonyRes;
            if (res != null)
            {
                if (res.m_nErrorType == 0)
                {
                    DanceGroupCeremonyData.SerializeCeremonyRoom(res.m_CeremonyRoomInfo);
                    // The room data is replaced first. The scene rebuild then runs as a coroutine
                    // on the shared MainCoroutine host, because it spreads over several frames.
                    MainCoroutine.mainCoroutine.StartCoroutine(RefreshCeremonyOutRoom());
                }
            }
        }

        /// <summary>
        /// 刷新领舞出门场景
        /// </summary>
        public static IEnumerator RefreshCeremonyOutRoom()
        {
            // Drives the player-creation enumerator by hand and yields null once per step. Each
            // inner step therefore costs exactly one frame, and whatever the inner routine yields,
            // such as a wait object, is discarded and not honoured.
            IEnumerator itor = DanceGroupCeremonyData.CreateAllCeremonyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            //切到领舞出门门场景
            ICeremonyOutScene curScene = null;
            IUnityLogic mainLogic = CommonLogicData.UnityLogic;
            // The scene component is added only after every ceremony player exists. The explicit
            // cast throws if the component is not an ICeremonyOutScene; the null check guards only
            // a null return.
            curScene = (ICeremonyOutScene)mainLogic.AddCompent(ScenceType.CeremonyOut_Scene);
            if (curScene != null)
            {
                curScene.PlayerEnterScene(true, true);
            }
        }

        private void OtherPlayerEnterCeremony(GameMsgBase msg)
        {
            GameMsg_S2C_OtherPlayerEnterCeremony res = msg as GameMsg_S2C_OtherPlayerEnterCeremony;
            if (res != null)
            {
                // Creating the newcomer's model runs as a coroutine. Removal in
                // OtherPlayerQuitCeremony is synchronous.
                MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.EnterCeremonyPlayer(res.m_PlayerInfo));
            }
        }

        private void OtherPlayerQuitCeremony(GameMsgBase msg)
        {
            GameMsg_S2C_OtherPlayerQuitCeremony res = msg as GameMsg_S2C_OtherPlayerQuitCeremony;
            if (res != null)
            {
                DanceGroupCeremonyData.QuitCeremonyPlayer(res.m_nPlayerID);
            }
        }
        
        private void OnSyncCeremonyRookie(GameMsgBase msg)
        {
            GameMsg_S2C_SyncCeremonyRookie res = msg as GameMsg_S2C_SyncCeremonyRookie;
            if (res != null)
            {
                // Passes the role id, the rookie flag and the player info unchanged to the data
                // layer's coroutine.
                MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.SyncRookie(res.m_nRoleId, res.m_bIsRookie, res.m_PlayerInfo));
            }
        }

        private void OnStartCeremonyRes(GameMsgBase msg)
        {
            GameMsg_S2C_StartCeremonyRes res = msg as GameMsg_S2C_StartCeremonyRes;
            if (res != null)
            {
                if(res.m_nErrorType == 0)
                {
                    // Keeps a reference to the server's list itself, not a copy.
                    DanceGroupCeremonyData.m_ListRookiePraiseInfos = res.m_ListRookieInfos;
                    //知道菜鸟是谁，删掉菜鸟的其他表情和网络动作
                    for(int i = 0; i < res.m_ListRookieInfos.Count; i++)
                    {
                        CeremonyRookieInfo rookie = res.m_ListRookieInfos[i];
                        // One role id can map to several NewPlayer objects, and every one of them
                        // has DisableChild called with false.
                        List<NewPlayer> ListNewPlayer = CommonLogicData.UnityLogic.GetNewPlayByID(rookie.m_nRoleID);
                        for (int j = 0; j < ListNewPlayer.Count; j++)
                        {
                            CommonLogicData.UnityLogic.DisableChild(ListNewPlayer[j], false);
                        }
                    }
                    // The in-room scene switch comes only after all rookies are handled, so no
                    // rookie keeps those actions when the scene changes.
                    SceneSwitchMgr.TrySwitch(new CeremonyInRoomSceneSwitch());
                }
            }
        }

        private void OnStartCeremonyFail(GameMsgBase msg)
        {
            GameMsg_S2C_StartCeremonyFail res = msg as GameMsg_S2C_StartCeremonyFail;
            if(res != null)
            {
                // The tip key is built the same way as for entry errors; error 2 reads
                // "Ceremony_StartRes_2". The OK button's callback is DoQuitCeremony, so closing
                // the tip also leaves the ceremony room.
                string content = SystemTips.GetTipsContent("Ceremony_StartRes_" + res.m_nErrorType.ToString());
                TipsBoxMgr.ShowOKTipsBox(content, DoQuitCeremony);
            }
        }

        #region 创建宝宝

        /// <summary>
        /// Handles the child-info reply for the ceremony. It sets up a child model for a player who
        /// is shown in the ceremony.
        /// </summary>
        private void CreatModelByAttr(GameMsgBase Msg)
        {
            GameMsg_S2C_GetChildByParentIDRes res = Msg as GameMsg_S2C_GetChildByParentIDRes;
            // Acts only when the child info exists and its BringOutID, the owner's role id, is
            // nonzero.
            if (res != null && res.m_GetChildInfo != null&&res.m_GetChildInfo.BringOutID!=0)
            {
                uint nBrngRoleID = res.m_GetChildInfo != null ? res.m_GetChildInfo.BringOutID : 0;
                if (nBrngRoleID > 0)
                {
                    //在当前展示的玩家列表中查找BringID对应的玩家，为其创建宝宝对象
                    PlayerBase player = null;
                    // Looks up the owner among the shown players only; if none matches, player
                    // stays null and CreatChildByMsg, which finds no managed player for it,
                    // creates no child.
                    for (int i = 0; i < DanceGroupCeremonyData.m_ListShowPlayers.Count; i++)
                    {
                        PlayerBase tempPlayer = DanceGroupCeremonyData.m_ListShowPlayers[i];
                        // The match compares BringOutID with each shown player's RoleAttr.RoleID,
                        // and null entries in the list are skipped. Only the first match is taken.
                        if (tempPlayer != null && nBrngRoleID == tempPlayer.RoleAttr.RoleID)
                        {
                            player = tempPlayer;
                            break;
                        }
                    }
                    // Creates the child on the Player_UI_Secnod layer with the Amusement stage
                    // state.
                    ChildManager.CreatChildByMsg(res.m_GetChildInfo, player, GameLayer.Player_UI_Secnod, ChildStageState.Amusement, false, false);
                }
                else
                {
                    Debug.LogError("DanceGroupCeremonyLogic.CreatModelByAttr bringOutId should larger than 0");
                }
            }
        }

        #endregion

        /// <summary>
        /// Serves as the OK callback of the start-failure tip. It runs the data layer's quit
        /// coroutine with ids 0 and 0 and the ECRQI_None destination.
        /// </summary>
        private void DoQuitCeremony()
        {
            MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(0, 0, ECeremonyRoomQuitTo.ECRQI_None));
        }
    }
}
