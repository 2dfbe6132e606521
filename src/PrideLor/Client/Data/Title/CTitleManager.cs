/*
 * Loads the title and title-tab tables from one stream and answers UI queries about them. Load
 * clears all three models, reads titles and then tabs, and closes the stream. It then sorts tabs
 * by ID and adds a combined list of all titles under tab key 1. While titles are read, a callback
 * groups each one into a list per tab ID, so the per-tab lists are built in the same pass as the
 * ID dictionary. Tabs are paged four to a page, and the page helpers convert between page numbers
 * and positions in the sorted tab list.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Title
{
    public class CTitleManager : StaticDataMgrBase
    {
        public CTitleManager()
        {
        }

        public bool Load(XQFileStream file)
        {
            // Runs before the open check, so a failed Load leaves the manager empty rather than
            // holding old data.
            DestroyModel();
            if (file != null && file.IsOpen())
            {
                // Titles must come before tabs because both tables share this stream and are read
                // back to back.
                _Load(file, m_TitleInfoDic, OnLoadTitleFinished);

                _Load(file, m_TitleTabList);

                file.Close();

                //排序
                m_TitleTabList.Sort((a, b) =>
                {
                        return a.ID.CompareTo(b.ID);
                });
                // Built from the dictionary values, so this combined list holds only stored
                // titles. The per-tab lists, filled by the callback before filtering, can also
                // hold rows the dictionary skipped.
                List<CTitleInfo> allList =
                    new List<CTitleInfo>(m_TitleInfoDic.Values);
                m_TabTitleDic.Add(1 , allList);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取页的默认白签ID
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public uint GetDefaultTabID(int page)
        {
            uint tabID = 0;
            // There are four tabs per page, so page 2 starts at sorted index 8. Past the end of
            // the list the result is 0.
            int startIndex = page*4;
            if (m_TitleTabList != null && m_TitleTabList.Count > startIndex)
            {
                tabID = m_TitleTabList[startIndex].ID;
            }

            return tabID;
        }

        /// <summary>
        /// 获取标签对应的页数
        /// </summary>
        /// <param name="tabID"></param>
        /// <returns></returns>
        public int GetPageByTabID(uint tabID)
        {
            int page = 0;
            if (m_TitleTabList != null)
            {
                // The loop does not stop at a match, so the last matching index decides. A tab at
                // index 5 gives page 1, and an unknown tab gives page 0.
                for (int i = 0; i < m_TitleTabList.Count; i++)
                {
                    if (m_TitleTabList[i].ID == tabID)
                    {
                        page = i/4;
                    }
                }
            }
            return page;
        }

        /// <summary>
        ///  获得排好序的标签列表
        /// </summary>
        /// <returns></returns>
        public List<CTabInfo> TabInfoList()
        {
            // Returns the live list, so a caller that modifies it changes the manager's own tab
            // order.
            return m_TitleTabList;
        }

        /// <summary>
        ///  获得 titleID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CTitleInfo GetTitleInfoByID(uint id)
        {
            if (m_TitleInfoDic != null && m_TitleInfoDic.ContainsKey(id))
            {
                return m_TitleInfoDic[id];
            }
            return null;
        }

        /// <summary>
        /// 获取称号列表根据标签ID
        /// </summary>
        /// <param name="tabID"></param>
        /// <returns></returns>
        public List<CTitleInfo> GetTitleInfoListByTabID(uint tabID)
        {
            List<CTitleInfo> resultInfo = null;
            // An unknown tab leaves the result null.
            m_TabTitleDic.TryGetValue(tabID, out resultInfo);
            return resultInfo;
        }

        /// <summary>
        /// 获取称号的名称
        /// </summary>
        /// <param name="titleID"></param>
        /// <returns></returns>
        public string GetTitleNameByTitleID(uint titleID)
        {
            string titleName = null;
            CTitleInfo titleInfo = null;
            if (m_TitleInfoDic.TryGetValue(titleID, out titleInfo) &&
                titleInfo != null)
            {
                titleName = titleInfo.m_strName;
            }
            return titleName;
        }

        /// <summary>
        /// Called for every title read, including ones the base loader then drops.
        /// </summary>
        private void OnLoadTitleFinished(CTitleInfo titleInfo, ushort index)
        {
            if (titleInfo != null)
            {
                List<CTitleInfo> resultInfo = null;
                if (m_TabTitleDic.TryGetValue(titleInfo.m_nTabID,
                    out resultInfo))
                {
                    resultInfo.Add(titleInfo);
                }
                else
                {
                    resultInfo = new List<CTitleInfo>();
                    resultInfo.Add(titleInfo);
                    m_TabTitleDic.Add(titleInfo.m_nTabID , resultInfo);
                }
            }
        }

        private void DestroyModel()
        {
            m_TitleTabList.Clear();
            m_TitleInfoDic.Clear();
            m_TabTitleDic.Clear();
        }


        /// <summary>
        /// 称号标签列表
        /// </summary>
        private List<CTabInfo> m_TitleTabList = new List<CTabInfo>();

        /// <summary>
        /// 所有称号
        /// </summary>
        private Dictionary<uint , CTitleInfo> m_TitleInfoDic =
            new Dictionary<uint, CTitleInfo>();

        /// <summary>
        /// 称号以标签ID 俩分类
        /// </summary>
        private Dictionary<uint , List<CTitleInfo>> m_TabTitleDic =
            new Dictionary<uint, List<CTitleInfo>>();
    }
}
