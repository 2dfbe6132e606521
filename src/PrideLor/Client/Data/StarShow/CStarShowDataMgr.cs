/*
 * Holds the static tables for the star show feature and answers lookups on them. Load reads ten
 * tables from one stream in a fixed order. Callbacks run per row to collect derived data such as
 * animation names, gift ids and the min and max level. Afterwards the refresh and quick-finish
 * lists are sorted by ID, so the price lookups can walk them in ascending order. Rule texts arrive
 * separately through ParseRules from a key=value text stream, can be dropped with ReleaseRules,
 * and must be loaded before GetRule is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

using PrideLor.Client.Common;
using PrideLor.Client.Data;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowDataMgr : StaticDataMgrBase
    {
        private Dictionary<uint, CStarShowAgentClothInfo> m_AgentClothInfoDic = null;

        private Dictionary<uint, CStarShowGreetInfo> m_GreetInfoDic = null;

        private Dictionary<uint, CStarShowLevelInfo> m_LevelInfoDic = null;

        private Dictionary<uint, CStarShowLevelUpInfo> m_LevelUpInfoDic = null;

        private Dictionary<uint, CStarShowGiftInfo> m_GiftInfoDic = null;

        private Dictionary<uint, CStarShowFavorInfo> m_FavorInfoDic = null;

        private Dictionary<uint, CStarShowAnnounceInfo> m_AnnounceInfoDic = null;

        /// <summary>
        /// Sorted ascending by ID right after loading, and GetRefreshPriceByCount depends on that
        /// order.
        /// </summary>
        private List<CStarShowRefreshInfo> m_RefreshInfoList = null;

        private List<CStarShowAgentActionInfo> m_AgentActionInfoList = null;

        /// <summary>
        /// Sorted ascending by ID after loading, and GetQuickFinishByDuration compares a duration
        /// against each ID multiplied by 60.
        /// </summary>
        private List<CStarShowQuickFinishInfo> m_QuickFinishInfoList = null;

        /// <summary>
        /// Ids of every gift row in load order, collected by OnActionGiftInfo and handed out as a
        /// copy by GetAllGift.
        /// </summary>
        private List<uint> m_AllGiftType = null;

        /// <summary>
        /// Action names from both greet rows and agent action rows; the greet names come first
        /// because the greet table loads first.
        /// </summary>
        private List<string> m_AllAgentAniList = null;

        /// <summary>
        /// Holds only the names from the agent action table.
        /// </summary>
        private List<string> m_AgentActionList = null;

        /// <summary>
        /// Null until ParseRules runs and null again after ReleaseRules, which is exactly what
        /// LoadedRules tests.
        /// </summary>
        private Dictionary<string, string> m_RuleTips = null;

        private byte m_nMaxLevel = 0;

        /// <summary>
        /// Starts above any real level so that the first level row lowers it; if the table has no
        /// rows, MinLevel stays 255 while MaxLevel stays 0.
        /// </summary>
        private byte m_nMinLevel = 255;

        public CStarShowDataMgr()
        {
            
        }

        public byte MaxLevel
        {
            get
            {
                return m_nMaxLevel;
            }
        }

        public byte MinLevel
        {
            get
            {
                return m_nMinLevel;
            }
        }

        public List<string> AllAgentAniList
        {
            get
            {
                return m_AllAgentAniList;
            }
        }

        public List<string> AgentActionList
        {
            get
            {
                return m_AgentActionList;
            }
        }

        public bool LoadedRules
        {
            get
            {
                return (m_RuleTips != null);
            }
        }
        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            // These resets must come before the _Load calls, because the row callbacks append to
            // these lists and compare against these bounds; they also make a second Load start
            // fresh instead of adding to old data.
            m_nMaxLevel = 0;
            m_nMinLevel = 255;
            m_AllAgentAniList = new List<string>();
            m_AgentActionList = new List<string>();
            m_AllGiftType = new List<uint>();
            m_AgentClothInfoDic = new Dictionary<uint, CStarShowAgentClothInfo>();
            // The tables are read back to back from the same stream, so this order must match the
            // file layout, and moving one call shifts every table after it.
            this._Load<CStarShowAgentClothInfo>(file, m_AgentClothInfoDic);

            m_GreetInfoDic = new Dictionary<uint, CStarShowGreetInfo>();
            this._Load<CStarShowGreetInfo>(file, m_GreetInfoDic, OnActionGreetInfo);

            m_AgentActionInfoList = new List<CStarShowAgentActionInfo>();
            this._Load<CStarShowAgentActionInfo>(file, m_AgentActionInfoList, OnActionActionInfo);

            m_LevelInfoDic = new Dictionary<uint, CStarShowLevelInfo>();
            this._Load<CStarShowLevelInfo>(file, m_LevelInfoDic, OnActionLevelInfo);

            m_LevelUpInfoDic = new Dictionary<uint, CStarShowLevelUpInfo>();
            this._Load<CStarShowLevelUpInfo>(file, m_LevelUpInfoDic);

            m_GiftInfoDic = new Dictionary<uint, CStarShowGiftInfo>();
            this._Load<CStarShowGiftInfo>(file, m_GiftInfoDic, OnActionGiftInfo);

            m_FavorInfoDic = new Dictionary<uint, CStarShowFavorInfo>();
            this._Load<CStarShowFavorInfo>(file, m_FavorInfoDic);

            m_AnnounceInfoDic = new Dictionary<uint, CStarShowAnnounceInfo>();
            this._Load<CStarShowAnnounceInfo>(file, m_AnnounceInfoDic);

            m_RefreshInfoList = new List<CStarShowRefreshInfo>();
            this._Load<CStarShowRefreshInfo>(file, m_RefreshInfoList);
            // Sorting happens only here, and the price lookups below assume ascending ID without
            // sorting again.
            SortRefreshList();

            m_QuickFinishInfoList = new List<CStarShowQuickFinishInfo>();
            this._Load<CStarShowQuickFinishInfo>(file, m_QuickFinishInfoList);
            SortQuickFinishList();

            return true;
        }

        /// <summary>
        /// 从文件中解析规则
        /// </summary>
        /// <param name="memStream"></param>
        public void ParseRules(MemoryStream memStream)
        {
            // A second call clears the existing map instead of merging, so the last parsed text
            // fully replaces earlier rules.
            if (m_RuleTips != null)
            {
                m_RuleTips.Clear();
            }
            else
            {
                m_RuleTips = new Dictionary<string, string>();
            }
            // Only spaces and tabs are trimmed from the start, while trimming at the end also
            // removes carriage returns and line feeds.
            char[] cfilterStart = new char[2] { ' ', '\t' };
            char[] cfilterEnd =  new char[4] {' ', '\r', '\n', '\t'};

            // Disposing the reader also closes memStream, so the caller cannot reuse the stream
            // after this call.
            using (StreamReader file = new StreamReader(memStream, CommonFunc.GetCharsetEncoding()))
            {
                string lineContent = null;

                while ((lineContent = file.ReadLine()) != null)
                {
                    lineContent = lineContent.TrimEnd(cfilterEnd);
                    lineContent = lineContent.TrimStart(cfilterStart);
                    if (lineContent.Length > 0)
                    {
                        // Splits at the first '=' only, so later '=' signs stay in the value, and
                        // lines without one are skipped. For "  tip = a=b{#n}c" the key is "tip"
                        // and the value becomes "a=b", then a newline, then "c".
                        int index = lineContent.IndexOf("=");
                        if (index != -1)
                        {
   
                            string key = lineContent.Substring(0, index);
                            key = key.TrimEnd(cfilterEnd);
                            key = key.TrimStart(cfilterStart);
                            string value = lineContent.Substring(index + 1);
                            value = value.TrimEnd(cfilterEnd);
                            value = value.TrimStart(cfilterStart);
                            // When a key repeats, the first line wins and later duplicates are
                            // ignored.
                            if (!m_RuleTips.ContainsKey(key))
                            {
                                value = value.Replace("{#n}", "\n");
                                m_RuleTips.Add(key, value);
                            }
                        }
                    }
                }
                //释放相应资源  
                file.Close();
            }
        }

        public void ReleaseRules()
        {
            m_RuleTips = null;
        }

        /// <summary>
        /// Logs an error and returns null when the rules are not loaded, and an unknown name also
        /// gives null.
        /// </summary>
        public string GetRule(string name)
        {
            string rule = null;
            
            if (m_RuleTips == null)
            {
                UnityEngine.Debug.LogError("CStarShowDataMgr.GetRule m_RuleTips should be loaded before use");
            }
            else if (m_RuleTips.ContainsKey(name))
            {
                rule = m_RuleTips[name];
            }
            
            return rule;
        }

        /// <summary>
        /// Each agent action name goes into both lists, while greet actions from OnActionGreetInfo
        /// go only into the all-animation list.
        /// </summary>
        private void OnActionActionInfo(CStarShowAgentActionInfo info, ushort count)
        {
            if (info != null)
            {
                if (m_AllAgentAniList != null)
                {
                    m_AllAgentAniList.Add(info.ActionName);
                }
                if (m_AgentActionList != null)
                {
                    m_AgentActionList.Add(info.ActionName);
                }
            }
        }

        private void OnActionGreetInfo(CStarShowGreetInfo info, ushort count)
        {
            if (info != null)
            {

                if (m_AllAgentAniList != null)
                {
                    m_AllAgentAniList.Add(info.Action);
                }
            }
        }

        /// <summary>
        /// The byte level widens to the uint key, and the method returns null when the table is not
        /// loaded or has no row for that level.
        /// </summary>
        public CStarShowLevelInfo GetLevelInfoByLevel(byte level)
        {
            CStarShowLevelInfo info = null;
            if (m_LevelInfoDic != null && m_LevelInfoDic.ContainsKey(level))
            {
                info = m_LevelInfoDic[level];
            }
            return info;
        }

        public CStarShowLevelUpInfo GetLevelUpInfoByLevel(byte level)
        {
            CStarShowLevelUpInfo info = null;
            if (m_LevelUpInfoDic != null && m_LevelUpInfoDic.ContainsKey(level))
            {
                info = m_LevelUpInfoDic[level];
            }
            return info;
        }

        public CStarShowAnnounceInfo GetAnnounceInfoById(ushort id)
        {
            CStarShowAnnounceInfo info = null;

            if (m_AnnounceInfoDic != null && m_AnnounceInfoDic.ContainsKey(id))
            {
                info = m_AnnounceInfoDic[id];
            }
            return info;
        }

        public CStarShowGreetInfo GetGreetInfoById(byte id)
        {
            return (m_GreetInfoDic != null && m_GreetInfoDic.ContainsKey(id)) ? m_GreetInfoDic[id] : null;
        }

        public string GetAnnouceTitleById(ushort id)
        {

            string title = null;
            CStarShowAnnounceInfo info = GetAnnounceInfoById(id);
            if (info != null)
            {
                title = info.Title;
            }

            return title;
        }

        /// <summary>
        /// ToArray returns a new array on each call, so the caller can change it without touching
        /// the stored list; the method returns null before Load.
        /// </summary>
        public uint[] GetAllGift()
        {
            return (m_AllGiftType == null) ? null : m_AllGiftType.ToArray();
        }

        /// <summary>
        /// Returns the ClothDic of the agent row, or null when the id is unknown or its row is
        /// null.
        /// </summary>
        public Dictionary<ItemCloth_Type, uint> GetAgentClothDicById(uint id)
        {
            if (m_AgentClothInfoDic != null && m_AgentClothInfoDic.ContainsKey(id))
            {               
                CStarShowAgentClothInfo info = m_AgentClothInfoDic[id];
                if (info != null)
                {
                    return info.ClothDic;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a new list of the cloth part types for that agent, or returns null when the id is
        /// unknown.
        /// </summary>
        public List<ItemCloth_Type> GetAgentPartListById(uint id)
        {
            Dictionary<ItemCloth_Type, uint> dic = GetAgentClothDicById(id);
            if (dic != null)
            {
                Dictionary<ItemCloth_Type, uint>.KeyCollection keys = dic.Keys;
                if (keys != null)
                {
                    return new List<ItemCloth_Type>(keys);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 when the agent or that part is missing, so callers cannot tell a missing entry
        /// from a stored 0.
        /// </summary>
        public uint GetAgentClothPart(uint id, ItemCloth_Type type)
        {
            Dictionary<ItemCloth_Type, uint> dic = GetAgentClothDicById(id);
            if (dic != null && dic.ContainsKey(type))
            {
                return dic[type];
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 when the level row or its announcement info for that type is missing.
        /// </summary>
        public int GetRareRateByLevel(byte rareRateLevel, StarShowAnnType type)
        {
           CStarShowLevelInfo levelInfo = GetLevelInfoByLevel(rareRateLevel);
           if (levelInfo != null)
           {
               CStarShowLevelAnnInfo annInfo = levelInfo.GetAnnInfo(type);
               if (annInfo != null)
               {
                   return annInfo.RareRate;
               }
           }
           return 0;
        }

        /// <summary>
        /// Walks the ascending tiers and keeps each tier's price until a tier's ID times 60 reaches
        /// the duration. With tiers ID 5 price 10 and ID 30 price 50, a duration of 200 stops at
        /// the first tier (200 &lt;= 300) and gives 10, 1000 gives 50, and 5000 passes every tier
        /// and keeps the last price, 50. A duration of 0 or an empty list gives 0.
        /// </summary>
        public int GetQuickFinishByDuration(uint duration)
        {
            int price = 0;
            if (duration > 0 && m_QuickFinishInfoList != null && m_QuickFinishInfoList.Count > 0)
            {
                CStarShowQuickFinishInfo info = m_QuickFinishInfoList[0];
                for (int i = 0; i < m_QuickFinishInfoList.Count; ++i)
                {
                    info = m_QuickFinishInfoList[i];
                    if (info != null)
                    {
                        price = info.Price;
                        if (duration <= info.ID * 60)
                        {
                            break;
                        }
                    }
                }
            }
            return price;
        }

        /// <summary>
        /// Returns the price of the first ascending tier whose ID is greater than count, or the
        /// last tier's price when count reaches every ID. With tiers ID 3 price 10 and ID 10 price
        /// 20, counts 0 to 2 give 10, counts 3 to 9 give 20, and 12 also gives 20; an empty list
        /// gives 0.
        /// </summary>
        public int GetRefreshPriceByCount(ushort count)
        {
            int price = 0;
            if (m_RefreshInfoList != null)
            {
                CStarShowRefreshInfo info = null;
                for (int i = 0; i < m_RefreshInfoList.Count; ++i)
                {
                    info = m_RefreshInfoList[i];
                    if (info != null)
                    {
                        price = info.Price;
                        if (count < info.ID)
                        {
                            break;
                        }
                    }
                }
            }
            return price;
        }

        /// <summary>
        /// Finds the highest FavorLevel among the gifts given, ignoring item ids that have no gift
        /// row, and returns the greet id list of the favor row for that level. An empty list, or
        /// one with only unknown items, looks up level 0; a null list or a missing favor row
        /// returns null.
        /// </summary>
        public List<byte> GetGreedIdBySendPresent(List<uint> itemList)
        {
            if (itemList != null)
            {
                byte favorLevel = 0;
                CStarShowGiftInfo giftInfo = null;
                for (int i = 0; i < itemList.Count; ++i)
                {
                    giftInfo = GetGiftInfoById(itemList[i]);
                    if (giftInfo != null && giftInfo.FavorLevel > favorLevel)
                    {
                        favorLevel = giftInfo.FavorLevel;
                    }
                }
                CStarShowFavorInfo info = GetFavorInfoById(favorLevel);
                if (info != null)
                {
                    return info.GreedArr;
                }
            }
            return null;
        }

        private CStarShowGiftInfo GetGiftInfoById(uint itemId)
        {
            return (m_GiftInfoDic != null && m_GiftInfoDic.ContainsKey(itemId)) ? m_GiftInfoDic[itemId] : null;
        }

        private CStarShowFavorInfo GetFavorInfoById(uint itemId)
        {
            return (m_FavorInfoDic != null && m_FavorInfoDic.ContainsKey(itemId)) ? m_FavorInfoDic[itemId] : null;
        }

        /// <summary>
        /// Keeps a running max and min over all level rows as they load.
        /// </summary>
        private void OnActionLevelInfo(CStarShowLevelInfo info, ushort index)
        {
            if (info != null)
            {
                byte level = info.Level;
                m_nMaxLevel = (level > m_nMaxLevel) ? level : m_nMaxLevel;
                m_nMinLevel = (level < m_nMinLevel) ? level : m_nMinLevel;
            }
        }

        /// <summary>
        /// Called once per gift row during Load, and adds that row's ID to the list that GetAllGift
        /// copies.
        /// </summary>
        private void OnActionGiftInfo(CStarShowGiftInfo info, ushort index)
        {
            if (m_AllGiftType != null && info != null)
            {
                m_AllGiftType.Add(info.ID);
            }
        }

        private void SortQuickFinishList()
        {
            if (m_QuickFinishInfoList != null)
            {
                m_QuickFinishInfoList.Sort(SortQuickFinishByDuration);
            }
        }

        /// <summary>
        /// In this comparison null entries sort before all others, while SortRefreshByDuration puts
        /// them after; the price loops skip nulls either way.
        /// </summary>
        private int SortQuickFinishByDuration(CStarShowQuickFinishInfo x, CStarShowQuickFinishInfo y)
        {
            if (y == null)
            {
                return 1;
            }
            if (x == null)
            {
                return -1;
            }
            
            return x.ID.CompareTo(y.ID);
        }

        private void SortRefreshList()
        {
            if (m_RefreshInfoList != null)
            {
                m_RefreshInfoList.Sort(SortRefreshByDuration);
            }
        }

        private int SortRefreshByDuration(CStarShowRefreshInfo x, CStarShowRefreshInfo y)
        {
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }

            return x.ID.CompareTo(y.ID);
        }
    }
}
