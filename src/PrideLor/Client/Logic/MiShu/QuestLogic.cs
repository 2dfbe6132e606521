/*
 * Routes quest and pushed-function messages from the server into the static stores QuestData and
 * PushFuncData. RegistNetMessage binds eleven message types to private handlers on the
 * NetMsgObserver given to the constructor, so no handler runs until it has been called. Each
 * handler casts the incoming GameMsgBase to the type it expects, drops the message silently if the
 * cast yields null, and forwards the fields. The class keeps no state of its own: every effect
 * goes through the static stores or a freshly created CQuestDataLoader.
 */
namespace PrideLor.Client.Logic.MiShu
{
    using PrideLor.Client.Data.MiShu;
    using PrideLor.Client.Logic;
    using PrideLor.Client.Logic.Ress;
    using PrideLor.Client.Network;
    using PrideLor.Client.Network.MiShu;
    using System.Collections.Generic;
    using UnityEngine;

    public class QuestLogic : BaseLogic
    {
        public QuestLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        /// <summary>
        /// Static factory that only wraps the constructor, so callers can create the logic without
        /// using new.
        /// </summary>
        public static QuestLogic CreateLogic(NetMsgObserver NetObserver)
        {
            return new QuestLogic(NetObserver);
        }

        public override void RegistNetMessage()
        {
            // Runs the base registration first so whatever BaseLogic registers is kept alongside
            // the quest handlers below.
            base.RegistNetMessage();
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestListResult, new NetMsgProcessor(this.OnMsgGetQuestList));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestStateRes, new NetMsgProcessor(this.OnMsgGetQuestState));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptQuestResult, new NetMsgProcessor(this.OnAcceptQuestResult));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestRewardResult, new NetMsgProcessor(this.OnGetQuestRewardResult));
            // Two static-data paths exist: this message is parsed in one go by a loader, while the
            // "New" variant on the next line is fed piecewise to QuestData.
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendQuestStaticBinData, new NetMsgProcessor(this.OnRcvQuestStaticBinData));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendQuestNewStaticBinData, new NetMsgProcessor(this.OnRcvQuestNewStaticBinData));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuestStateChanged, new NetMsgProcessor(this.OnQuestStateChanged));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnRewardQuest, new NetMsgProcessor(this.OnUpdateQuestCount));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PushFunction, new NetMsgProcessor(this.GetFuncData));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PushNewFunction, new NetMsgProcessor(this.RefreshFuncData));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PushNewQuest, new NetMsgProcessor(this.PushNewQuest));
        }

        private void OnAcceptQuestResult(GameMsgBase msg)
        {
            GameMsg_S2C_AcceptQuestResult result = msg as GameMsg_S2C_AcceptQuestResult;
            if (result != null)
            {
                // Defaults to 0 when the main player or its attributes are not available yet, so
                // the accepted quest is still stored, just with level 0.
                ushort playerLevel = 0;
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                if ((mainPlayer != null) && (mainPlayer.RoleAttr != null))
                {
                    playerLevel = mainPlayer.RoleAttr.Level;
                }
                QuestData.AddQuest(result, playerLevel);
            }
        }

        private void OnGetQuestRewardResult(GameMsgBase pmsgbase)
        {
            GameMsg_S2C_GetQuestRewardResult result = pmsgbase as GameMsg_S2C_GetQuestRewardResult;
            // Only a result code of 0 changes anything; any other code leaves the quest's stored
            // state as it was.
            if ((result != null) && (result.m_nResult == 0))
            {
                // The enum is narrowed to byte because this SetQuestState overload takes the state
                // as a byte.
                QuestData.SetQuestState(result.m_nQuestID, (byte)EQuestStatus.Removed);
            }
        }

        private void OnMsgGetQuestList(GameMsgBase msg)
        {
            GameMsg_S2C_GetQuestList result = msg as GameMsg_S2C_GetQuestList;
            if (result != null)
            {
                QuestData.AddQuest(result);
            }
        }

        private void OnMsgGetQuestState(GameMsgBase msg)
        {
            GameMsg_S2C_GetQuestStateRes stateRes = msg as GameMsg_S2C_GetQuestStateRes;
            if (stateRes != null)
            {
                // Each pair maps a quest ID to its state, so one message can update many quests in
                // turn.
                foreach (KeyValuePair<ushort, ushort> pair in stateRes.m_QuestState)
                {
                    // The ushort state is cast to byte; in the default unchecked context a value
                    // such as 256 would become 0, since only the low 8 bits are kept.
                    QuestData.SetQuestState(pair.Key, (byte) pair.Value);
                }
            }
        }

        private void OnQuestStateChanged(GameMsgBase msg)
        {
            GameMsg_S2C_QuestStateChange change = msg as GameMsg_S2C_QuestStateChange;
            if (change != null)
            {
                // Unlike the bulk state update, this overload also passes the target data and a
                // JSON progress string for the single quest.
                QuestData.SetQuestState(change.m_nQuestID, change.m_nState, change.m_QuestTargetSend, change.m_strJsonProgress);
            }
        }

        private void OnRcvQuestNewStaticBinData(GameMsgBase msg)
        {
            GameMsg_S2C_SendQuestNewStaticBinData data = msg as GameMsg_S2C_SendQuestNewStaticBinData;
            if (data != null)
            {
                // Passes each chunk together with the last-pack flag from the message, so
                // QuestData is told which chunk is the final one.
                QuestData.RecvQuestData(data.m_szBinData, data.m_bLastPack);
            }
        }

        private void OnRcvQuestStaticBinData(GameMsgBase msg)
        {
            GameMsg_S2C_SendQuestStaticBinData data = msg as GameMsg_S2C_SendQuestStaticBinData;
            if (data != null)
            {
                // A new loader is created per message and reads the whole buffer at once, with
                // nothing kept between messages.
                new CQuestDataLoader().LoadDataFromBuffer(data.m_szBinData);
            }
        }

        private void OnUpdateQuestCount(GameMsgBase msg)
        {
            GameMsg_S2C_UnRewardQuest quest = msg as GameMsg_S2C_UnRewardQuest;
            if (quest != null)
            {
                // Hands the server-sent count from the unrewarded-quest message to QuestData.
                QuestData.UpdateNewQuestCount(quest.m_nQuestCount);
            }
        }

        private void GetFuncData(GameMsgBase msg)
        {
            GameMsg_S2C_PushFunction function = msg as GameMsg_S2C_PushFunction;
            if (function != null)
            {
                // The full function list plus the m_IsNewProtect flag initialize the function
                // dictionary.
                PushFuncData.InitFuncDicData(function.m_PushFuncList, function.m_IsNewProtect);
            }
        }

        private void RefreshFuncData(GameMsgBase msg)
        {
            GameMsg_S2C_PushNewFunction function = msg as GameMsg_S2C_PushNewFunction;
            if (function != null)
            {
                // A later push only refreshes the dictionary's order with the new list instead of
                // reinitializing it.
                PushFuncData.RefreshFuncDicOrder(function.m_PushFuncList);
            }
        }

        private void PushNewQuest(GameMsgBase msg)
        {
            GameMsg_S2C_PushNewQuest quest = msg as GameMsg_S2C_PushNewQuest;
            if (quest != null)
            {
                // The whole message object is passed on, so QuestData reads whichever fields it
                // needs.
                QuestData.UpdateRecommend(quest);
            }
        }
    }
}
