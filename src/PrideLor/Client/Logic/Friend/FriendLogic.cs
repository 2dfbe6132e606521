/*
 * Makes eighteen registrations whose handlers cast the message and pass its payload to static
 * setters on FriendData, FriendCircleData or FriendStarData. Two handlers serve two message types
 * each: OnFriendAdded treats an accepted application and a friend info update alike, and
 * OnFriendRemoved treats removing a friend and being removed alike. Friend applications are the
 * only path here that reaches the UI, through MsgBoxData, and they are dropped when the sender is
 * on the black list. Every other handler is a plain overwrite or an add or remove on a data class.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// 好友: the friends and the black list as they change, the friend limit, the search settings and
    /// the temporary lists, kept in FriendData; the friend circle in FriendCircleData; the star friend tables and
    /// progress in FriendStarData; all for the friend screens.
    /// </summary>
    public class FriendLogic : BaseLogic
    {
        public FriendLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static FriendLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FriendLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlackList, OnBlackList);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc, OnBlackListOnline);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt, OnFriendListOnline);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, OnFriendAdded);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateFriendInfo, OnFriendAdded);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnFriendRemoved);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedFriend, OnFriendRemoved);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackListSuc, OnBlackAdded);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveBlackListSuc, OnBlackRemoved);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendApplication, OnFriendApplication);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ResultFriendNum, OnFriendNum);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerSetting, OnFindPlayerSetting);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, OnTempListPlayerInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendCircleConfigInfo, OnFriendCircleConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendCircleInfo, OnFriendCircleInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CallInfoRes, OnCallInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarFriendConfig, OnStarFriendConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarFriendProgress, OnStarFriendProgress);
        }

        private void OnBlackList(GameMsgBase msg)
        {
            GameMsg_S2C_BlackList res = msg as GameMsg_S2C_BlackList;
            if (res != null)
            {
                // The whole black list is handed over; FriendData decides whether it replaces or
                // merges.
                FriendData.SetBlackList(res.m_BlackList);
            }
        }

        private void OnBlackListOnline(GameMsgBase msg)
        {
            GameMsg_S2C_GetBlackListOnlineInfoSuc res = msg as GameMsg_S2C_GetBlackListOnlineInfoSuc;
            if (res != null)
            {
                FriendData.SetBlackListOnline(res.m_PlayerList);
            }
        }

        private void OnFriendListOnline(GameMsgBase msg)
        {
            GameMsg_S2C_GetFrindInfoListResult res = msg as GameMsg_S2C_GetFrindInfoListResult;
            if (res != null)
            {
                // Online info for friends goes to its own setter, apart from the black list online
                // info above.
                FriendData.SetFriendListOnline(res.m_FriendList);
            }
        }

        private void OnFriendAdded(GameMsgBase msg)
        {
            // Both casts are tried and the accepted one is checked first; a message of neither
            // type is ignored.
            GameMsg_S2C_AcceptApplicationSuc accepted = msg as GameMsg_S2C_AcceptApplicationSuc;
            GameMsg_S2C_UpdateFriendInfo updated = msg as GameMsg_S2C_UpdateFriendInfo;
            if (accepted != null)
            {
                FriendData.AddOrUpdateFriend(accepted.m_FriendInfo);
            }
            else if (updated != null)
            {
                // An update goes through the same add-or-update call as an acceptance, so an
                // update for someone not yet listed adds them.
                FriendData.AddOrUpdateFriend(updated.m_FriendInfo);
            }
        }

        private void OnFriendRemoved(GameMsgBase msg)
        {
            // Both types carry m_nRoleID and end in the same RemoveFriend call.
            GameMsg_S2C_RemoveFriendSuc removed = msg as GameMsg_S2C_RemoveFriendSuc;
            GameMsg_S2C_HasBeenRemovedFriend removedBy = msg as GameMsg_S2C_HasBeenRemovedFriend;
            if (removed != null)
            {
                FriendData.RemoveFriend(removed.m_nRoleID);
            }
            else if (removedBy != null)
            {
                FriendData.RemoveFriend(removedBy.m_nRoleID);
            }
        }

        private void OnBlackAdded(GameMsgBase msg)
        {
            GameMsg_S2C_AddBlackListSuc res = msg as GameMsg_S2C_AddBlackListSuc;
            if (res != null)
            {
                // Adds the player from the reply's m_FriendInfo; black list removal below works by
                // role ID only.
                FriendData.AddBlack(res.m_FriendInfo);
            }
        }

        private void OnBlackRemoved(GameMsgBase msg)
        {
            GameMsg_S2C_RemoveBlackListSuc res = msg as GameMsg_S2C_RemoveBlackListSuc;
            if (res != null)
            {
                FriendData.RemoveBlack(res.m_nRoleID);
            }
        }

        /// <summary>
        /// An application from a player not on the black list goes into the message box, which
        /// opens the accept window with it.
        /// </summary>
        private void OnFriendApplication(GameMsgBase msg)
        {
            GameMsg_S2C_FriendApplication res = msg as GameMsg_S2C_FriendApplication;
            // The black list is checked when the application arrives, so a sender added to the
            // black list later stays in the message box.
            if (res != null && !FriendData.IsInBlackList(res.m_nRoleID))
            {
                FriendUIAcceptData data = new FriendUIAcceptData();
                data.m_nRoleId = res.m_nRoleID;
                data.m_strRoleName = res.m_strRoleName;
                data.m_bSex = res.m_nSex;
                data.m_bIsVIP = res.m_bIsVIP;
                data.m_nVIPLevel = res.m_nVIPLevel;
                // The data is flagged with m_bInsertMsgBox and queued as a Message entry for
                // ui_friend_accept, labelled with the sender's name.
                data.m_bInsertMsgBox = true;
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_friend_accept, data, data.m_strRoleName);
            }
        }

        private void OnFriendNum(GameMsgBase msg)
        {
            GameMsg_S2C_ResultFriendNum res = msg as GameMsg_S2C_ResultFriendNum;
            if (res != null)
            {
                // Overwrites the limit; nothing here checks the current friend count against it.
                FriendData.m_nMaxFriendCount = res.m_nMaxNum;
            }
        }

        private void OnFindPlayerSetting(GameMsgBase msg)
        {
            GameMsg_S2C_FindPlayer res = msg as GameMsg_S2C_FindPlayer;
            if (res != null)
            {
                FriendData.m_SearchFirst = res.m_SearchFirst;
                // Both search settings come from the same reply; the second-level dictionary is
                // stored by reference.
                FriendData.m_DicSearchSecondLevel = res.m_DicSearchSecondLevel;
            }
        }

        private void OnTempListPlayerInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetTempListPlayerOnlineInfoSuc res = msg as GameMsg_S2C_GetTempListPlayerOnlineInfoSuc;
            if (res != null)
            {
                // The list type is cast to FriendTempType without checking and picks which
                // temporary list SetTempList fills.
                FriendData.SetTempList((FriendTempType)res.m_nListType, res.m_PlayerList);
            }
        }

        private void OnFriendCircleConfig(GameMsgBase msg)
        {
            GameMsg_S2C_FriendCircleConfigInfo res = msg as GameMsg_S2C_FriendCircleConfigInfo;
            if (res != null)
            {
                // Relation and call info lists from the same reply are set together.
                FriendCircleData.SetConfig(res.m_FriendRelationList, res.m_FriendCallInfoList);
            }
        }

        private void OnFriendCircleInfo(GameMsgBase msg)
        {
            GameMsg_S2C_FriendCircleInfo res = msg as GameMsg_S2C_FriendCircleInfo;
            if (res != null)
            {
                // The circle info list is handed over whole.
                FriendCircleData.SetCircleInfo(res.m_CircleInfoList);
            }
        }

        private void OnCallInfo(GameMsgBase msg)
        {
            GameMsg_S2C_CallInfoRes res = msg as GameMsg_S2C_CallInfoRes;
            if (res != null)
            {
                // Overwrites the call count with the server's value.
                FriendCircleData.DoCallNum = res.m_DoCallNum;
            }
        }

        private void OnStarFriendConfig(GameMsgBase msg)
        {
            GameMsg_S2C_StarFriendConfig res = msg as GameMsg_S2C_StarFriendConfig;
            if (res != null)
            {
                // The whole message is passed rather than picked apart, so FriendStarData reads
                // the fields it needs.
                FriendStarData.SetConfig(res);
            }
        }

        private void OnStarFriendProgress(GameMsgBase msg)
        {
            GameMsg_S2C_StarFriendProgress res = msg as GameMsg_S2C_StarFriendProgress;
            if (res != null)
            {
                // Only the progress data is passed; the star friend tables come from the config
                // message.
                FriendStarData.SetProgress(res.m_ProgressData);
            }
        }
    }
}
