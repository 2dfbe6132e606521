/*
 * Registers eleven lantern messages and routes each to one of two static stores. Room membership,
 * host, stage and score changes go to RoomData; everything else goes to LanternData. The handlers
 * do no computing beyond their casts. The only branch is in ReassignHost, which skips the host
 * change when the server sends None. The single-player and many-player quit replies share
 * ReassignHost, so both move the host the same way after the seats are emptied.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Lantern;

namespace PrideLor.Client.Logic.Lantern
{
    /// <summary>
    /// Puts the lantern replies that no screen stores into LanternData: the lobby summary, the
    /// many-player stage result, the sweep result, the crystal offer and the friends' vitality
    /// list. The lantern screens redraw from LanternData on the same replies. The lantern room's
    /// stage, target score, ten times, enter and quit replies go into RoomData, which the lantern room window redraws from.
    /// </summary>
    public class LanternLogic : BaseLogic
    {
        public LanternLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static LanternLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new LanternLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternSimpleInfo, OnGetLanternSimpleInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnLanternStageMultiEnd);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuickFinishParcloseSuc, OnQuickFinishParcloseSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, OnGetVipBuyCrystalInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFriendContactInfoResult, OnGetFriendContactInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, OnChangeLanternStageInfoSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateSuc, OnChangeLanternTenTimesStateSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternPlayer, OnEnterLanternPlayer);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternPlayer, OnQuitLanternPlayer);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternMany, OnQuitLanternMany);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateLanternTargetScore, OnUpdateLanternTargetScore);
        }

        private void OnUpdateLanternTargetScore(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateLanternTargetScore res = msg as GameMsg_S2C_UpdateLanternTargetScore;
            if (res != null)
            {
                // Only the target score changes here; a stage change sets it again through
                // ChangeLanternStage.
                RoomData.TargetScore = res.m_nTargetScore;
            }
        }

        private void OnEnterLanternPlayer(GameMsgBase msg)
        {
            GameMsg_S2C_EnterLanternPlayer res = msg as GameMsg_S2C_EnterLanternPlayer;
            if (res != null)
            {
                // The whole player info is passed to RoomData as sent.
                RoomData.EnterPlayer(res.m_PlayerInfo);
            }
        }

        private void OnChangeLanternStageInfoSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeLanternStageInfoSuc res = msg as GameMsg_S2C_ChangeLanternStageInfoSuc;
            if (res != null)
            {
                // Zone, stage, target score and crystal cost arrive together and are handed over
                // in one call rather than field by field.
                RoomData.ChangeLanternStage(res.m_nZoneID, res.m_nStageID, res.m_nTargetScore, res.m_nCrystalNeed);
            }
        }

        private void OnChangeLanternTenTimesStateSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeLanternTenTimesStateSuc res = msg as GameMsg_S2C_ChangeLanternTenTimesStateSuc;
            if (res != null)
            {
                // Sets the room's ten-times flag to the server's state, on or off.
                RoomData.IsTenTimes = res.m_bOpenTenTime;
            }
        }

        /// <summary>
        /// As RoomLogic does for a room: the seat is emptied, then the host moves when the server
        /// names a new one.
        /// </summary>
        private void OnQuitLanternPlayer(GameMsgBase msg)
        {
            GameMsg_S2C_QuitLanternPlayer res = msg as GameMsg_S2C_QuitLanternPlayer;
            if (res != null)
            {
                // The byte from the message is cast straight to RoleRoomType, with no range check
                // here.
                RoomData.QuitPlayer((RoleRoomType)res.m_nRoleRoomType, res.m_nRoleRoomPos);
                ReassignHost(res.m_nHostRoomType, res.m_nHostRoomPos, res.m_nHostRoomState, res.m_strRoomPwd);
            }
        }

        private void OnQuitLanternMany(GameMsgBase msg)
        {
            GameMsg_S2C_QuitLanternMany res = msg as GameMsg_S2C_QuitLanternMany;
            if (res != null)
            {
                // Every position in the list is emptied under the same role room type, and the
                // host is reassigned once, after all of them.
                for (int i = 0; i < res.m_lstRoleRoomPos.Count; ++i)
                {
                    RoomData.QuitPlayer((RoleRoomType)res.m_nRoleRoomType, res.m_lstRoleRoomPos[i]);
                }
                ReassignHost(res.m_nHostRoomType, res.m_nHostRoomPos, res.m_nHostRoomState, res.m_strRoomPwd);
            }
        }

        // A host type of None means the host stayed.
        private static void ReassignHost(byte hostType, byte hostPos, byte hostState, string pwd)
        {
            // The byte is compared with None as an int, so no cast to the enum is needed first.
            // With None, nothing about the host changes, the password included.
            if (hostType != (int)RoleRoomType.None)
            {
                RoomData.ReassignHost((RoleRoomType)hostType, hostPos, (RoleRoomState)hostState, pwd);
            }
        }

        private void OnGetLanternSimpleInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetLanternSimpleInfo info = msg as GameMsg_S2C_GetLanternSimpleInfo;
            if (info != null)
            {
                // One summary refreshes every lobby value at once; the fields are set in this
                // order, but none of these calls reads another's result here.
                LanternData.SetLanternVitInfo(info.m_nOnceGetVitNum, info.m_nDailyMaxGetVitNum, info.m_nGetVitNum, info.m_nGiveGetVitResetTime);
                LanternData.SetLanternTenTimeInfo(info.m_nCurMoneyType, info.m_nCurMoneyCount, info.m_nNextMoneyType, info.m_nNextMoneyCount, info.m_nTenTimeResetTime);
                LanternData.m_InstanceZoneList = info.m_StageList;
                LanternData.m_MyBestZone = info.m_nBestZone;
                LanternData.m_MyBestStage = info.m_nBestStage;
                LanternData.SerializeGuide(info.m_LastGuide);
                LanternData.SerializeSweepInfo(info.m_SweepSwitch, info.m_SweepTicketId, info.m_SweepTicketCount);
            }
        }

        private void OnLanternStageMultiEnd(GameMsgBase msg)
        {
            // Unlike the other handlers, the cast result is passed on unchecked, so LanternData
            // gets null when the message is of another type.
            LanternData.SetMutliStageEndData(msg as GameMsg_S2C_LanternStageMultiEnd);
        }

        private void OnQuickFinishParcloseSuc(GameMsgBase msg)
        {
            // This is the same unchecked hand-off as the stage end result, here for the sweep
            // reply.
            LanternData.OnQuickFinishParcloseSuc(msg as GameMsg_S2C_QuickFinishParcloseSuc);
        }

        private void OnGetVipBuyCrystalInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetVipBuyCrystalInfoResult res = msg as GameMsg_S2C_GetVipBuyCrystalInfoResult;
            if (res != null)
            {
                LanternData.SerializeVipBuyCrystalInfo(res);
            }
        }

        private void OnGetFriendContactInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetFriendContactInfoResult res = msg as GameMsg_S2C_GetFriendContactInfoResult;
            if (res != null)
            {
                // The whole reply is handed over; which friends' vitality fields are kept is
                // decided in LanternData.
                LanternData.SetLanternVitFriendInfo(res);
            }
        }
    }
}
