using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// The emoticon, emoticon group and chat skin tables, read in that order from one stream.
    /// The emoticon panel shows one group a page, in group table order.
    /// </summary>
    public class CChatMotionMgr : StaticDataMgrBase
    {
        private Dictionary<short, CChatEmoticonInfo> m_EmoticonDic = new Dictionary<short, CChatEmoticonInfo>();
        private Dictionary<short, CChatEmoticonGroupInfo> m_GroupDic = new Dictionary<short, CChatEmoticonGroupInfo>();
        private Dictionary<short, CChatSkinInfo> m_SkinDic = new Dictionary<short, CChatSkinInfo>();

        public bool LoadMotion(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load(file, m_EmoticonDic, null);
            _Load(file, m_GroupDic, null);
            _Load(file, m_SkinDic, null);
            file.Close();
            return true;
        }

        public List<CChatEmoticonInfo> AllEmoticonList
        {
            get { return new List<CChatEmoticonInfo>(m_EmoticonDic.Values); }
        }

        public List<CChatEmoticonGroupInfo> AllGroupList
        {
            get { return new List<CChatEmoticonGroupInfo>(m_GroupDic.Values); }
        }

        public bool IsEmoticon(short id)
        {
            return m_EmoticonDic.ContainsKey(id);
        }

        public CChatEmoticonInfo GetEmoticonById(short id)
        {
            CChatEmoticonInfo info = null;
            m_EmoticonDic.TryGetValue(id, out info);
            return info;
        }

        public CChatEmoticonGroupInfo GetGroupInfoById(short id)
        {
            CChatEmoticonGroupInfo info = null;
            m_GroupDic.TryGetValue(id, out info);
            return info;
        }

        /// <summary>
        /// Null for an unknown emoticon or one whose group is unknown.
        /// </summary>
        public string GetAtlasNameByEmoticonId(short id)
        {
            CChatEmoticonInfo info = GetEmoticonById(id);
            CChatEmoticonGroupInfo group = info != null ? GetGroupInfoById(info.GroupId) : null;
            return group != null ? group.Atlas : null;
        }

        /// <summary>
        /// The kind of the emoticon's group; None for an unknown emoticon.
        /// </summary>
        public ChatEmoticonType GetEmoticonType(short id)
        {
            CChatEmoticonInfo info = GetEmoticonById(id);
            CChatEmoticonGroupInfo group = info != null ? GetGroupInfoById(info.GroupId) : null;
            return group != null ? group.EmoticonType : ChatEmoticonType.None;
        }

        /// <summary>
        /// The group shown on a page (0 for a page past the last group).
        /// </summary>
        public short GetGroupIdByPage(int page)
        {
            List<CChatEmoticonGroupInfo> groups = AllGroupList;
            return page >= 0 && page < groups.Count ? groups[page].Key : (short)0;
        }

        /// <summary>
        /// The page of a group (0 for an unknown group).
        /// </summary>
        public int GetPageByGroupId(short id)
        {
            int page = AllGroupList.FindIndex(group => group.Key == id);
            return page < 0 ? 0 : page;
        }

        public ChatChannel GetSkinChannel(short id)
        {
            CChatSkinInfo info = null;
            return m_SkinDic.TryGetValue(id, out info) ? info.Channel : default(ChatChannel);
        }

        public List<CChatSkinInfo> GetSkinListByChannel(ChatChannel channel)
        {
            List<CChatSkinInfo> list = new List<CChatSkinInfo>();
            foreach (CChatSkinInfo info in m_SkinDic.Values)
            {
                if (info.Channel == channel)
                {
                    list.Add(info);
                }
            }
            return list;
        }
    }
}
