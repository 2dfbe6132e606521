/*
 * Holds static client state for the StarMentor activity, filled by internal Serialize methods from
 * server data and read through properties. SerializeParcloseBriefInfo supplies the activity window
 * and stage open flags. SerializeRefreshCount and SerializeRefreshCost supply refresh pricing, and
 * SerializeData supplies the jewel id, refresh times and last box open time. SerializeLastOpenTime
 * decides whether a box reward is available and sets NextRefreshTime, which re-registers an
 * UpdateMgr timer; when the timer fires, OnNextRefreshTime sets the chance flag and broadcasts
 * STARMENTOR_ONTIMEREFRESH. SerializeParcloseData and SerializePlayer set the room state, and
 * DestoryRoom drops it; ClearData also calls DestoryRoom.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using UnityEngine;


namespace PrideLor.Client.Logic.StarMentor
{
    public class StarMentorData
    {
        /// <summary>
        /// Jewel count at or above which JewelEnough is true.
        /// </summary>
        private const int JEWEL_MAX = 10;


        // Server side datas.
        private static List<int> s_RefreshTimeConfigs = null;
        private static uint s_LastBoxOpenTime = 0;
        private static uint s_JewelId = 0;

        // Parclose's informations
        private static Dictionary<int, bool> s_ParcloseBriefInfo = null;

        /// <summary>
        /// Refresh prices keyed by refresh-number threshold. The list holds the same keys sorted
        /// ascending, so Cost can scan them.
        /// </summary>
        private static Dictionary<int, int> s_RefreshCostDic = null;
        private static List<int> s_RefreshCostList = null;

        private static uint s_NextRefreshTime = 0;

        private static uint s_StartTime = 0;
        private static uint s_EndTime = 0;


        //本次活动战况
        public static IStarMentorStageInfo StageInfo { get; private set; }

        public static Dictionary<StarMentorPlayerPos, IStarMentorPlayer> PlayerDic { get; private set; }

        public static bool IsHost { get; private set; }

        public static bool HasRewardChance { get; private set; }

        public static bool InStarMentor { get; set; }

        public static int RefreshCount { get; private set; }

        public static bool IsActive { get; private set; }

        public static bool IsWaitingFriend { get; set; }

        public static string MainTips
        {
            get
            {
                return IsActive ?
                    SystemTips.GetTipsContent("StarMentor_Active", 
                        CommonFunc.GetDateTimeByUnsignedInt32From1970(s_StartTime).ToString(SystemTips.GetTipsContent("StarMentor_Active_From")), 
                        CommonFunc.GetDateTimeByUnsignedInt32From1970(s_EndTime).ToString(SystemTips.GetTipsContent("StarMentor_Active_To"))) :
                    SystemTips.GetTipsContent("StarMentor_End");
            }
        }


        // 能否领取宝箱，有次数，并且水晶够
        public static bool CanReward { get { return HasRewardChance && JewelEnough; } }

        public static bool IsFree { get { return Cost <= 0; } }
        /// <summary>
        /// Prices the next refresh by the largest threshold not above RefreshCount + 1. Example:
        /// thresholds [1,3,6] priced {0,10,20} with RefreshCount 3 give num 4, matching threshold
        /// 3, cost 10. Below every threshold, or with no list, key 0 is looked up, and a missing
        /// key returns 0.
        /// </summary>
        public static int Cost
        {
            get
            {
                int num = RefreshCount + 1;
                int min = 0;
                // A null list starts the index at -1, so the loop body never runs.
                for (int i = (s_RefreshCostList != null ? s_RefreshCostList.Count - 1 : -1); i >= 0; i--)
                {
                    if (num >= s_RefreshCostList[i])
                    {
                        min = s_RefreshCostList[i];
                        break;
                    }
                }
                return (s_RefreshCostDic != null && s_RefreshCostDic.ContainsKey(min) ? s_RefreshCostDic[min] : 0);
            }
        }

        public static void ClearData()
        {
            s_RefreshTimeConfigs = null;
            s_LastBoxOpenTime = 0;
            s_JewelId = 0;
            s_ParcloseBriefInfo = null;
            s_RefreshCostDic = null;
            s_RefreshCostList = null;

            // Goes through the setter, which unregisters the timer for the current refresh time.
            NextRefreshTime = 0;

            HasRewardChance = false;
            InStarMentor = false;
            RefreshCount = 0;
            IsActive = false;
            s_StartTime = 0;
            s_EndTime = 0;

            DestoryRoom();
        }

        public static void DestoryRoom()
        {
            StageInfo = null;
            PlayerDic = null;
            IsHost = false;
            IsWaitingFriend = false;
        }

        public static List<int> GetAllParcloseIndex()
        {
            // Returns the stage keys sorted ascending as a new list, or null when no info was
            // received.
            Dictionary<int, bool>.KeyCollection keys = s_ParcloseBriefInfo != null ? s_ParcloseBriefInfo.Keys : null;
            List<int> ret = keys != null ? new List<int>(keys) : null;
            if (ret != null)
            {
                ret.Sort();
            }

            return ret;
        }

        public static bool IsParcloseOpen(int parcloseId)
        {
            // The dictionary key is one below the id passed in. Ids missing from the info, or no
            // info at all, count as open.
            parcloseId = parcloseId - 1;
            return s_ParcloseBriefInfo != null && s_ParcloseBriefInfo.ContainsKey(parcloseId) ? s_ParcloseBriefInfo[parcloseId] : true;
        }

        public static bool JewelEnough { get { return JewelCount >= JEWEL_MAX; } }

        /// <summary>
        /// Zero until a jewel id is set; otherwise it is the total count of that item held.
        /// </summary>
        public static uint JewelCount { get { return s_JewelId > 0 ? CommonLogic.GetAllItemTotalCount(s_JewelId) : 0; } }

        public static uint NextRefreshTime
        {
            get
            {
                return s_NextRefreshTime;
            }

            // On change, moves the UpdateMgr callback from the old time to the new one. Setting
            // the same value leaves the timer untouched.
            private set
            {
                if (s_NextRefreshTime != value)
                {
                    InstanceBase<UpdateMgr>.Instance.UnRegisterUpdateOnTime(s_NextRefreshTime, OnNextRefreshTime);
                    InstanceBase<UpdateMgr>.Instance.RegisterUpdateOnTime(value, OnNextRefreshTime);
                    s_NextRefreshTime = value;
                }
            }
        }

        /// <summary>
        /// Recomputes the reward chance and next timer from the stored last open time, for example
        /// as time passes.
        /// </summary>
        public static void RefreshLastOpenTime()
        {
            SerializeLastOpenTime(s_LastBoxOpenTime);
        }

        internal static void SerializeParcloseBriefInfo(uint from, uint to, Dictionary<int, bool> dictionary)
        {
            s_StartTime = from;
            s_EndTime = to;
            s_ParcloseBriefInfo = dictionary;
            // The activity counts as active only when at least one stage entry exists.
            IsActive = s_ParcloseBriefInfo != null && s_ParcloseBriefInfo.Count > 0;
        }

        internal static void SerializeRefreshCount(int refreshCount)
        {
            RefreshCount = refreshCount;
        }

        /// <summary>
        /// A null cost leaves the dictionary null, so Cost returns 0; the sorted list is rebuilt
        /// only for a non-null dictionary.
        /// </summary>
        internal static void SerializeRefreshCost(Dictionary<int, int> cost)
        {
            s_RefreshCostDic = cost;
            if (cost != null && cost.Keys != null)
            {
                s_RefreshCostList = new List<int>(s_RefreshCostDic.Keys);
                s_RefreshCostList.Sort();
            }
        }

        internal static void SerializeData(Network.StarMentor.CStarMentorConfig config)
        {
            s_JewelId = config.m_JewelId;

            // Refresh times must be parsed before SerializeLastOpenTime, because the chance
            // calculation reads them.
            s_RefreshTimeConfigs = ParseRefreshList(config.m_RefreshTime);

            SerializeLastOpenTime(config.m_LastBoxOpen);

        }

        internal static void SerializeLastOpenTime(uint lastBoxOpen)
        {
            s_LastBoxOpenTime = lastBoxOpen;

            uint nextSecond;
            HasRewardChance = CalcHasRewardChance(lastBoxOpen, out nextSecond);

            NextRefreshTime = nextSecond;
        }

        internal static void SerializeParcloseData(IStarMentorStageInfo stageInfo, Dictionary<StarMentorPlayerPos, IStarMentorPlayer> players, bool isHost)
        {
            StageInfo = stageInfo;
            IsHost = isHost;

            // Adds the main player at the Host or Friend slot based on isHost, overwriting any
            // existing entry after a warning. A supplied dictionary is modified in place and then
            // stored.
            StarMentorPlayerImp myPlayer = new StarMentorPlayerImp();
            myPlayer.RoleID = CommonLogicData.MainPlayerID;
            myPlayer.RoleName = CommonLogic.GetMainPlayerName();
            myPlayer.SexType = CommonLogic.GetMainPlayerSexType();

            if (players == null)
            {
                players = new Dictionary<StarMentorPlayerPos, IStarMentorPlayer>();
            }
            StarMentorPlayerPos pos = IsHost ? StarMentorPlayerPos.Host : StarMentorPlayerPos.Friend;
            if (players.ContainsKey(pos))
            {
                Debug.LogWarning("StarMentorData.SerializeParcloseData players already contains pos:" + pos);
            }
            players[pos] = myPlayer;

            PlayerDic = players;
        }

        internal static void SerializePlayer(StarMentorPlayerPos pos, IStarMentorPlayer player)
        {
            if (PlayerDic == null)
            {
                PlayerDic = new Dictionary<StarMentorPlayerPos, IStarMentorPlayer>();
            }
            PlayerDic[pos] = player;
        }

        internal static void OnRefreshSuc()
        {
            RefreshCount++;
        }

        internal static IStarMentorPlayer GetPlayerByPos(StarMentorPlayerPos playerType)
        {
            return PlayerDic != null && PlayerDic.ContainsKey(playerType) ? PlayerDic[playerType] : null;
        }

        /// <summary>
        /// A last open time of 0 always grants a chance, with next time 0. With a non-zero time and
        /// no parsed refresh times, the result is false and next time is 0. Otherwise it finds the
        /// latest refresh point before now and grants a chance if the box was last opened before
        /// it; the next point becomes the next refresh time.
        /// </summary>
        private static bool CalcHasRewardChance(uint lastBoxOpenTime, out uint nextSecond)
        {
            bool canRefresh = false;

            nextSecond = 0;
            if (lastBoxOpenTime <= 0)
            {
                canRefresh = true;
            }
            else if (s_RefreshTimeConfigs != null && s_RefreshTimeConfigs.Count > 0)
            {
                uint curSecond;
                uint secondOfDay;
                uint date;
                // Splits the current game time into a date value and a second within the day.
                // Configured seconds are added to that date value to form timestamps.
                CommonFunc.ParseUnixToDateWithSecond(GameUnixTime.Now, out date, out curSecond);
                // Starts at the second-to-last entry, so index i + 1 always exists; the padded
                // list makes index 0 negative, so it matches any current second. Example with
                // [-43200,3600,43200,90000]: at second 50000, index 2 gives point date+43200 and
                // next date+90000; at second 1000, index 0 gives date-43200 and next date+3600.
                for (int i = s_RefreshTimeConfigs.Count - 2; i >= 0; i--)
                {
                    if (curSecond > s_RefreshTimeConfigs[i])
                    {
                        secondOfDay = (uint)(s_RefreshTimeConfigs[i] + date);
                        canRefresh = lastBoxOpenTime < secondOfDay;

                        nextSecond = (uint)(s_RefreshTimeConfigs[i + 1] + date);
                        break;
                    }
                }
            }
            return canRefresh;
        }

        /// <summary>
        /// Normalizes each time into 0 to 86399 seconds and sorts the list. It then pads with the
        /// last time shifted back a day at the front and the first time shifted forward a day at
        /// the end. Duplicates are kept after a warning. Example: [-3600, 90000] becomes [3600,
        /// 82800], then [-82800, 3600, 82800, 90000].
        /// </summary>
        private static List<int> ParseRefreshList(List<int> timeList)
        {
            List<int> ret = null;

            if (timeList != null && timeList.Count > 0)
            {
                int time = 0;
                ret = new List<int>();
                for (int i = 0, count = timeList.Count; i < count; i++)
                {
                    time = timeList[i];
                    if (time < 0 || time >= 86400)
                    {
                        time = time % 86400;
                    }
                    // C# remainder keeps the sign, so -3600 % 86400 is -3600; adding 86400 gives
                    // 82800.
                    if (time < 0)
                    {
                        time = time + 86400;
                    }
                    if (ret.Contains(time))
                    {
                        Debug.LogWarning("StarMentorData.ParseRefreshList ret already contains time :" + timeList[i]);
                    }
                    ret.Add(time);
                }

                ret.Sort();
                if (ret.Count <= 0)
                {
                    Debug.LogWarning("StarMentorData.ParseRefreshList ret is empty");
                }
                else
                {
                    ret.Add(ret[0] + 86400);
                    ret.Insert(0, ret[ret.Count - 2] - 86400);
                }
            }

            return ret;
        }

        /// <summary>
        /// Called by UpdateMgr at the registered refresh time. The broadcast does not require a
        /// listener.
        /// </summary>
        private static void OnNextRefreshTime()
        {
            HasRewardChance = true;
            Messenger.Broadcast(LogicEvent.STARMENTOR_ONTIMEREFRESH, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
