/*
 * Builds and sends the client-to-server requests of the star-mentor mode through a single shared
 * instance. Each method passes MsgSender.SendMsg a delegate that fills the request's fields, or
 * null when there are none. Some calls also name one or two S2C message types, which
 * StarMentorLogic handles. Inviting a friend sets StarMentorData.IsWaitingFriend, and accepting an
 * invitation starts a MsgWaitMgr wait on the replies that follow.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.StarMentor;

namespace PrideLor.Client.Logic.StarMentor
{
    public class StarMentorMsgSender : InstanceBase<StarMentorMsgSender>
    {
        // 请求获取好友列表
        public void GetFriendList()
        {
            // The null delegate means the request carries no fields to fill.
            MsgSender.SendMsg<GameMsg_C2S_SMInvitingFriend>(null,
                GameMsgType.MSG_S2C_FriendList);
        }

        // 请求获取导师列表
        public void GetMentorList()
        {
            MsgSender.SendMsg<GameMsg_C2S_StarMentorGetMentorList>(null,
                GameMsgType.MSG_S2C_MentorList);
        }

        // 进入明星辅导，请求获取信息
        public void EnterStarMentor()
        {
            MsgSender.SendMsg<GameMsg_C2S_SMGetParcloseBriefInfo>(null,
                GameMsgType.MSG_S2C_GetParcloseBriefInfoResult);
        }
 
        // 请求读档
        public void GetParcloseDetailedInfo(int index)
        {
            // An index of 0 or less sends nothing, so no detailed-info reply will arrive either.
            if (index > 0)
            {
                MsgSender.SendMsg<GameMsg_C2S_SMGetParcloseDetailedInfo>(
                    delegate(GameMsg_C2S_SMGetParcloseDetailedInfo msg)
                    {
                        if (msg != null)
                        {
                            msg.m_nStageIndex = index;
                        }
                    },
                    GameMsgType.MSG_S2C_GetParcloseDetailedInfoResult);
            }
        }

        // 发送邀请回复
        public void InvitedAcceptOrRefuse(uint id, bool result)
        {
            // No reply type is named here. When accepting, the wait is set up separately below.
            MsgSender.SendMsg<GameMsg_C2S_SMAcceptOrRefuseInvite>(
                    delegate(GameMsg_C2S_SMAcceptOrRefuseInvite msg)
                    {
                        if (msg != null)
                        {
                            msg.m_PlayerId = id;
                            msg.m_bAccept = result;
                        }
                    });

            // Only an accept waits, on either the parclose sync or the host's respond result.
            // StarMentorLogic handles both.
            if (result)
            {
                MsgWaitMgr.StartWaiting(new GameMsgType[]{GameMsgType.MSG_S2C_SyncParcloseInfo,
                    GameMsgType.MSG_S2C_HostRespondResult}
                );
            }
        }

        // 选择邀请好友或导师
        public void ChooseInvite(StarMentorPlayerPos playerType, uint id)
        {
            // Player positions other than Friend and Mentor match no case and send nothing.
            switch (playerType)
            {
                case StarMentorPlayerPos.Friend:
                    MsgSender.SendMsg<GameMsg_C2S_SMSelectFriend>(
                        delegate(GameMsg_C2S_SMSelectFriend msg)
                        {
                            if (msg != null)
                            {
                                msg.m_nFriendID = id;
                            }
                        });
                    // The flag is raised right after the request is sent. OnInvitingFriendResult
                    // lowers it again.
                    StarMentorData.IsWaitingFriend = true;
                    break;
                case StarMentorPlayerPos.Mentor:
                    MsgSender.SendMsg<GameMsg_C2S_SMSelectMentor>(
                        delegate(GameMsg_C2S_SMSelectMentor msg)
                        {
                            if (msg != null)
                            {
                                // The chosen mentor's ID is written into the field named
                                // m_nFriendID.
                                msg.m_nFriendID = id;
                            }
                        },
                        GameMsgType.MSG_S2C_SelectMentorResult);
                    break;
            }
        }

        public void CreateRoom()
        {
            // StarMentorLogic calls this after a detailed stage reply, once the stage data has
            // been stored.
            MsgSender.SendMsg<GameMsg_C2S_NewCreateRoom>(
               delegate(GameMsg_C2S_NewCreateRoom msg)
               {
                   if (msg != null)
                   {
                       msg.m_StrRoomName = string.Empty;
                       msg.m_StrRoomPwd = string.Empty;
                       // StartMatch sends the same room type value, so the two must stay equal.
                       msg.m_nRoomType = 12;
                       msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
                   }
               });
        }

        public void CloseParclose()
        {
            MsgSender.SendMsg<GameMsg_C2S_SMCloseParclose>(
                null);
        }

        public void RefreshMentor()
        {
            // Two S2C types are named, the mentor list and the refresh result, because both follow
            // a refresh.
            MsgSender.SendMsg<GameMsg_C2S_SMRefreshMentor>(null,
                GameMsgType.MSG_S2C_MentorList, GameMsgType.MSG_S2C_RefreshMentorResult);
        }

        public void RequestRank()
        {
            MsgSender.SendMsg<GameMsg_C2S_SMMentorRank>(null,
                GameMsgType.MSG_S2C_MentorRankResult);
        }

        public void RequestRankReward()
        {
            MsgSender.SendMsg<GameMsg_C2S_SMRankReward>(null,
                GameMsgType.MSG_S2C_MentorRankRewardResult);
        }

        public void OpenBox()
        {
            MsgSender.SendMsg<GameMsg_C2S_SMOpenBox>(null,
                GameMsgType.MSG_S2C_OpenStarMentorBoxResult);
        }

        public void QuitStarMentor()
        {
            // Quitting, like CloseParclose, sends an empty request and names no reply type.
            MsgSender.SendMsg<GameMsg_C2S_SMQuitStarMentor>(null);
        }

        public void StartMatch()
        {
            MsgSender.SendMsg<GameMsg_C2S_StartRoom>(
               delegate(GameMsg_C2S_StartRoom msg)
               {
                   if (msg != null)
                   {
                       // The value matches the room type that CreateRoom uses.
                       msg.m_nRoomType = 12;
                   }
               });
        }
    }
}
