using System.Collections.Generic;

namespace PrideLor.Client.Data.BigEmoji
{
    /// <summary>
    /// Big emoji table.
    /// </summary>
    public class CBigEmojiDataMgr : StaticDataMgrBase
    {
        private Dictionary<uint, string> m_AtlasNameDic = new Dictionary<uint, string>();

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
