using System.Collections.Generic;

namespace PrideLor.Client.Data.BigEmoji
{
    /// <summary>
    /// Big emoji table.
    /// </summary>
    public class CBigEmojiDataMgr : StaticDataMgrBase
    {
        private Dictionary<uint, string> m_AtlasNameDic = new Dictionary<uint, string>();
        private List<CBigEmojiInfo> m_EmojiInfoList = new List<CBigEmojiInfo>();

        /// <summary>
        /// Every big emoji, in table order, as the emoji menu lists them.
        /// </summary>
        public List<CBigEmojiInfo> EmojiInfoList
        {
            get { return m_EmojiInfoList; }
        }

        /// <summary>
        /// The atlas an emoji's sprite lies in; null for an unknown atlas.
        /// </summary>
        public string GetEmojiAtlasName(uint atlasID)
        {
            string name = null;
            m_AtlasNameDic.TryGetValue(atlasID, out name);
            return name;
        }
    }
}
