using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    /// <summary>
    /// The look-ups of the studio tables that LoadStudioInfo fills. Each returns null (or an
    /// empty list) for an id that is not in its table.
    /// </summary>
    public partial class CStudioInfoManager
    {
        public CStudioGroupActionInfo GetStudioActionGroupByID(uint id)
        {
            return this.s_StudioGroupActionInfo[id] as CStudioGroupActionInfo;
        }

        public CStudioGroupActionInfo GetGroupActionInfoByID(uint id)
        {
            return this.GetStudioActionGroupByID(id);
        }

        public CStudioBGInfo GetStudioBGByID(uint id)
        {
            return this.s_StudioBgInfo[id] as CStudioBGInfo;
        }

        public CStudioThemeInfo GetThemeInfoByID(byte id)
        {
            return this.s_StudioThemeInfo[id] as CStudioThemeInfo;
        }

        /// <summary>
        /// The group actions of one theme, in the order of the theme's rows.
        /// </summary>
        public List<CStudioGroupActionInfo> GetThemeGroupActionList(StudioType type)
        {
            List<CStudioGroupActionInfo> list = new List<CStudioGroupActionInfo>();
            foreach (object key in this.s_StudioThemeGroupActionInfo.Keys)
            {
                CStuidoThemeGroupInfo info = this.s_StudioThemeGroupActionInfo[key] as CStuidoThemeGroupInfo;
                CStudioGroupActionInfo action = (info != null && info.m_ThemeID == (byte)type) ? this.GetStudioActionGroupByID(info.m_GroupActionID) : null;
                if (action != null)
                {
                    list.Add(action);
                }
            }
            return list;
        }

        /// <summary>
        /// The backgrounds of one theme, in the order of the theme's rows.
        /// </summary>
        public List<CStudioBGInfo> GetThemeListBGInfo(StudioType type)
        {
            List<CStudioBGInfo> list = new List<CStudioBGInfo>();
            foreach (object key in this.s_StudioThemeBgInfo.Keys)
            {
                CStudioThemeBGInfo info = this.s_StudioThemeBgInfo[key] as CStudioThemeBGInfo;
                CStudioBGInfo bg = (info != null && info.m_bThemeID == (byte)type) ? this.GetStudioBGByID(info.m_nBGID) : null;
                if (bg != null)
                {
                    list.Add(bg);
                }
            }
            return list;
        }
    }
}
