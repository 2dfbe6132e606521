/*
 * Keeps the client's chat history in static lists, one per window view, plus a sorted queue of
 * scrolling announcements, and runs a timed auto-speech loop. Server messages and local hints pass
 * a blacklist check. AddChatNotBlack then hands each entry to every list adder; each adder keeps
 * only the channels it shows and most of them trim their list to a fixed length. A refresh message
 * is broadcast afterwards. Auto-speech is driven by elapsed-time calls from outside:
 * SetAutoSpeechInfo sets the intervals, StartAutoSpeech arms it, SendAutoSpeech sends when the
 * interval has passed and CompleteOneSpeech counts down, with progress saved to AutoChatSetting
 * and read back per role. Skin and keyword tables are pushed in from outside and looked up by
 * channel or id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.HorseRaceLamp;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.HorseRaceLamp;
using UnityEngine;
using Object=UnityEngine.Object;

namespace PrideLor.Client.Logic.Chat
{
    /// <summary>
    /// Holds only static state, so every caller shares the same lists, auto-speech progress and
    /// skin tables until ClearChatCache, ClearAdminCache or ClearAutoSpeechData resets them.
    /// </summary>
    public class ChatData
    {
        public static ChatWndParam m_CurrentChatParam = null;
        public static float s_EmojiCoolDownTime = 0f;
        public static float s_EmojiShowTime = 0f;
        public const int m_AutoWordLimit = 35;
        /// <summary>
        /// Each list is a view over the same ChatInfo objects: one entry added through
        /// AddChatNotBlack can sit in several lists at once, so changing it changes every view.
        /// </summary>
        private static List<ChatInfo> m_ComplexList = new List<ChatInfo>();
        private static List<ChatInfo> m_CurList = new List<ChatInfo>();
        private static List<ChatInfo> m_PrivateList = new List<ChatInfo>();
        private static List<ChatInfo> m_HornBWList = new List<ChatInfo>();
        private static List<ChatInfo> m_HornSWList = new List<ChatInfo>();
        private static List<ChatInfo> m_AllSWList = new List<ChatInfo>();
        /// <summary>
        /// Ordered by ChatInfoCompare over the announcement config, so index 0 is the next
        /// announcement to show; GetAdminChatFirst and RemoveAdminChat both rely on this order.
        /// </summary>
        private static SortedList<HorseRaceLampConfig, ChatInfo> m_AdminList = new SortedList<HorseRaceLampConfig, ChatInfo>(new ChatInfoCompare());
        private static List<ChatInfo> m_DanceList = new List<ChatInfo>();
        private static List<RecentChatInfo> m_RecentChatList = new List<RecentChatInfo>();

        /// <summary>
        /// Auto-speech state: content and remaining count are kept through a pause and cleared only
        /// by StopAutoSpeech.
        /// </summary>
        private static AutoSpeechState m_AutoState = AutoSpeechState.Stop;
        /// <summary>
        /// Stays 0 until ReadAutoSpeechFromFlie stores the role id; while it is 0,
        /// WriteAutoSpeech2File writes nothing.
        /// </summary>
        private static uint m_MainPlayerRoleId = 0;
        private static string m_StrAutoSpeechContent = string.Empty;
        private static int m_AutoSpeechCount = 0;
        private static bool m_IsSendNextSpeech = false;
        /// <summary>
        /// Sequence number passed to the formatted auto-speech text; it starts at 1, and only
        /// StopAutoSpeech resets it.
        /// </summary>
        private static int m_CurrentNumber = 1;
        /// <summary>
        /// m_EveryTimeSpace is the send interval in seconds and m_AfterSendTime the time gathered
        /// since the last send or reset.
        /// </summary>
        private static float m_EveryTimeSpace = 0, m_AfterSendTime = 0;
        private static float m_AutoSpeechDoneSpace = 0;
        /// <summary>
        /// Seconds gathered toward m_AutoSpeechDoneSpace; a positive value is what
        /// AutoSpeechAvailable reports.
        /// </summary>
        private static double m_AutoSpeechDoneTime = 0;

        /// <summary>
        /// Returns at most the newest count entries of the channel's big-window list as a new list,
        /// so the caller may change it without touching the stored history. Example: 101 stored,
        /// count 20 gives GetRange(81, 20), entries 81 to 100.
        /// </summary>
        public static List<ChatInfo> GetChatsBigWindow(ChatChannel eChannel, int count)
        {
            var list = GetChatsBigWindow(eChannel);
            if (list != null)
            {
                var iCount = list.Count;
                if (iCount > count)
                {
                    return list.GetRange(iCount - count, count);
                }
                else
                {
                    // With count at least the stored size, the whole list is copied instead of
                    // taking a range.
                    return new List<ChatInfo>(list);
                }
            }
            else
            {
                return list;
            }
        }

        /// <summary>
        /// World and Global share one horn list, System is filtered out of the mixed list, and All
        /// or any other channel falls back to the mixed list. Every branch except System returns
        /// the live stored list, not a copy.
        /// </summary>
        public static List<ChatInfo> GetChatsBigWindow(ChatChannel eChannel)
        {
            if (eChannel == ChatChannel.World || eChannel == ChatChannel.Global)
            {
                return GetChatsHorn();
            }
            else if (eChannel == ChatChannel.Private)
            {
                return GetChatsPrivate();
            }
            else if (eChannel == ChatChannel.System)
            {
                return GetChatsChannel(ChatChannel.System);
            }
            else if (eChannel == ChatChannel.Current)
            {
                return GetChatsCurrent();
            }
            else if (eChannel == ChatChannel.DanceGroup)
            {
                return GetChatsDance();
            }

            return GetChats();
        }

        private static CChatMotionMgr s_ChatStaticData = null;

        /// <summary>
        /// Caches the static chat table on first use; while StaticData.ChatDataMgr is null, each
        /// access tries again.
        /// </summary>
        private static CChatMotionMgr ChatStaticData
        {
            get
            {
                if (s_ChatStaticData == null)
                {
                    s_ChatStaticData = StaticData.ChatDataMgr;
                }

                return s_ChatStaticData;
            }
        }

        public static AutoSpeechState CurrentState
        {
            get { return m_AutoState; }
        }

        public static string AutoSpeechContent
        {
            get { return m_StrAutoSpeechContent; }
        }

        public static int AutoSpeechCount
        {
            get { return m_AutoSpeechCount; }
        }

        public static bool SendNextSpeech
        {
            get { return m_IsSendNextSpeech; }
        }

        public static float AutoSpeechDoneSpace
        {
            get { return m_AutoSpeechDoneSpace; }
        }

        /// <summary>
        /// True from the moment time is gathered, by ReadAutoSpeechFromFlie or AccumlateAutoSpeech,
        /// until StopAutoSpeech zeroes it.
        /// </summary>
        public static bool AutoSpeechAvailable
        {
            get { return m_AutoSpeechDoneTime > 0; }
        }

        public static List<RecentChatInfo> RecentChatList
        {
            get { return m_RecentChatList; }
            // The setter swaps the whole list reference; ClearChatCache later clears whichever
            // list is set here.
            set { m_RecentChatList = value; }
        }

        public static List<ChatInfo> GetChatsHorn()
        {
            return m_HornBWList;
        }

        public static List<ChatInfo> GetChatsPrivate()
        {
            return m_PrivateList;
        }
        public static List<ChatInfo> GetChatsCurrent()
        {
            return m_CurList;
        }
        public static List<ChatInfo> GetChatsDance()
        {
            return m_DanceList;
        }
        public static List<ChatInfo> GetChats()
        {
            return m_ComplexList;
        }
        /// <summary>
        /// Builds a new list on each call by a linear scan of the mixed list, so changes to the
        /// result do not reach the stored history.
        /// </summary>
        public static List<ChatInfo> GetChatsChannel(ChatChannel eChannel)
        {
            var list = new List<ChatInfo>();
            var iLen = m_ComplexList.Count;
            for (var i = 0; i < iLen; i++)
            {
                var info = m_ComplexList[i];
                if (info != null)
                {
                    if (info.Channel == eChannel)
                    {
                        list.Add(info);
                    }
                }
                else
                {
                    Debug.LogError("ChatData GetChatsChannel failed.ChatInfo can not be null.");
                }
            }

            return list;
        }

        public static List<ChatInfo> GetSmallWindChats()
        {
            return m_AllSWList;
        }

        public static List<ChatInfo> GetSmallWindChatsHorn()
        {
            return m_HornSWList;
        }

        /// <summary>
        /// 获取跑马灯信息，返回排序后的第一位非空信息
        /// 如果没有信息则返回null
        /// </summary>
        public static ChatInfo GetAdminChatFirst()
        {
            // The sorted list enumerates in comparer order, so the first pair holds the
            // highest-ranked announcement.
            IEnumerator<KeyValuePair<HorseRaceLampConfig, ChatInfo>> iter = m_AdminList.GetEnumerator();
            if (iter.MoveNext())
            {
                return iter.Current.Value;
            }

            return null;
        }

        public static void SetAutoSpeechInfo(float sendSpace, float doneSpace)
        {
            // The extra tenth of a second makes the send wait a little longer than the given
            // interval. Example: sendSpace 5 gives 5.1, so with 0.5 s steps SendAutoSpeech fires
            // on its 11th call, at 5.5 s.
            m_EveryTimeSpace = sendSpace + 0.1f;
            m_AutoSpeechDoneSpace = doneSpace;
        }

        /// <summary>
        /// Arms sending at once but zeroes the timer, so the first message still waits a full
        /// interval; m_CurrentNumber is not reset, so numbering continues after a pause.
        /// </summary>
        public static void StartAutoSpeech(string content, int count)
        {
            m_AutoState = AutoSpeechState.Speeching;
            m_IsSendNextSpeech = true;
            m_StrAutoSpeechContent = content;
            m_AutoSpeechCount = count;
            m_AfterSendTime = 0f;
        }

        /// <summary>
        /// Keeps content and count so a later StartAutoSpeech or a save can reuse them.
        /// </summary>
        public static void PauseAutoSpeech()
        {
            m_AutoState = AutoSpeechState.Pause;
            m_IsSendNextSpeech = false;
            m_AfterSendTime = 0f;
        }


        public static void StopAutoSpeech()
        {
            m_AutoState = AutoSpeechState.Stop;
            m_IsSendNextSpeech = false;
            m_StrAutoSpeechContent = string.Empty;
            m_AutoSpeechCount = 0;
            m_CurrentNumber = 1;
            m_AfterSendTime = 0f;
            m_AutoSpeechDoneTime = 0f;
        }

        /// <summary>
        /// Writes progress only while actively speaking, then pauses so the same run is not saved
        /// twice.
        /// </summary>
        public static void SaveAutoSpeech()
        {
            if (m_AutoState == AutoSpeechState.Speeching)
            {
                WriteAutoSpeech2File();
                PauseAutoSpeech();
            }
        }

        /// <summary>
        /// The save must come before m_MainPlayerRoleId is zeroed, because WriteAutoSpeech2File
        /// skips writing when the role id is 0.
        /// </summary>
        public static void ClearAutoSpeechData()
        {
            SaveAutoSpeech();
            StopAutoSpeech();
            m_MainPlayerRoleId = 0;
            m_AutoSpeechDoneSpace = 0f;
        }

        /// <summary>
        /// Adds frame time and, once the interval is reached, sends one message and restarts the
        /// timer; the time left over beyond the interval is dropped.
        /// </summary>
        public static void SendAutoSpeech(float elapsedTime, bool existHornBig)
        {
            m_AfterSendTime += elapsedTime;
            if (m_AfterSendTime >= m_EveryTimeSpace)
            {
                SendAutoInfo(existHornBig);
                m_AfterSendTime = 0f;
            }
        }

        /// <summary>
        /// Called once per finished message: bumps the sequence number and counts down. At zero,
        /// progress is saved and the loop pauses; otherwise the next send is armed with a fresh
        /// timer.
        /// </summary>
        public static void CompleteOneSpeech()
        {
            m_CurrentNumber ++;
            m_AutoSpeechCount --;
            if (m_AutoSpeechCount <= 0)
            {
                WriteAutoSpeech2File();
                PauseAutoSpeech();
            }
            else
            {
                m_IsSendNextSpeech = true;
                m_AfterSendTime = 0f;
            }
        }

        public static void WriteAutoSpeech2File()
        {
            // Writes nothing before a role has been read in through ReadAutoSpeechFromFlie.
            if (m_MainPlayerRoleId != 0)
            {
                AutoChatSetting.RoleID = m_MainPlayerRoleId;
                AutoChatSetting.AutoContent = m_StrAutoSpeechContent;
                AutoChatSetting.AutoCount = m_AutoSpeechCount;
                AutoChatSetting.CumulateCount = m_CurrentNumber;
                // The time is stored only to the minute; ReadAutoSpeechFromFlie parses it back to
                // find how long ago the run was saved.
                AutoChatSetting.HoldTime = DateTime.Now.ToString("MM/dd/yyyy HH:mm");
            }
        }

        public static void WriteOriAutoSpeech2File()
        {
            if (m_MainPlayerRoleId == 0)
            {
                Debug.LogWarning("AutoSpeech WriteOriginalToFileAuto failed, mainPlayer role id can not be 0");
                return;
            }
        
            {
                // Resets the stored record to fixed defaults with role id 0, so a later read with
                // a nonzero role id finds no match.
                AutoChatSetting.RoleID = 0;
                AutoChatSetting.AutoContent = "aa";
                AutoChatSetting.AutoCount = 0;
                AutoChatSetting.CumulateCount = 1;
                AutoChatSetting.HoldTime = "01/01/2015 00:00";
            }

        }

        /// <summary>
        /// Restores the saved run only for the same role and only if it was saved less than
        /// m_AutoSpeechDoneSpace seconds ago. Example: a done space of 600 s allows 10 minutes;
        /// saved 4 minutes ago gives m_AutoSpeechDoneTime 240 and reloads content, count and
        /// number. SetAutoSpeechInfo must run first, since a done space of 0 restores nothing.
        /// </summary>
        public static void ReadAutoSpeechFromFlie(uint roleID)
        {
            m_MainPlayerRoleId = roleID;
            if (AutoChatSetting.RoleID == roleID)
            {
                try
                {
                    // Both times are cut to whole minutes and parsed with the current culture.
                    // Duration makes the gap positive even if the clock moved back; a parse
                    // failure is caught below and leaves the state untouched.
                    var now = DateTime.Parse(DateTime.Now.ToString("MM/dd/yyyy HH:mm"));
                    var oldT = DateTime.Parse(AutoChatSetting.HoldTime);
                    var ts = now.Subtract(oldT).Duration();
                    if (ts.TotalMinutes < AutoSpeechDoneSpace / 60)
                    {
                        m_AutoSpeechDoneTime = ts.TotalMinutes * 60;
                        m_StrAutoSpeechContent = AutoChatSetting.AutoContent;
                        m_AutoSpeechCount = AutoChatSetting.AutoCount;
                        m_CurrentNumber = AutoChatSetting.CumulateCount;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning("AutoSpeech ReadAutoSpeechFromFlie failed." + e);
                }
            }
        }

        /// <summary>
        /// Counts the rest time up toward m_AutoSpeechDoneSpace; on reaching it, everything is
        /// stopped, which zeroes the counter and ends AutoSpeechAvailable, and listeners are told.
        /// </summary>
        public static void AccumlateAutoSpeech(float elapsedTime)
        {
            m_AutoSpeechDoneTime += elapsedTime;
            if (m_AutoSpeechDoneTime >= m_AutoSpeechDoneSpace)
            {
                StopAutoSpeech();
                Messenger.Broadcast("Chat_AutoSpeech_Accumlate", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        /// <summary>
        /// Without a horn the run is ended: the count is zeroed, saved and paused. Otherwise the
        /// content is formatted with an empty first argument, the text and the sequence number,
        /// sent on the Current channel and flagged as auto-speech. Sending stays off until
        /// CompleteOneSpeech arms it again; empty content sends nothing.
        /// </summary>
        public static void SendAutoInfo(bool existHornBog)
        {
            if (!existHornBog)
            {
                m_AutoSpeechCount = 0;
                WriteAutoSpeech2File();
                PauseAutoSpeech();
            }
            else if (!string.IsNullOrEmpty(m_StrAutoSpeechContent))
            {
                var contentStr = SystemTips.GetTipsContent("AutoChat_Content", new[]
                                                                               {
                                                                                   string.Empty,
                                                                                   m_StrAutoSpeechContent,
                                                                                   m_CurrentNumber.ToString()
                                                                               });
                var msg = new GameMsg_C2S_Chat();
                msg.SetInfo(0, (byte) ChatChannel.Current, contentStr, false, IsBigEmoticon(contentStr));
                msg.m_bIsAutoSpeech = true;
                NetworkMgr.SendMsg(msg);
                m_IsSendNextSpeech = false;
            }
        }

        /// <summary>
        /// Local entries use the same blacklist check as server messages before being spread to the
        /// views.
        /// </summary>
        public static void AddChat(ChatInfo info)
        {
            if (info == null)
            {
                Debug.LogWarning("ChatData.AddChat info can not be null");
                return;
            }

            var ibBlack = IsBlackChatInfo(info.SendRoleId, info.Channel);
            if (!ibBlack)
            {
                AddChatNotBlack(info);
            }
        }
        /// <summary>
        /// Turns a server chat message into a ChatInfo addressed to the main player, drops
        /// blacklisted senders first and then fans it out through AddChatNotBlack.
        /// </summary>
        public static void AddChat(GameMsg_S2C_Chat msg)
        {
           
            if (msg == null)
            {
                Debug.LogWarning("Null GameMsg_S2C_Chat has find");
                return;
            }

           
            //增加黑名单过滤机制
            var ibBlack = IsBlackChatInfo(msg.m_nSenderRoleID, msg.m_nChannel);
            if (!ibBlack)
            {
                var info = new ChatInfo
                {
                    Channel = msg.m_nChannel,
                    SendRoleId = msg.m_nSenderRoleID,
                    SendRoleName = msg.m_strSenderName,
                    RecRoleId = CommonLogicData.MainPlayerID,
                    RecRoleName = CommonLogic.GetMainPlayerName(),
                    Txt = msg.m_strText,
                    ClickSex = msg.m_nSenderSex,
                    m_bIsVIP = msg.m_IsSenderVIP,
                    m_nVIPLevel = msg.m_nSenderVIPLevel,
                    m_nIsVoice = msg.m_bIsVoice,
                    m_TitleID = msg.m_nSenderHonorId,
                    SkinId = msg.m_nSenderSkinId,
                    m_AnncounceType = msg.m_AnncounceType
                };

                if (msg.m_nChannel == ChatChannel.DanceGroup)
                {
                    // A dance group announcement shows a fixed tips text in place of the sender
                    // name and is marked with ExtraType 1.
                    if (msg.m_IsDanceGroupAnnouncement)
                    {
                        // 舞团公告
                        info.ExtraType = 1;
                        info.SendRoleName = SystemTips.GetTipsContent("Chat_DanceAnnouncement");
                    }
                }
                else if (msg.m_nChannel == ChatChannel.Private)
                {
                    info.ExtraType = 0;
                }

                // With no skin from the sender, the receiver's current skin for that channel is
                // used; GetCurSkin gives -1 when none is set.
                if (msg.m_nSenderSkinId <= 0)
                {
                    info.SkinId = GetCurSkin(msg.m_nChannel);
                }

                AddChatNotBlack(info);
            }
        }


        /// <summary>
        /// 黑名单过滤
        /// </summary>
        /// <param name="SenderRoleId"></param>
        public static bool IsBlackChatInfo(uint SenderRoleId, ChatChannel channel)
        {
            // Only Private and Current messages from blacklisted senders are hidden; World,
            // Global, System and other channels still show them.
            var temp = FriendData.IsInBlackList(SenderRoleId);
            //屏蔽范围 <当前> <私聊>
            var isBlack = temp &&
                (channel == ChatChannel.Private || channel == ChatChannel.Current);

            return isBlack;
        }

        /// <summary>
        /// 判断该消息是否应该显示在当前频道
        /// </summary>
        /// <param name="channel">当前频道枚举值</param>
        /// <param name="contentChannel">消息所在的频道枚举值</param>
        public static bool IsIncludeChannel(ChatChannel channel, ChatChannel contentChannel)
        {
            if (contentChannel == ChatChannel.World || contentChannel == ChatChannel.Global)
            {
                if (channel == ChatChannel.World ||
                    channel == ChatChannel.Global)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.Private)
            {
                if (channel == ChatChannel.Private)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.System)
            {
                if (channel == ChatChannel.System)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.Current)
            {
                if (channel == ChatChannel.Current || channel == ChatChannel.System)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.DanceGroup)
            {
                if (channel == ChatChannel.DanceGroup)
                {
                    return true;
                }
            }
            else if (contentChannel == ChatChannel.All)
            {
                if (channel == ChatChannel.Private || channel == ChatChannel.Current ||
                    channel == ChatChannel.Global ||
                    channel == ChatChannel.World || channel == ChatChannel.System ||
                    channel == ChatChannel.DanceGroup)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// System entries share the Current list, so that view mixes nearby talk with system lines.
        /// </summary>
        private static void AddCurChat(ChatInfo info)
        {
            switch (info.Channel)
            {
                case ChatChannel.Current:
                    m_CurList.Add(info);
                    LimitedChatLine(m_CurList);
                    break;
                case ChatChannel.System:
                    m_CurList.Add(info);
                    LimitedChatLine(m_CurList);
                    break;
            }
        }

        private static void AddHornSWChat(ChatInfo info)
        {
            if (info != null)
            {
                switch (info.Channel)
                {
                    case ChatChannel.World:
                    case ChatChannel.Global:
                        m_HornSWList.Add(info);
                        LimitedChatLine(m_HornSWList);
                        break;
                }
            }
        }

        private static void AddHornBWChat(ChatInfo info)
        {
            switch (info.Channel)
            {
                case ChatChannel.World:
                case ChatChannel.Global:
                    m_HornBWList.Add(info);
                    LimitedChatLine(m_HornBWList);
                    break;
            }
        }

        /// <summary>
        /// The mixed list takes six channels; Admin and any other channel stay out of it.
        /// </summary>
        private static void AddComplexChat(ChatInfo info)
        {
            switch (info.Channel)
            {
                case ChatChannel.Private:
                case ChatChannel.Current:
                case ChatChannel.Global:
                case ChatChannel.World:
                case ChatChannel.System:
                case ChatChannel.DanceGroup:
                    m_ComplexList.Add(info);
                    LimitedChatLine(m_ComplexList);
                    break;
            }
        }

        private static void AddPrivateChat(ChatInfo info)
        {
            switch (info.Channel)
            {
                case ChatChannel.Private:
                    m_PrivateList.Add(info);
                    LimitedChatLine(m_PrivateList);
                    break;
            }
        }

        /// <summary>
        /// The small-window list takes every listed channel except the horn channels, which go to
        /// m_HornSWList.
        /// </summary>
        private static void AddAllSWChat(ChatInfo info)
        {
            if (info != null)
            {
                switch (info.Channel)
                {
                    case ChatChannel.Current:
                    case ChatChannel.Private:
                    case ChatChannel.System:
                    case ChatChannel.DanceGroup:
                        m_AllSWList.Add(info);
                        LimitedChatLine(m_AllSWList);
                        break;
                }
            }
        }

        /// <summary>
        /// Only Admin entries with a priority config are queued; without a config the announcement
        /// is dropped. Announcement type 13 is added three times and all others once, each time
        /// under the same config key and with the skin taken from that config.
        /// </summary>
        private static void AddAdminChat(ChatInfo info)
        {
            switch (info.Channel)
            {
                case ChatChannel.Admin:
                    HorseRaceLampConfig config = HorseRaceLampData.GetPriorityConfig(info.m_AnncounceType);
                    if (config != null)
                    {
                        for (int i = (info.m_AnncounceType == 13 ? 3 : 1); i > 0; i--)
                        {
                            info.m_SkinType = (HorseRaceSkin) config.m_Skin;
                            m_AdminList.Add(config, info);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 获取公共的跑马灯配置排序依据
        /// </summary>
        private static IComparable GetPlayMode(HorseRaceLampConfig config)
        {
            // Returns a bool as the sort key: false sorts before true, so configs with a nonzero
            // play mode come first in ascending order.
            return config.m_PlayMode == 0;
        }

        /// <summary>
        /// 获取公共的跑马灯配置排序依据
        /// </summary>
        private static IComparable GetPriority(HorseRaceLampConfig config)
        {
            return config.m_Priority;
        }

        /// <summary>
        /// The dance list has no length cap, unlike the lists above.
        /// </summary>
        private static void AddDanceChat(ChatInfo info)
        {
            switch (info.Channel)
            {
                case ChatChannel.DanceGroup:
                    m_DanceList.Add(info);
                    break;
            }
        }

        /// <summary>
        ///   限制聊天列表长度
        /// </summary>
        private static void LimitedChatLine(List<ChatInfo> dic)
        {
            if (dic.Count <= 101)
            {
                return;
            }

            dic.RemoveAt(0);
        }

        /// <summary>
        /// Clears every history list and the recent list but not the announcement queue, which
        /// ClearAdminCache handles; auto-speech is saved if running and then stopped.
        /// </summary>
        public static void ClearChatCache()
        {
            m_ComplexList.Clear();
            m_CurList.Clear();
            m_PrivateList.Clear();
            m_HornBWList.Clear();
            m_HornSWList.Clear();
            m_AllSWList.Clear();
            m_DanceList.Clear();
            m_RecentChatList.Clear();
            m_CurrentChatParam = null;

            ClearAutoSpeechData();
        }

        public static void ClearAdminCache()
        {
            m_AdminList.Clear();
        }

        /// <summary>
        /// Clears the list that GetChatsBigWindow returns for the channel. World or Global also
        /// empty the small-window horn list, and All, which maps to the mixed list, also empties
        /// both small-window lists.
        /// </summary>
        public static void ClearChatCache(ChatChannel channel)
        {
            List<ChatInfo> chatInfos = GetChatsBigWindow(channel);
            chatInfos.Clear();
            if (channel == ChatChannel.World || channel == ChatChannel.Global)
            {
                // 世界大喇叭
                GetSmallWindChatsHorn().Clear();
            }
            else if (channel == ChatChannel.All)
            {
                GetSmallWindChatsHorn().Clear();
                GetSmallWindChats().Clear();
            }
        }

        /// <summary>
        /// 根据index移除listAdmin中相应内容
        /// </summary>
        public static void RemoveAdminChat(int index)
        {
            if (m_AdminList.Count > index && index >= 0)
            {
                m_AdminList.RemoveAt(index);
            }
            else
            {
                Debug.LogWarning("Can not remove admin type chat,index=" + index);
            }
        }

        #region 聊天通用接口

        public static void AddChatHint(ChatChannel nChannelID, string strContent)
        {
            AddChatHint(null, nChannelID, strContent, 0);
        }

        public static void AddChatHint(ChatChannel nChannelID, string strContent, byte nExtraType)
        {
            AddChatHint(null, nChannelID, strContent, nExtraType);
        }

        /// <summary>
        /// Hints carry no sender id, so the blacklist check runs with role id 0; the skin is the
        /// player's current one for that channel.
        /// </summary>
        public static void AddChatHint(string name, ChatChannel nChannelID, string strContent, byte nExtraType)
        {
            AddChat(new ChatInfo
            {
                SendRoleName = name,
                Channel = nChannelID,
                Txt = strContent,
                ExtraType = nExtraType,
                SkinId = GetCurSkin(nChannelID)
            });
        }
            
        #endregion

        

        #region 聊天内容屏蔽

        /// <summary>
        /// A skin with no status entry, or no status table at all, counts as locked.
        /// </summary>
        public static bool IsLockSkin(short id)
        {
            if (s_SkinStatusDic != null && s_SkinStatusDic.ContainsKey(id))
            {
                return s_SkinStatusDic[id] == ChatSkinStatus.Locked;
            }

            return true;
        }

        public static bool IsCurSkin(ChatChannel channel, short id)
        {
            var curID = GetCurSkin(channel);
            return curID == id;
        }

        public static short GetCurSkin(ChatChannel channel)
        {
            if (s_UsingSkinDic != null && s_UsingSkinDic.ContainsKey(channel))
            {
                return s_UsingSkinDic[channel];
            }

            return -1;
        }

        /// <summary>
        /// Joins the keyword words for the id with slashes, e.g. { "a", "b" } gives "a/b"; an
        /// unknown id or no data gives an empty string.
        /// </summary>
        public static string GetKeyword(ushort questId)
        {
            string[] list = null;
            string result = string.Empty;
            if (s_Keywords != null)
            {
                s_Keywords.TryGetValue(questId, out list);
                if (list != null)
                {
                    result = string.Join("/", list);
                }
            }
            return result;
        }

        /// <summary>
        /// 设置词组数据
        /// </summary>
        internal static void SyncKeywords(Dictionary<ushort, string[]> dic)
        {
            if (dic != null)
            {
                s_Keywords = dic;
            }
        }

        /// <summary>
        /// Replaces the status table and, for each skin, looks up the channel it belongs to and
        /// updates which skin that channel uses. Without the static chat table, only the status
        /// table is replaced.
        /// </summary>
        internal static void RefreshSkinStatus(Dictionary<short, ChatSkinStatus> dic)
        {
            if (dic != null)
            {
                s_SkinStatusDic = dic;

                ChatSkinStatus status = ChatSkinStatus.None;
                foreach (var item in dic.Keys)
                {
                    status = dic[item];

                    if (ChatStaticData != null)
                    {
                        RefreshUsingSkin(ChatStaticData.GetSkinChannel(item), item, status);
                    }
                }
            }
        }

        /// <summary>
        /// Using makes the skin current for its channel. Any other status removes the entry only if
        /// that same skin is current. Example: with skin 5 in use, a locked status for skin 7
        /// leaves 5, while one for skin 5 removes it so GetCurSkin returns -1.
        /// </summary>
        internal static void RefreshUsingSkin(ChatChannel channel, short id, ChatSkinStatus status)
        {
            if (s_UsingSkinDic == null)
            {
                s_UsingSkinDic = new Dictionary<ChatChannel, short>();
            }

            // 刷新状态
            if (status == ChatSkinStatus.Using)
            {
                if (s_UsingSkinDic.ContainsKey(channel))
                {
                    s_UsingSkinDic[channel] = id;
                }
                else
                {
                    s_UsingSkinDic.Add(channel, id);
                }
            }
            else if (s_UsingSkinDic.ContainsKey(channel))
            {
                if (s_UsingSkinDic[channel] == id)
                {
                    s_UsingSkinDic.Remove(channel);
                }
            }
        }

        #endregion

        #region 存储数据

        /// <summary>
        /// All three tables stay null until pushed in from outside, so every reader checks for null
        /// first.
        /// </summary>
        private static Dictionary<short, ChatSkinStatus> s_SkinStatusDic = null;
        private static Dictionary<ChatChannel, short> s_UsingSkinDic = null;
        private static Dictionary<ushort, string[]> s_Keywords = null;

        #endregion

        /// <summary>
        /// Every adder sees every entry and keeps only its own channels; the refresh broadcast
        /// carries the entry and is sent even when no list took it.
        /// </summary>
        private static void AddChatNotBlack(ChatInfo info)
        {
            AddCurChat(info);
            AddComplexChat(info);
            AddHornSWChat(info);
            AddHornBWChat(info);
            AddPrivateChat(info);
            AddAllSWChat(info);
            AddAdminChat(info);
            AddDanceChat(info);
            Messenger<ChatInfo>.Broadcast("Chat_Refresh", info, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        private static bool IsBigEmoticon(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            // A big emoticon is text framed by two '#' with something between. Example: "#12#"
            // parses 12 and checks its type; text that does not parse as a number leaves the id at
            // 0.
            if (str.Length > 2 && str[0] == '#' && str[str.Length - 1] == '#')
            {
                var nID = (short) 0;
                short.TryParse(str.Substring(1, str.Length - 2), out nID);
                var eType = StaticData.ChatDataMgr.GetEmoticonType(nID);
                if (eType == ChatEmoticonType.Larger || eType == ChatEmoticonType.Action)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
