using System.Collections.Generic;

namespace PrideLor.Client.Data.Handbook
{
    /// <summary>
    /// The handbook table by cloth item, and the sprite of each cloth attribute.
    /// </summary>
    public class CHandbookInfoMgr : StaticDataMgrBase
    {
        private Dictionary<uint, CHandbookInfo> m_HandbookDic = new Dictionary<uint, CHandbookInfo>();
        private Dictionary<byte, string> m_AttrSpriteDic = new Dictionary<byte, string>();
        private Dictionary<byte, List<byte>> m_GroupAttrDic = new Dictionary<byte, List<byte>>();

        /// <summary>
        /// Null for a cloth not in the handbook.
        /// </summary>
        public CHandbookInfo GetHandBookInfo(uint itemType)
        {
            CHandbookInfo info = null;
            m_HandbookDic.TryGetValue(itemType, out info);
            return info;
        }

        /// <summary>
        /// Every cloth of the handbook.
        /// </summary>
        public List<CHandbookInfo> GetAllHandbookInfo()
        {
            return new List<CHandbookInfo>(m_HandbookDic.Values);
        }

        /// <summary>
        /// Empty for an unknown attribute.
        /// </summary>
        public string GetAttrSpriteNameByID(byte attrID)
        {
            string name = null;
            return m_AttrSpriteDic.TryGetValue(attrID, out name) ? name : string.Empty;
        }

        /// <summary>
        /// The attribute ids of one attribute group; empty for an unknown group, as its callers
        /// walk the list without a null check.
        /// </summary>
        public List<byte> GetGroupAttrIDByGroupID(byte groupID)
        {
            List<byte> ids = null;
            return m_GroupAttrDic.TryGetValue(groupID, out ids) ? ids : new List<byte>();
        }
    }
}
