/*
 * Keeps the client's cached view of the player's quests and builds it from server messages. Live
 * QuestItem records are keyed by quest ID, with a per-group ID list for daily, side and activity
 * quests, and with indexes from completion conditions (cloth group, function, location, friend
 * count, dance group, couple room effect) to quest IDs. When a quest is added, QuestIDClassify
 * indexes it and subscribes once per event name to Messenger; the handlers then send
 * GameMsg_C2S_ClientCompleteQuest for the matching quests. State changes adjust reward counters
 * whose setters fire the registered lobby callback, and group lists are re-sorted so that
 * finished, then recommended, then high-priority quests come first. Static quest definitions
 * arrive in packets that are buffered until the last one and then loaded in one pass.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.MiShu
{
    /// <summary>
    /// All members are static, so every caller shares one quest cache; a full quest list message
    /// resets it and rebuilds it.
    /// </summary>
    public class QuestData
    {
        /// <summary>
        /// Holds the current QuestItem for each quest ID. Re-adding an ID replaces the item, and
        /// setting the Removed state deletes the entry.
        /// </summary>
        private static Dictionary<UInt16, QuestItem> m_QuestDic = new Dictionary<UInt16, QuestItem>();
        /// <summary>
        /// key:任务类型，value：任务ID
        /// </summary>
        private static Dictionary<EQuestType, List<UInt16>> m_QuestListDic = new Dictionary<EQuestType, List<UInt16>>();

        /// <summary>
        /// Maps each item ID from GetCompleteUseItems to the quests that list it. Every
        /// classification of a quest appends its ID again.
        /// </summary>
        private static Dictionary<UInt32, List<UInt16>> m_UseItemQuestDic = new Dictionary<UInt32, List<UInt16>>();
        /// <summary>
        /// Maps a cloth group ID to its quests; OnClothChangedCall reads it when a "ChangeCloth"
        /// event carries that group ID.
        /// </summary>
        private static Dictionary<UInt32, List<UInt16>> m_UseClothQuestDic = new Dictionary<uint, List<ushort>>();
        /// <summary>
        /// Maps a completion function to its quests; OnUseFunctionCall reads it. UF_None is never
        /// stored.
        /// </summary>
        private static Dictionary<CompleteUseFunction, List<UInt16>> m_FunctionQuestDic = new Dictionary<CompleteUseFunction, List<ushort>>();
        /// <summary>
        /// Maps a nonzero completion location to its quests; OnLocaltionChangedCall reads it.
        /// </summary>
        private static Dictionary<UInt32, List<UInt16>> m_LocaltionQuestDic = new Dictionary<UInt32, List<UInt16>>();

        /// <summary>
        /// The three lists below guard against duplicate IDs with Contains, and ClearListData does
        /// not empty them, so they survive a full list rebuild.
        /// </summary>
        private static List<UInt16> m_FriendQuestList = new List<UInt16>();
        private static List<UInt16> m_AddDanceGroupQuestList = new List<UInt16>();
        private static List<UInt16> m_CoupleSceneEffectQuestList = new List<ushort>();

        /// <summary>
        /// The ID list from the last recommendation push. It stays null until the first push and
        /// after ClearListData, and the next push uses it to reset the old m_IsRecommend flags.
        /// </summary>
        private static List<UInt16> m_RecommendList = null;
        /// <summary>
        /// Event name to subscribed delegate. Because it is keyed only by name, each event gets at
        /// most one Messenger subscription, however many quests need it.
        /// </summary>
        private static Dictionary<string, object> m_EventList = new Dictionary<string, object>();

        /// <summary>
        /// Total finished quests awaiting reward across all groups. The full-list AddQuest and
        /// SetQuestState change it, while the single-quest AddQuest overloads do not.
        /// </summary>
        private static UInt16 m_nHasRewardCount = 0;
        public static UInt16 HasRewardCount
        {
            // Every assignment through the setter, including ++, -- and resets to 0, invokes
            // s_ShowRewardDelegate, so a full list with N finished quests fires the callback many
            // times.
            get { return m_nHasRewardCount; }
            private set
            {
                m_nHasRewardCount = value;
                if (null != s_ShowRewardDelegate)
                    s_ShowRewardDelegate();
            }
        }

        /// <summary>
        /// Finished quests in the EVERYDAY group. AddToQuestDic and SetQuestState keep it in step,
        /// and it fires the callback on every change as HasRewardCount does.
        /// </summary>
        private static UInt16 m_DailyRewardCount = 0;
        public static UInt16 DailyRewardCount
        {
            get { return m_DailyRewardCount; }
            private set
            {
                m_DailyRewardCount = value;
                if (null != s_ShowRewardDelegate)
                    s_ShowRewardDelegate();
            }
        }
        /// <summary>
        /// The same counter for the NORMAL group.
        /// </summary>
        private static UInt16 m_SideRewardCount = 0;//支线
        public static UInt16 SideRewardCount
        {
            get { return m_SideRewardCount; }
            private set
            {
                m_SideRewardCount = value;
                if (null != s_ShowRewardDelegate)
                    s_ShowRewardDelegate();
            }
        }
        /// <summary>
        /// The same counter for the ACTIVITY group.
        /// </summary>
        private static UInt16 m_ActivityRewardCount = 0;
        public static UInt16 ActivityRewardCount
        {
            get { return m_ActivityRewardCount; }
            private set
            {
                m_ActivityRewardCount = value;
                if (null != s_ShowRewardDelegate)
                    s_ShowRewardDelegate();
            }
        }

        /// <summary>
        /// UpdateRecommend only ever sets this and the two flags below to true. The public setter
        /// lets other code clear them, and every assignment fires the reward callback.
        /// </summary>
        private static bool m_bHasNewDailyPush = false;
        public static bool HasNewDailyPush
        {
            get { return m_bHasNewDailyPush; }
            set
            {
                m_bHasNewDailyPush = value;
                if (null != s_ShowRewardDelegate)
                    s_ShowRewardDelegate();
            }
        }

        private static bool m_bHasNewSidePush = false;
        public static bool HasNewSidePush
        {
            get { return m_bHasNewSidePush; }
            set
            {
                m_bHasNewSidePush = value;
                if (null != s_ShowRewardDelegate)
                    s_ShowRewardDelegate();
            }
        }

        private static bool m_bHasNewActivity = false;
        public static bool HasNewActivityPush
        {
            get { return m_bHasNewActivity; }
            set
            {
                m_bHasNewActivity = value;
                if (null != s_ShowRewardDelegate)
                    s_ShowRewardDelegate();
            }
        }
        
        /// <summary>
        /// A plain flag with no callback, unlike the badge properties above.
        /// </summary>
        private static bool m_CanJump = false;
        public static bool CanJump
        {
            get { return m_CanJump; }
            set { m_CanJump = value; }
        }

        /// <summary>
        /// 界面分类数据 newQuestInit
        /// </summary>
        private static Dictionary<EQuestType, List<EKindType>> m_sTaskOptions = new Dictionary<EQuestType, List<EKindType>>()
        {
            {EQuestType.EVERYDAY,new List<EKindType>()},
            {EQuestType.NORMAL,new List<EKindType>()}    
        };
        /// <summary>
        /// Returns the cached list instance itself, so any change by a caller alters the sorted
        /// order kept here. Returns null when no daily quest has been added since the last clear.
        /// </summary>
        public static List<UInt16> DailyQuestList
        {
            get
            {
                if (m_QuestListDic.ContainsKey(EQuestType.EVERYDAY))
                    return m_QuestListDic[EQuestType.EVERYDAY];
                return null;
            }
        }

        public static List<UInt16> SideQuestList//支线
        {
            get
            {
                if (m_QuestListDic.ContainsKey(EQuestType.NORMAL))
                    return m_QuestListDic[EQuestType.NORMAL];
                return null;
            }
        }

        public static List<UInt16> ActivityQuestList
        {
            get
            {
                if (m_QuestListDic.ContainsKey(EQuestType.ACTIVITY))
                    return m_QuestListDic[EQuestType.ACTIVITY];
                return null;
            }
        }

        /// <summary>
        /// Accumulates static quest data bytes across RecvQuestData packets until the last packet
        /// arrives.
        /// </summary>
        private static List<byte> m_QuestBinData = new List<byte>();

        /// <summary>
        /// 大厅点击显示奖励事件
        /// </summary>
        static Callback s_ShowRewardDelegate = null;

        /// <summary>
        /// 清空 类型-任务列表字典，筛选类型恢复到初始状态
        /// </summary>
        public static void Clear_KindList()
        {
            // Clears only the group-to-ID lists. m_sTaskOptions keeps its old kinds until
            // UpdateTaskOptions rebuilds it.
            m_QuestListDic.Clear();
        }

        /// <summary>
        /// 任务界面类型筛选选项数据更新
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetTaskOptionsStrList(EQuestType t)
        {
            // Only EVERYDAY and NORMAL have option lists, so any other type, such as ACTIVITY,
            // yields an empty dictionary. Each kind's integer value becomes a key whose text is
            // looked up as "Quest_TypeName_" plus its byte value; UpdateTaskOptions keeps kinds
            // distinct, so Add does not meet duplicate keys.
            Dictionary<int, string> dic = new Dictionary<int, string>();
            if (m_sTaskOptions.ContainsKey(t))
            {
                // 对任务类型排序
                m_sTaskOptions[t].Sort(new SortComparer<EKindType>(new GetComparable<EKindType>[] { SortByQuestType }, new bool[] { false }));
                for (int i = 0; i < m_sTaskOptions[t].Count; i++)
                {
                    dic.Add((int)m_sTaskOptions[t][i], SystemTips.GetTipsContent("Quest_TypeName_" + (byte)m_sTaskOptions[t][i]));
                }
            }
            
            return dic;
        }

        /// <summary>
        /// Sort key for the kind options: the kind's raw byte value.
        /// </summary>
        private static IComparable SortByQuestType(EKindType type)
        {
            return (byte)type;
        }

        public static void UpdateTaskOptions()
        {
            // Walks the enum values numerically from EVERYDAY through NORMAL. Each option list is
            // reset to just None, and then each distinct m_nType of that group's cached quests is
            // added in list order.
            for (EQuestType i = EQuestType.EVERYDAY; i <= EQuestType.NORMAL; i++)
            {
                //清空类型列表
                if (m_sTaskOptions.ContainsKey(i))
                {
                    m_sTaskOptions[i].Clear();
                    // None goes in first so the unfiltered option is present even when the group
                    // has no quests.
                    m_sTaskOptions[i].Add(EKindType.None);
                }
                    

                List<UInt16> m_templist = null;
                if(m_QuestListDic.ContainsKey(i))
                    m_templist = m_QuestListDic[i];
                if (m_templist != null)
                {
                    for (int j = 0; j < m_templist.Count; j++)
                    {
                        // IDs in the group list with no QuestItem are skipped.
                        QuestItem tempQi = GetQuestByID(m_templist[j]);
                        if (tempQi == null)
                            continue;
                        //筛选出任务类型标签
                        if (!m_sTaskOptions[i].Contains((EKindType)tempQi.m_nType))
                            m_sTaskOptions[i].Add((EKindType)tempQi.m_nType);
                    }
                }         
            }
        }

        /// <summary>
        /// 按任务类型  筛选任务列表ID
        /// </summary>
        /// <param name="type"></param>
        /// <param name="index">筛选类型</param>
        /// <returns></returns>
        public static List<UInt16> GetQuestListByType(EQuestType type, EKindType index)
        {
            // Always returns a new list, which is empty when the group is absent. An index of 0
            // keeps every quest; otherwise a quest is kept only when its m_nType equals the index
            // byte, so index 3 keeps only quests whose m_nType is 3.
            List<UInt16> tempList = new List<ushort>();
            if (m_QuestListDic.ContainsKey(type))
            {
                List<UInt16> qList = m_QuestListDic[type];
                if (null != qList)
                {
                    for (int i = 0; i < qList.Count; i++)
                    {
                        QuestItem qi = GetQuestByID(qList[i]);
                        if (qi != null)
                        {
                            //筛选条件
                            if (index == 0 || qi.m_nType == (byte)index)
                                tempList.Add(qList[i]);
                        }
                        else
                            continue;
                    }
                }
            }
            return tempList;
        }

        // 排序
        public static void SortQuestList(EQuestType questType)
        {
            // Keys apply in order: finished first, then recommended, then priority, with the ID as
            // the last tie-break and the only key flagged true. Because the first key decides, a
            // finished quest that is not recommended still sorts ahead of an unfinished
            // recommended one.
            if (m_QuestListDic.ContainsKey(questType))
                m_QuestListDic[questType].Sort(new SortComparer<UInt16>(new GetComparable<UInt16>[] { HasComplete, IsRecommended, QusetPriority, QuestID }, new bool[] { false, false, false, true }));
        }
        private static IComparable QuestID(UInt16 questID)
        {
            return questID;
        }
        private static IComparable QusetPriority(UInt16 questID)
        {
            // A quest with no static definition gets priority 0.
            CQuestDocNew questDocNew = StaticData.QuestNewMgr.GetQuestByID(questID);
            if (questDocNew == null)
                return 0;
            return questDocNew.BaseInfo.m_Priority;
        }
        private static IComparable IsRecommended(UInt16 questID)
        {
            QuestItem qItem = GetQuestByID(questID);
            // An uncached quest gets 1, which sorts it with the quests that are not recommended.
            if (qItem == null)
                return 1;
            return qItem.m_IsRecommend ? 0 : 1;
        }
        // 任务未完成的排序规则
        public static IComparable HasComplete(UInt16 questID)
        {
            // 注释：此处的返回值大小即排序结果的先后顺序
            QuestItem qItem = GetQuestByID(questID);
            // An uncached quest gets 1, which sorts it with the unfinished quests.
            if (qItem == null)
                return 1;
            return qItem.m_nState == (byte)EQuestStatus.Finished ? 0 : 1;
        }

        /// <summary>
        /// Return the mission local data if it is exist.Otherwise will return null.
        /// </summary>
        /// <param name="missionID"></param>
        /// <returns></returns>
        public static CQuestDocNew GetLocalDataByID(UInt16 missionID)
        {
            // Logs and returns null when the static table has no such ID, so callers must still
            // check for null.
            CQuestDocNew data = StaticData.QuestNewMgr.GetQuestByID(missionID);
            if (data == null)
            {
                UnityEngine.Debug.LogError("[Error] No Mission LocalData " + missionID);
            }
            return data;
        }

        #region 任务事件监听
        private static void RegQuestEvent<T>(string eventID, Callback<T> onCall)
        {
            // Once a name is registered, later calls are ignored even if they pass a different
            // callback.
            if (!m_EventList.ContainsKey(eventID))
            {
                Messenger<T>.AddListener(eventID, onCall);
                m_EventList.Add(eventID, onCall);
            }
        }

        private static void RemoveQuestEvent<T>(string eventID, Callback<T> onCall)
        {
            if (m_EventList.ContainsKey(eventID))
            {
                // Unsubscribes only when the index tied to the event is empty at the time of the
                // call; names not listed in the switch are never unsubscribed.
                bool canRemoveListen = false;
                switch (eventID)
                {
                    case "ChangeCloth":
                        canRemoveListen = m_UseClothQuestDic.Count == 0;
                        break;
                    case "ChangeLocaltion":
                        canRemoveListen = m_LocaltionQuestDic.Count == 0;
                        break;
                    case "QuestFunction":
                        canRemoveListen = m_FunctionQuestDic.Count == 0;
                        break;
                    case "QuestFriend":
                        canRemoveListen = m_FriendQuestList.Count == 0;
                        break;
                    case "QuestAddDanceGroup":
                        canRemoveListen = m_AddDanceGroupQuestList.Count == 0;
                        break;
                    case "QuestCoupleSceneEffect":
                        canRemoveListen = m_CoupleSceneEffectQuestList.Count == 0;
                        break;
                    default:
                        break;
                }
                if (canRemoveListen)
                {
                    Messenger<T>.RemoveListener(eventID, onCall);
                    m_EventList.Remove(eventID);
                }
            }
        }

        private static void QuestIDClassify(UInt16 nQuestID)
        {
            // Each completion condition of the quest's static definition registers the quest in
            // the matching index. A quest ID with no static definition is only logged.
            CQuestDocNew questData = StaticData.QuestNewMgr.GetQuestByID( nQuestID );
            if (questData != null)
            {
                //物品检查 
                List<uint> useItemlist = questData.GetCompleteUseItems();
                // No duplicate check here, so classifying the same quest twice lists it twice
                // under each item.
                int count = useItemlist.Count;
                for (int i = 0; i < count; i++)
                {
                    uint itemType = useItemlist[i];
                    if (!m_UseItemQuestDic.ContainsKey(itemType))
                    {
                        m_UseItemQuestDic[itemType] = new List<UInt16>();
                    }
                    m_UseItemQuestDic[itemType].Add(nQuestID);          
                }

                //换装检查
                List<uint> useClothList = questData.GetCompleteUseCloths();
                int clothCount = useClothList.Count;
                for (int i = 0; i < clothCount; i++)
                {
                    uint clothgroupid = useClothList[i];
                    if (!m_UseClothQuestDic.ContainsKey(clothgroupid))
                    {
                        m_UseClothQuestDic[clothgroupid] = new List<UInt16>();
                    }
                    m_UseClothQuestDic[clothgroupid].Add(nQuestID);
                    // Sits inside the loop, but RegQuestEvent subscribes only once for the event
                    // name.
                    RegQuestEvent<uint>("ChangeCloth", OnClothChangedCall);
                }

                CompleteUseFunction completeFunction = questData.GetCompleteFunction();
                if (completeFunction != CompleteUseFunction.UF_None)
                {
                    if (!m_FunctionQuestDic.ContainsKey(completeFunction))
                    {
                        m_FunctionQuestDic[completeFunction] = new List<ushort>();
                    }
                    m_FunctionQuestDic[completeFunction].Add(nQuestID);
                    // Login completion is reported at once instead of waiting for an event.
                    // OnUseFunctionCall sends a message for every quest then listed under
                    // UF_LoginGame, not only this one.
                    if (CompleteUseFunction.UF_LoginGame == completeFunction)
                    {
                        OnUseFunctionCall((uint)completeFunction);
                    }
                    else
                    {
                        RegQuestEvent<uint>("QuestFunction", OnUseFunctionCall);
                    }
                }

                uint completeLocaltion = questData.GetCompleteLocation();
                // A location of 0 means the quest has no location condition.
                if (completeLocaltion != 0)
                {
                    if (!m_LocaltionQuestDic.ContainsKey(completeLocaltion))
                    {
                        m_LocaltionQuestDic[completeLocaltion] = new List<ushort>();
                    }
                    m_LocaltionQuestDic[completeLocaltion].Add(nQuestID);
                    RegQuestEvent<uint>("ChangeLocaltion", OnLocaltionChangedCall);
                }

                //加好友监听
                IQuestComplete addFrindComplete = questData.GetComplete(Quest_Complete_Type.Quest_Complete_FriendCount);
                if (addFrindComplete != null)
                {
                    if (!m_FriendQuestList.Contains(nQuestID))
                    {
                        m_FriendQuestList.Add(nQuestID);
                        RegQuestEvent<uint>("QuestFriend", OnAddFriendCountCall);
                    }
                }

                //有舞会监听
                {
                    IQuestComplete addDanceGroupComplete = questData.GetComplete(Quest_Complete_Type.Quest_Complete_HasDanceGroup);
                    if (addDanceGroupComplete != null)
                    {
                        if (!m_AddDanceGroupQuestList.Contains(nQuestID))
                        {
                            m_AddDanceGroupQuestList.Add(nQuestID);
                            RegQuestEvent<uint>("QuestAddDanceGroup", OnAddDanceGroupCall);
                        }
                    }
                }

                IQuestComplete roomEffectComplete = questData.GetComplete(Quest_Complete_Type.Quest_Complete_Couple_AmuseRoomEffect);
                if (null != roomEffectComplete)
                {
                    if (!m_CoupleSceneEffectQuestList.Contains(nQuestID))
                    {
                        m_CoupleSceneEffectQuestList.Add(nQuestID);
                        RegQuestEvent<int>("QuestCoupleSceneEffect", OnCoupleSceneEffect);
                    }
                } 

            }
            else
            {
                UnityEngine.Debug.LogError("Invalid quest id " + nQuestID);
            }
        }

        #region 快速通过接口部分

        /// <summary>
        /// nValue is not read. Every listed quest whose condition is a
        /// QuestCompleteCoupleAmuseEffect is reported with Param1 set to 1.
        /// </summary>
        private static void OnCoupleSceneEffect(int nValue)
        {
            for (int i = 0, count = m_CoupleSceneEffectQuestList.Count; i < count; ++i)
            {
                ushort nQuestID = m_CoupleSceneEffectQuestList[i];
                CQuestDocNew questData = StaticData.QuestNewMgr.GetQuestByID(nQuestID);
                if (null != questData)
                {
                    IQuestComplete complete = questData.GetComplete(Quest_Complete_Type.Quest_Complete_Couple_AmuseRoomEffect);
                    if (null != complete)
                    {
                        if (complete is QuestCompleteCoupleAmuseEffect)
                        {
                            GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                            msg.m_QuestID = nQuestID;
                            msg.m_Param1 = 1;
                            msg.m_QuestType = Quest_Complete_Type.Quest_Complete_Couple_AmuseRoomEffect;
                            msg.m_Param2 = 0;
                            NetworkMgr.SendMsg(msg);
                        }
                        else
                        {
                            // A condition of another class is only logged, and the loop moves on
                            // to the next quest.
                            UnityEngine.Debug.LogError("Invalid Complete : completetype = " + complete.CompleteType);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Reports every listed quest with a dance group condition, passing the event's tag through
        /// as Param1.
        /// </summary>
        private static void OnAddDanceGroupCall(uint nTag)
        {
            for (int i = 0, count = m_AddDanceGroupQuestList.Count; i < count; ++i)
            {
                ushort nQuestID = m_AddDanceGroupQuestList[i];
                CQuestDocNew questData = StaticData.QuestNewMgr.GetQuestByID(nQuestID);
                if (null != questData)
                {
                    IQuestComplete complete = questData.GetComplete(Quest_Complete_Type.Quest_Complete_HasDanceGroup);
                    if (null != complete)
                    {
                        if (complete is QuestCompleteHasDanceGroup)
                        {
                            GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                            msg.m_QuestID = nQuestID;
                            msg.m_Param1 = nTag;
                            msg.m_QuestType = Quest_Complete_Type.Quest_Complete_HasDanceGroup;
                            msg.m_Param2 = 0;
                            NetworkMgr.SendMsg(msg);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("Invalid Complete : completetype = " + complete.CompleteType);
                        }

                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("Invalid quest id : id = " + nQuestID);
                }
            }
        }

        /// <summary>
        /// Sends a report only when the configured FriendCount is at most nTag. With FriendCount 5,
        /// an event tag of 4 sends nothing and a tag of 5 sends one report.
        /// </summary>
        private static void OnAddFriendCountCall(uint nTag)//加好友判断
        {
            for (int i = 0, count = m_FriendQuestList.Count; i < count; ++i)
            {
                ushort nQuestID = m_FriendQuestList[i];
                CQuestDocNew questData = StaticData.QuestNewMgr.GetQuestByID(nQuestID);
                if (null != questData)
                {
                    IQuestComplete complete = questData.GetComplete(Quest_Complete_Type.Quest_Complete_FriendCount);
                    if (null != complete)
                    {
                        if (complete is QuestCompleteFriendCount)
                        {
                            QuestCompleteFriendCount friendComplete = complete as QuestCompleteFriendCount;
                            if (friendComplete.FriendCount <= nTag)
                            {
                                GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                                msg.m_QuestID = nQuestID;
                                msg.m_Param1 = nTag;
                                msg.m_QuestType = Quest_Complete_Type.Quest_Complete_FriendCount;
                                msg.m_Param2 = 0;
                                NetworkMgr.SendMsg(msg);
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("Invalid Complete : completetype = " + complete.CompleteType);
                        }

                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("Invalid quest id : id = " + nQuestID);
                }
            }
        }

        /// <summary>
        /// nTag is the location ID; each quest listed under it is reported with the OpenComponent
        /// completion type.
        /// </summary>
        private static void OnLocaltionChangedCall(uint nTag)
        {
            if (m_LocaltionQuestDic.ContainsKey(nTag))
            {
                List<UInt16> m_templ = m_LocaltionQuestDic[nTag];
                int count = m_templ.Count;
                for (int i = 0; i < count; ++i)
                {
                    GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                    msg.m_QuestID = m_templ[i];
                    msg.m_Param1 = nTag;
                    msg.m_QuestType = Quest_Complete_Type.Quest_Complete_OpenComponent;
                    msg.m_Param2 = 0;
                    NetworkMgr.SendMsg(msg);
                }
            }
        }

        /// <summary>
        /// nTag is the cloth group ID; every quest listed under that group is reported, and quests
        /// under other groups are left alone.
        /// </summary>
        private static void OnClothChangedCall(uint nTag)//换装判断
        {
            if (m_UseClothQuestDic.ContainsKey(nTag))
            {
                List<UInt16> m_templ = m_UseClothQuestDic[nTag];
                int count = m_templ.Count;
                for (int i = 0; i < count; ++i)
                {
                    GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                    msg.m_QuestID = m_templ[i];
                    msg.m_Param1 = nTag;
                    msg.m_QuestType = Quest_Complete_Type.Quest_Complete_UseCloth;
                    msg.m_Param2 = 0;
                    NetworkMgr.SendMsg(msg);
                }
            }
        }

        /// <summary>
        /// Only the low byte of nTag selects the function, so a tag of 0x105 looks up function 5,
        /// while Param1 still carries the full 0x105.
        /// </summary>
        private static void OnUseFunctionCall(uint nTag)
        {
            CompleteUseFunction taskType = (CompleteUseFunction)(byte)nTag;
            if (m_FunctionQuestDic.ContainsKey(taskType))
            {
                List<UInt16> m_ntemplist = m_FunctionQuestDic[taskType];
                int count = m_ntemplist.Count;
                for (int i = 0; i < count; ++i)
                {
                    GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                    msg.m_QuestID = m_ntemplist[i];
                    msg.m_Param1 = nTag;
                    msg.m_QuestType = Quest_Complete_Type.Quest_Complete_UseFunction;
                    msg.m_Param2 = 0;
                    NetworkMgr.SendMsg(msg);
                }
            }
        }

        #endregion

        /// <summary>
        /// Clears the quest cache and the item, cloth, function and location indexes first, so the
        /// matching RemoveQuestEvent checks find them empty.
        /// </summary>
        private static void ClearListData()
        {
            m_QuestDic.Clear();
            m_QuestListDic.Clear();

            m_UseItemQuestDic.Clear();
            m_UseClothQuestDic.Clear();
            m_FunctionQuestDic.Clear();
            m_LocaltionQuestDic.Clear();

            RemoveQuestEvent<uint>("ChangeCloth", OnClothChangedCall);
            RemoveQuestEvent<uint>("QuestFunction", OnUseFunctionCall);
            RemoveQuestEvent<uint>("ChangeLocaltion", OnLocaltionChangedCall);
            // This subscription is dropped only if m_CoupleSceneEffectQuestList is empty at this
            // point, since ClearListData does not clear that list.
            RemoveQuestEvent<int>("QuestCoupleSceneEffect", OnCoupleSceneEffect);
            m_EventList.Clear();

            m_RecommendList = null;
        }
        #endregion

        public static void AddQuest(GameMsg_S2C_GetQuestList msgList)
        {
            // The clear must come first, because the counters and indexes are rebuilt only from
            // this message's quests.
            ClearListData(); // 每次接受任务（响应加载列表），都会重新构造数据
            Clear_KindList();//刷新任务列表时 同时清空过滤类型列表
            // Resets go through the setters, so the reward callback fires for each of these four
            // assignments.
            HasRewardCount = 0;
            DailyRewardCount = 0;
            SideRewardCount = 0;
            ActivityRewardCount = 0;
            // Only m_nCount entries are read. The group counters are raised inside AddToQuestDic,
            // and the total is raised here.
            for (int i = 0; i < msgList.m_nCount; i++)
            {
                QuestInfo info = msgList.m_questList[i];
                AddQuest(info);
                if (info.m_nState == (byte)EQuestStatus.Finished)
                {
                    ++HasRewardCount;
                }            
            }
            // Sorting and option rebuilding run once after the whole list is loaded, not once per
            // quest.
            SortQuestList(EQuestType.EVERYDAY);
            SortQuestList(EQuestType.NORMAL);
            SortQuestList(EQuestType.ACTIVITY);
            UpdateTaskOptions();
        }

        /// <summary>
        /// On its own this overload does not touch HasRewardCount; only the list overload counts
        /// finished quests toward it.
        /// </summary>
        public static void AddQuest(QuestInfo orgQuestInfo)
        {
            QuestItem item = new QuestItem();
            if (orgQuestInfo != null) //orgQuestInfo 引用 消息类数据加载
            {
                item.m_nQuestID = orgQuestInfo.m_nQuestID;
                item.m_strName = orgQuestInfo.m_strName;
                item.m_nState = orgQuestInfo.m_nState;
                item.m_strDes = orgQuestInfo.m_strDes;
                item.m_strJsonProgress = orgQuestInfo.m_strJsonProgress;
                // Loops to m_nTargetCount, not the list length, and skips null targets. Targets
                // are copied into new objects, so later UpdateQuestTarget calls do not change the
                // message's own objects.
                for (int i = 0; i < orgQuestInfo.m_nTargetCount; i++)
                {
                    QuestTargetSend orgQuestTargetSend = orgQuestInfo.m_listTarget[i];
                    if (orgQuestTargetSend != null)
                    {
                        QuestTargetSend qts = new QuestTargetSend();
                        qts.m_ntype = orgQuestTargetSend.m_ntype;
                        qts.m_nItem = orgQuestTargetSend.m_nItem;
                        qts.m_nRequireCount = orgQuestTargetSend.m_nRequireCount;
                        qts.m_nCompleteCount = orgQuestTargetSend.m_nCompleteCount;
                        item.m_listTarget.Add(qts);
                    }

                }
            }
            // The QuestItem is created even without static data; AddToQuestDic then stores it
            // without a group or type.
            CQuestDocNew questDocNew = StaticData.QuestNewMgr.GetQuestByID(orgQuestInfo.m_nQuestID);
            AddToQuestDic(questDocNew, item);

            QuestIDClassify(item.m_nQuestID);
        }

        /// <summary>
        /// Builds the item from an accept result, which carries no name or description. The name
        /// comes from static data in AddToQuestDic.
        /// </summary>
        public static void AddQuest(GameMsg_S2C_AcceptQuestResult msg, UInt16 roleLevel)
        {
            QuestItem item = new QuestItem();
            item.m_nQuestID = msg.m_nQuestID;
            item.m_nState = msg.m_nState;
            for (int i = 0; i < msg.m_listTarget.Count; i++)
            {
                QuestTargetSend orgQuestTargetSend = msg.m_listTarget[i];
                if (orgQuestTargetSend != null)
                {
                    QuestTargetSend qts = new QuestTargetSend();
                    qts.m_ntype = orgQuestTargetSend.m_ntype;
                    qts.m_nItem = orgQuestTargetSend.m_nItem;
                    qts.m_nRequireCount = orgQuestTargetSend.m_nRequireCount;
                    qts.m_nCompleteCount = orgQuestTargetSend.m_nCompleteCount;
                    item.m_listTarget.Add(qts);
                }

            }
            //Json 赋值 给描述
            item.m_strJsonProgress = msg.m_strJsonProgress;

            CQuestDocNew questDocNew = StaticData.QuestNewMgr.GetQuestByID(msg.m_nQuestID);
            AddToQuestDic(questDocNew, item);

            QuestIDClassify(item.m_nQuestID);
            // All three groups are re-sorted and the options rebuilt, because the new quest may
            // belong to any group.
            SortQuestList(EQuestType.EVERYDAY);
            SortQuestList(EQuestType.NORMAL);
            SortQuestList(EQuestType.ACTIVITY);
            UpdateTaskOptions();
        }

        private static void AddToQuestDic(CQuestDocNew questDocNew, QuestItem item)// questDocNew item 数据实体类对象传入
        {
            // Without static data, the item is still stored in m_QuestDic but joins no group list,
            // counts toward no group counter, and keeps its default m_nType.
            if (questDocNew != null && item != null)
            {
                byte type = questDocNew.BaseInfo.QuestType;
                item.m_nType = type;//类型
                
                // The static GroupID decides whether the quest goes to the daily, side or activity
                // list.
                EQuestType questType = (EQuestType)questDocNew.BaseInfo.GroupID;
                if (!m_QuestListDic.ContainsKey(questType))
                {
                    m_QuestListDic.Add(questType, new List<UInt16>());
                }
                // The Contains check keeps each ID once per group list, though the counter below
                // is still raised whenever a Finished item is added.
                if (!m_QuestListDic[questType].Contains(questDocNew.BaseInfo.ID))
                {
                    m_QuestListDic[questType].Add(questDocNew.BaseInfo.ID);
                }

                if (questType == EQuestType.NORMAL)
                {
                    if (item.m_nState == (byte)EQuestStatus.Finished)
                        ++SideRewardCount;
                }
                else if (questType == EQuestType.EVERYDAY)
                {
                    if(item.m_nState == (byte)EQuestStatus.Finished)
                        ++DailyRewardCount;
                }
                else if (questType == EQuestType.ACTIVITY)
                {
                    if (item.m_nState == (byte)EQuestStatus.Finished)
                        ++ActivityRewardCount;
                }
                item.m_JumpTarget = (JumpType)questDocNew.BaseInfo.m_JumpTarget;

                // The static name replaces any name copied from the server message.
                item.m_strName = questDocNew.BaseInfo.Name;
                // The flag always starts false; only UpdateRecommend sets it.
                item.m_IsRecommend = false;
            }
            if (m_QuestDic.ContainsKey(item.m_nQuestID))//判断列表中是否包含
            {
                m_QuestDic[item.m_nQuestID] = item;
            }
            else
            {
                m_QuestDic.Add(item.m_nQuestID, item);
            }
        }

        /// <summary>
        /// Returns null when the ID is not cached.
        /// </summary>
        public static QuestItem GetQuestByID(UInt16 nID)
        {
            if (m_QuestDic.ContainsKey(nID))
            {
                return m_QuestDic[nID];
            }
            return null;
        }

        public static void SetQuestState(UInt16 nID, byte nState, List<QuestTargetSend> targetList, string strJsonProgress)//逍遥宫 设置任务状态  接受  放弃
        {
            // The state is applied first. If it is Removed, the quest leaves the cache, and the
            // target and progress updates below find nothing and do nothing.
            SetQuestState(nID, nState);
            // targetList must not be null, because its Count is read at once; null entries inside
            // it are only logged.
            for (int i = 0, count = targetList.Count; i < count; ++i)
            {
                QuestTargetSend tarSend = targetList[i];
                if (tarSend != null)
                {
                    UpdateQuestTarget(tarSend, nID);
                }
                else
                {
                    UnityEngine.Debug.LogError("QuestData SetQuestState failed.QuestTargetSend can not be null.");
                }
            }
            UpdateQuestProgress(nID, strJsonProgress);
        }

        public static void UpdateQuestProgress(UInt16 nQuestID, string strJsonProgress)
        {
            // Unknown IDs are ignored without any log.
            if (m_QuestDic.ContainsKey(nQuestID))
            {
                QuestItem data = m_QuestDic[nQuestID];
                data.m_strJsonProgress = strJsonProgress;
            }
        }

        /// <summary>
        /// 远程拉取  当前可接受任务数量
        /// </summary>
        /// <param name="questCount"></param>
        public static void UpdateNewQuestCount(UInt16 questCount)
        {
        }

        /// <summary>
        /// Keeps the badge counts in step with state changes. Finished adds one; Removed drops the
        /// quest and subtracts one if it was Finished; a drop from Finished to a lower state subtracts one. Setting
        /// the same state again changes nothing.
        /// </summary>
        public static void SetQuestState(UInt16 nID, byte nState)
        {
            if (m_QuestDic.ContainsKey(nID))
            {                
                // Setting the state it already has skips all counter work, but UpdateTaskOptions
                // still runs.
                if (m_QuestDic[nID].m_nState != nState)
                {
                    byte oldState = m_QuestDic[nID].m_nState;
                    m_QuestDic[nID].m_nState = nState;
                    //修改红点
                    CQuestDocNew quest = StaticData.QuestNewMgr.GetQuestByID(nID);
                    // A quest with no static definition gets its new state, but the counters and
                    // sorting are left unchanged.
                    if (quest != null)
                    {
                        EQuestType questType = (EQuestType)quest.BaseInfo.GroupID;
                        // The count is lowered on removal only when the quest was Finished.
                        if (nState == (byte)EQuestStatus.Removed)
                        {
                            m_QuestDic.Remove(nID);
                            // Removal also drops the ID from its group list, so it disappears from
                            // the displayed lists as well as the lookups.
                            m_QuestListDic[questType].Remove(nID);
                            // For example, removing a Finished daily quest when HasRewardCount is
                            // 3 and DailyRewardCount is 1 leaves 2 and 0.
                            if (oldState == (byte)EQuestStatus.Finished)
                            {
                                --HasRewardCount;
                                if (questType == EQuestType.NORMAL)
                                {
                                    --SideRewardCount;
                                }
                                else if (questType == EQuestType.EVERYDAY)
                                {
                                    --DailyRewardCount;
                                }
                                else if (questType == EQuestType.ACTIVITY)
                                {
                                    --ActivityRewardCount;
                                }
                            }
                        }
                        else if (nState == (byte)EQuestStatus.Finished)
                        {
                            ++HasRewardCount;
                            if (questType == EQuestType.NORMAL)
                            {
                                ++SideRewardCount;
                            }
                            else if (questType == EQuestType.EVERYDAY)
                            {
                                ++DailyRewardCount;
                            }
                            else if (questType == EQuestType.ACTIVITY)
                            {
                                ++ActivityRewardCount;
                            }
                        }
                        else if (nState < (byte)EQuestStatus.Finished && oldState == (byte)EQuestStatus.Finished)
                        {
                            --HasRewardCount;
                            if (questType == EQuestType.NORMAL)
                            {
                                --SideRewardCount;
                            }
                            else if (questType == EQuestType.EVERYDAY)
                            {
                                --DailyRewardCount;
                            }
                            else if (questType == EQuestType.ACTIVITY)
                            {
                                --ActivityRewardCount;
                            }
                        }
                        // Only the quest's own group is re-sorted, since its finished key may have
                        // changed.
                        SortQuestList(questType);
                    }
                }
            }
            else
            {
                UnityEngine.Debug.Log("SetQuestState , Invalid quest id : " + nID +" , state : "+nState);
            }
            // Runs even for unknown IDs, because it sits outside the ID check.
            UpdateTaskOptions();
        }

        public static void UpdateQuestTarget(QuestTargetSend pMsgTargetSend, UInt16 nQuestID)
        {
            if (m_QuestDic.ContainsKey(nQuestID))
            {
                QuestItem item = m_QuestDic[nQuestID];

                if (item != null)
                {
                    bool bHasUpdate = false;
                    List<QuestTargetSend> pMsgTargetList = item.m_listTarget;
                    for (int i = 0, count = pMsgTargetList.Count; i < count; ++i)
                    {
                        QuestTargetSend pTarget = pMsgTargetList[i];
                        // A target is matched by type and item; only the complete count is copied,
                        // so the cached require count stays as it was.
                        if (pTarget != null && pTarget.m_ntype == pMsgTargetSend.m_ntype && pTarget.m_nItem == pMsgTargetSend.m_nItem)
                        {
                            pTarget.m_nCompleteCount = pMsgTargetSend.m_nCompleteCount;
                            bHasUpdate = true;
                            break;
                        }
                    }
                    if (!bHasUpdate)
                    {
                        // With no match, the passed object itself is stored, not a copy, so later
                        // changes to it show up in the cache.
                        item.m_listTarget.Add(pMsgTargetSend);
                    }
                }

            }
        }

        public static List<QuestItem> GetQuests(ref List<UInt16> needUpdateStateQuest)
        {
            return OrderQuestList(ref needUpdateStateQuest);
        }

        /// <summary>
        /// Nothing is sorted: the items are returned in dictionary enumeration order. Recharge
        /// quest IDs are appended to the caller's list when it is not null, and the reference
        /// itself is never reassigned.
        /// </summary>
        private static List<QuestItem> OrderQuestList(ref List<UInt16> needUpdateStateQuest)
        {
            // The values are copied into a new list, so callers can reorder it without affecting
            // m_QuestDic.
            QuestItem[] orgList = new QuestItem[m_QuestDic.Count];
            m_QuestDic.Values.CopyTo(orgList, 0);

            List<QuestItem> sortList = new List<QuestItem>(orgList);
            for (int i = 0, count = sortList.Count; i < count; ++i)
            {
                QuestItem quest = sortList[i];
                if (null != quest)
                {
                    CQuestDocNew questData = StaticData.QuestNewMgr.GetQuestByID(quest.m_nQuestID);
                    if (questData != null)
                    {
                        if (questData.IsRechargeQuest() && (null != needUpdateStateQuest))
                        {
                            needUpdateStateQuest.Add(quest.m_nQuestID);
                        }
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("QuestData OrderQuestList failed.CQuestDocNew can not be null.");
                }
            }

            return sortList;
        }

        /// <summary>
        /// 更新推荐
        /// </summary>
        /// <param name="msg"></param>
        public static void UpdateRecommend(GameMsg_S2C_PushNewQuest msg)
        {
            if (null != msg && null != msg.m_PushQuestList)
            {
                // The previous push's flags are cleared first, so only IDs in the newest push stay
                // marked as recommended.
                RevertRecommendState(m_RecommendList);
                // Keeps the message's list instance itself. IDs not yet cached are kept too, but
                // they get no flag.
                m_RecommendList = msg.m_PushQuestList;

                int count = m_RecommendList.Count;
                UInt16 id = 0;
                for (int i = 0; i < count; ++i)
                {
                    id = m_RecommendList[i];
                    if (m_QuestDic.ContainsKey(id))
                    {
                        m_QuestDic[id].m_IsRecommend = true;
                    }
                    //根据推送的任务ID  来检查是否要显示红点
                    if (m_QuestListDic.ContainsKey(EQuestType.NORMAL) && m_QuestListDic[EQuestType.NORMAL].Contains(id))
                        HasNewSidePush = true;
                    if (m_QuestListDic.ContainsKey(EQuestType.EVERYDAY) && m_QuestListDic[EQuestType.EVERYDAY].Contains(id))
                        HasNewDailyPush = true;
                    if (m_QuestListDic.ContainsKey(EQuestType.ACTIVITY) && m_QuestListDic[EQuestType.ACTIVITY].Contains(id))
                        HasNewActivityPush = true;
                }

                // Recommendation is the second sort key, so every group is re-sorted after the
                // flags change.
                SortQuestList(EQuestType.EVERYDAY);
                SortQuestList(EQuestType.NORMAL);
                SortQuestList(EQuestType.ACTIVITY);
            }
        }

        /// <summary>
        /// 重置推荐标识
        /// </summary>
        /// <param name="list"></param>
        private static void RevertRecommendState(List<UInt16> list)
        {
            // The list is null on the first push and after ClearListData, in which case nothing is
            // reset.
            if (null != list)
            {
                UInt16 id = 0;
                for (int i = 0; i < list.Count; ++i)
                {
                    id = list[i];
                    if (m_QuestDic.ContainsKey(id))
                    {
                        m_QuestDic[id].m_IsRecommend = false;
                    }
                }
            }
        }

        public static void ClearQuestCache()
        {
            // Writes the backing fields directly, so no reward callback fires. Only the quest
            // dictionary, three counters and two push flags are reset; the group lists, indexes
            // and other fields stay as they are.
            m_QuestDic.Clear();
            m_nHasRewardCount = 0;
            m_DailyRewardCount = 0;
            m_SideRewardCount = 0;
            m_bHasNewDailyPush = false;
            m_bHasNewSidePush = false;
        }

        #region 任务静态数据加载
        /// <summary>
        /// Recieve the quest data from LoginServer.
        /// The quest data will load by itself.
        /// </summary>
        /// <param name="data"></param>
        public static void RecvQuestData(byte[] data, bool isLastPack)
        {
            // Packets are appended in arrival order. Until a packet flagged as last arrives, the
            // bytes only accumulate.
            CopyToQuestBinData(data, m_QuestBinData);

            if (isLastPack)
            {
                // The whole buffer is handed to the loader in one call and then emptied, ready for
                // the next transfer.
                QuestNewDataLoader loader = new QuestNewDataLoader();
                loader.LoadDataFromBuffer(m_QuestBinData.ToArray());
                m_QuestBinData.Clear();
            }
        }

        public static void ClearQuestStaticBinData()
        {
            // Discards any partly received static data, so the next RecvQuestData starts a fresh
            // buffer.
            m_QuestBinData.Clear();
        }

        private static void CopyToQuestBinData(byte[] source, List<byte> questBinData)
        {
            // Copies byte by byte into the shared buffer, keeping the order of the source.
            for (int i = 0; i < source.Length; ++i)
            {
                questBinData.Add(source[i]);
            }
        }
        #endregion

        /// <summary>
        /// 注册  大厅 点击显示各种提示的事件
        /// </summary>
        public static void RegisterOnChangeReward(Callback OnRewardsChange)
        {
            // The delegate is multicast: registering the same callback twice makes it run twice
            // per change, and each unregister removes one instance.
            s_ShowRewardDelegate += OnRewardsChange;
        }

        public static void UnRegisterOnChangeReward(Callback OnRewardsChange)
        {
            s_ShowRewardDelegate -= OnRewardsChange;
        }
    }
}
