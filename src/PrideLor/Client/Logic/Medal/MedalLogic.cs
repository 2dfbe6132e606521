/*
 * Registers six medal replies and writes each into MedalData. The score and rule-text replies also
 * set their fetched flags. The init reply rebuilds the slot order, the worn medal per kind and the
 * shown medals together. Medal info is merged into the cache by id, while the finished list and
 * the condition list are replaced by the reply's own.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Logic.Medal
{
    /// <summary>
    /// Keeps the medal score, its rule text, the finished medals, the medals' info, the player's medal
    /// slots and the medals still to be got in MedalData; the medal screens show them when the same
    /// replies reach them.
    /// </summary>
    public class MedalLogic : BaseLogic
    {
        public MedalLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MedalLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MedalLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMedalScore, OnGetMedalScore);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE, OnGetMedalScoreDescribe);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCompleteMedal, OnGetCompleteMedal);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnGetMedalInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_INIT, OnMedalInit);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO, OnGetMedalConditionInfo);
        }

        private void OnMedalInit(GameMsgBase msg)
        {
            GameMsg_S2C_Medal_Init res = msg as GameMsg_S2C_Medal_Init;
            if (res != null)
            {
                // Both slot structures are cleared and refilled in the same loop, so after this
                // reply ListEquipMedalTypes and m_DicUsingMedal hold the same kinds.
                MedalData.ListEquipMedalTypes.Clear();
                MedalData.m_DicUsingMedal.Clear();
                for (int i = 0; i < res.m_listKinds.Count; i++)
                {
                    MedalData.ListEquipMedalTypes.Add(res.m_listKinds[i]);
                    // m_listUsingIDs is read at the same position as m_listKinds, so it needs at
                    // least as many entries. A kind listed twice keeps one dictionary entry,
                    // holding its last id, but appears twice in the order list.
                    MedalData.m_DicUsingMedal[res.m_listKinds[i]] = res.m_listUsingIDs[i];
                }
                // The shown medals are replaced wholesale by the reply's ids.
                MedalData.ListMedalOnShow.Clear();
                MedalData.ListMedalOnShow.AddRange(res.m_listShowIDs);
            }
        }

        private void OnGetMedalConditionInfo(GameMsgBase msg)
        {
            GameMSg_S2C_GetMedalConditionInfo res = msg as GameMSg_S2C_GetMedalConditionInfo;
            if (res != null)
            {
                // The condition list is taken by reference, so MedalGettingCount reflects the
                // reply's list.
                MedalData.m_ListMedalCondition = res.m_listConditions;
            }
        }

        private void OnGetMedalInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetMedalInfo res = msg as GameMsg_S2C_GetMedalInfo;
            if (res != null)
            {
                for (int i = 0; i < res.m_listInfos.Count; i++)
                {
                    // Entries are added or overwritten by m_nID and never removed here, so the
                    // cache grows across replies until ClearAllMedalData.
                    MedalData.m_DicMedalInfo[res.m_listInfos[i].m_nID] = res.m_listInfos[i];
                }
            }
        }

        private void OnGetMedalScore(GameMsgBase msg)
        {
            GameMsg_S2C_GetMedalScore res = msg as GameMsg_S2C_GetMedalScore;
            if (res != null)
            {
                MedalData.MedalScore = res.m_nScore;
                MedalData.HasGetScore = true;
            }
        }

        private void OnGetMedalScoreDescribe(GameMsgBase msg)
        {
            GameMsg_S2C_MedalScoreDescribe res = msg as GameMsg_S2C_MedalScoreDescribe;
            if (res != null)
            {
                MedalData.ScoreDescribe = res.m_StrDescribe;
                MedalData.HasGetDescribe = true;
            }
        }

        private void OnGetCompleteMedal(GameMsgBase msg)
        {
            GameMsg_S2C_GetCompleteMedal res = msg as GameMsg_S2C_GetCompleteMedal;
            if (res != null)
            {
                // Replaces the list by reference; an empty reply makes HasFinishMedal false.
                MedalData.m_CompleteMedalIDList = res.m_CompleteMedalIDList;
            }
        }
    }
}
