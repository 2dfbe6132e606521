/*
 * Loads five kinds of studio configuration records from one binary stream into ID-keyed tables and
 * answers group action animation queries from them. LoadStudioInfo reads the sections in a fixed
 * order, each as a ushort count followed by that many records. Before each section it empties the
 * matching table, and each record passes through a Register method that keeps only the first
 * record for each non-zero ID. The two query methods read the group action table through
 * GetStudioActionGroupByID and return empty results when the ID is not found.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Studio
{
    public partial class CStudioInfoManager
    {
        public CStudioInfoManager()
        {
        }

        /// <summary>
        /// Returns false without reading or clearing anything when the stream is null or not open.
        /// The sections are read as backgrounds, theme backgrounds, group actions,
        /// theme-to-group-action links, then themes; changing this order desynchronizes every later
        /// read.
        /// </summary>
        public bool LoadStudioInfo(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                // Counts are ushort, so a section holds at most 65535 records. A count of 0 still
                // clears that section's table.
                ushort count = 0;
                file.ReadUShort(ref count);
                // The table is cleared after its count is read and before any record is added, so
                // loading again replaces the table's contents instead of merging with them.
                this.ClearStudioBgInfo();
                for (ushort i = 0; i < count; i += 1)
                {
                    CStudioBGInfo bgInfo = new CStudioBGInfo();
                    // Load's return value is ignored, so every record is passed to registration
                    // whatever it reports.
                    bgInfo.Load(ref file);
                    this.RegisterStudioBgInfo(bgInfo);
                }
                // Resetting to 0 before each read is harmless, because ReadUShort overwrites the
                // value.
                count = 0;
                file.ReadUShort(ref count);
                this.ClearStudioThemeBgInfo();
                for (ushort i = 0; i < count; i += 1)
                {
                    CStudioThemeBGInfo themeBgInfo = new CStudioThemeBGInfo();
                    themeBgInfo.Load(ref file);
                    this.RegisterStudioThemeBgInfo(themeBgInfo);
                }
                count = 0;
                file.ReadUShort(ref count);
                this.ClearStudioGroupActionInfo();
                for (ushort i = 0; i < count; i += 1)
                {
                    CStudioGroupActionInfo groupActionInfo = new CStudioGroupActionInfo();
                    groupActionInfo.Load(ref file);
                    this.RegisterStudioGroupActionInfo(groupActionInfo);
                }
                count = 0;
                file.ReadUShort(ref count);
                this.ClearStudioThemeGroupActionInfo();
                for (ushort i = 0; i < count; i += 1)
                {
                    CStuidoThemeGroupInfo themeGroupInfo = new CStuidoThemeGroupInfo();
                    themeGroupInfo.Load(ref file);
                    this.RegisterStudioThemeGroupActionInfo(themeGroupInfo);
                }
                count = 0;
                file.ReadUShort(ref count);
                this.ClearStudioThemeInfo();
                for (ushort i = 0; i < count; i += 1)
                {
                    CStudioThemeInfo themeInfo = new CStudioThemeInfo();
                    themeInfo.Load(ref file);
                    this.RegisterStudioThemeInfo(themeInfo);
                }
                // The stream is closed only on this success path; on the false branch it is left
                // untouched for the caller.
                file.Close();
                return true;
            }
            return false;
        }

        private void RegisterStudioBgInfo(CStudioBGInfo info)
        {
            // Skips null records, ID 0 and IDs already present. With two records of ID 7, the
            // first is kept and the second is dropped; both were still read, so the stream stays
            // aligned.
            if (info != null && info.m_nBGID > 0U && !this.s_StudioBgInfo.ContainsKey(info.m_nBGID))
            {
                this.s_StudioBgInfo.Add(info.m_nBGID, info);
            }
        }

        /// <summary>
        /// Tolerates a null table field and does nothing in that case.
        /// </summary>
        private void ClearStudioBgInfo()
        {
            if (this.s_StudioBgInfo != null)
            {
                this.s_StudioBgInfo.Clear();
            }
        }

        private void RegisterStudioThemeBgInfo(CStudioThemeBGInfo info)
        {
            // Same rule as the background table: null, ID 0 and duplicates are skipped, and the
            // first record wins.
            if (info != null && info.m_nID > 0U && !this.s_StudioThemeBgInfo.ContainsKey(info.m_nID))
            {
                this.s_StudioThemeBgInfo.Add(info.m_nID, info);
            }
        }

        private void ClearStudioThemeBgInfo()
        {
            if (this.s_StudioThemeBgInfo != null)
            {
                this.s_StudioThemeBgInfo.Clear();
            }
        }

        private void RegisterStudioGroupActionInfo(CStudioGroupActionInfo info)
        {
            // Keyed by m_ID; a later record with the same ID is read but not kept.
            if (info != null && info.m_ID > 0U && !this.s_StudioGroupActionInfo.ContainsKey(info.m_ID))
            {
                this.s_StudioGroupActionInfo.Add(info.m_ID, info);
            }
        }

        private void ClearStudioGroupActionInfo()
        {
            if (this.s_StudioGroupActionInfo != null)
            {
                this.s_StudioGroupActionInfo.Clear();
            }
        }

        private void RegisterStudioThemeGroupActionInfo(CStuidoThemeGroupInfo info)
        {
            // Link records are keyed by their own m_ID, not by theme or group action ID, so many
            // links can share one theme.
            if (info != null && info.m_ID > 0U && !this.s_StudioThemeGroupActionInfo.ContainsKey(info.m_ID))
            {
                this.s_StudioThemeGroupActionInfo.Add(info.m_ID, info);
            }
        }

        private void ClearStudioThemeGroupActionInfo()
        {
            if (this.s_StudioThemeGroupActionInfo != null)
            {
                this.s_StudioThemeGroupActionInfo.Clear();
            }
        }

        private void RegisterStudioThemeInfo(CStudioThemeInfo info)
        {
            // m_ID is a byte here, so after 0 is excluded, theme IDs run from 1 to 255.
            if (info != null && info.m_ID > 0 && !this.s_StudioThemeInfo.ContainsKey(info.m_ID))
            {
                this.s_StudioThemeInfo.Add(info.m_ID, info);
            }
        }

        private void ClearStudioThemeInfo()
        {
            if (this.s_StudioThemeInfo != null)
            {
                this.s_StudioThemeInfo.Clear();
            }
        }

        /// <summary>
        /// Builds a new list on each call. For a known ID, playerCount 1 to 4 gives that many
        /// animation names in position order; for example, 3 gives m_Pos1Ani, m_Pos2Ani, m_Pos3Ani.
        /// An unknown ID, or a playerCount of 0, a negative number or more than 4, gives an empty
        /// list.
        /// </summary>
        public List<string> GetStudioGroupActionListByID(int playerCount, uint id)
        {
            List<string> list = new List<string>();
            CStudioGroupActionInfo studioActionGroupByID = this.GetStudioActionGroupByID(id);
            if (studioActionGroupByID != null)
            {
                switch (playerCount)
                {
                    case 1:
                        list.Add(studioActionGroupByID.m_Pos1Ani);
                        break;
                    case 2:
                        list.Add(studioActionGroupByID.m_Pos1Ani);
                        list.Add(studioActionGroupByID.m_Pos2Ani);
                        break;
                    case 3:
                        list.Add(studioActionGroupByID.m_Pos1Ani);
                        list.Add(studioActionGroupByID.m_Pos2Ani);
                        list.Add(studioActionGroupByID.m_Pos3Ani);
                        break;
                    case 4:
                        list.Add(studioActionGroupByID.m_Pos1Ani);
                        list.Add(studioActionGroupByID.m_Pos2Ani);
                        list.Add(studioActionGroupByID.m_Pos3Ani);
                        list.Add(studioActionGroupByID.m_Pos4Ani);
                        break;
                }
            }
            return list;
        }

        /// <summary>
        /// pos is zero-based: pos 2 returns m_Pos3Ani. An unknown ID or a pos of 4 or more returns
        /// string.Empty, which matches a record whose animation name is empty, so callers cannot
        /// tell these cases apart.
        /// </summary>
        public string GetGroupActionNameByPos(uint id, byte pos)
        {
            CStudioGroupActionInfo studioActionGroupByID = this.GetStudioActionGroupByID(id);
            if (studioActionGroupByID != null)
            {
                if (pos == 0)
                {
                    return studioActionGroupByID.m_Pos1Ani;
                }
                if (pos == 1)
                {
                    return studioActionGroupByID.m_Pos2Ani;
                }
                if (pos == 2)
                {
                    return studioActionGroupByID.m_Pos3Ani;
                }
                if (pos == 3)
                {
                    return studioActionGroupByID.m_Pos4Ani;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Each table is owned by this instance, filled only through the Register methods and
        /// emptied only by the Clear methods during LoadStudioInfo.
        /// </summary>
        private XQHashtable s_StudioBgInfo = new XQHashtable();

        private XQHashtable s_StudioThemeBgInfo = new XQHashtable();

        private XQHashtable s_StudioGroupActionInfo = new XQHashtable();

        private XQHashtable s_StudioThemeGroupActionInfo = new XQHashtable();

        private XQHashtable s_StudioThemeInfo = new XQHashtable();
    }
}
