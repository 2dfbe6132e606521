using System.Collections.Generic;
using PrideLor.Client.Common;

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

        public void AddEmojiAtlas(uint atlasID, string atlasName)
        {
            m_AtlasNameDic[atlasID] = atlasName;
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

        /// <summary>
        /// The big emoji of that id; null for an unknown id.
        /// </summary>
        public CBigEmojiInfo GetBigEmojiInfo(uint emojiId)
        {
            for (int i = 0; i < m_EmojiInfoList.Count; ++i)
            {
                if (m_EmojiInfoList[i].ID == emojiId)
                {
                    return m_EmojiInfoList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// A dice emoji's face for the server's random result: the effect name of that dice kind
        /// with the result after it (dice "touzi" showing 3 plays "touzi3"); null for a kind the
        /// table has not.
        /// </summary>
        public string GetEmojiDiceAnimName(EmojiType type, ushort randomResult)
        {
            for (int i = 0; i < m_EmojiInfoList.Count; ++i)
            {
                if (m_EmojiInfoList[i].Type == type)
                {
                    return m_EmojiInfoList[i].EmojiName + randomResult;
                }
            }
            return null;
        }
    }
}
