/*
 * Routes three server-to-client fresher-quest messages into FresherQuestData. RegistNetMessage
 * binds each message type to a handler. Sent quests are added, and a reward success marks its
 * quest as rewarded. An unrewarded-quest message updates the completion count and then applies the
 * server's state.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic.MiShu;

namespace PrideLor.Client.Logic.Quest
{
    public class FresherQuestLogic : BaseLogic
    {
        public FresherQuestLogic(NetMsgObserver netObserver) : base(netObserver) { }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendFresherQuest, OnGetFresherQuest);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, OnGetFresherQuestRewardSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnRewardFresherQuest, OnUnRewardFresherQuest);
        }

        /// <summary>
        /// Returns a new instance tied to the given observer; its handlers are not bound until
        /// RegistNetMessage is called.
        /// </summary>
        public static FresherQuestLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FresherQuestLogic(netObserver);
        }

        private void OnGetFresherQuest(GameMsgBase msg)
        {
            GameMsg_S2C_SendFresherQuest smsg = msg as GameMsg_S2C_SendFresherQuest;
            FresherQuestData.AddQuest(smsg);
        }

        private void OnGetFresherQuestRewardSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetFresherQuestRewardSuc smsg = msg as GameMsg_S2C_GetFresherQuestRewardSuc;
            // The enum is cast to byte, the form in which SetQuestState receives states.
            FresherQuestData.SetQuestState(smsg.m_nQuestID, (byte)QuestState.HaveAward);
        }

        private void OnUnRewardFresherQuest(GameMsgBase msg)
        {
            GameMsg_S2C_UnRewardFresherQuest smsg = msg as GameMsg_S2C_UnRewardFresherQuest;
            // The count and the state are written in two calls, both keyed by the same quest id.
            FresherQuestData.UpdateQuest(smsg.m_nQuestID, smsg.nCompleteCount);
            FresherQuestData.SetQuestState(smsg.m_nQuestID, smsg.m_nQuestState);
        }
    }
}
