/*
 * Keeps the effect tables in dictionaries keyed by id, type or level, and answers each look-up
 * through one helper that returns null on a miss instead of throwing. The wedding scene effects
 * sit in a list rather than a dictionary because they are picked by threshold: every row is
 * scanned for the highest blessing value not above the one asked. The cloth effect manager is a
 * public field that callers reach directly.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Cloth;

namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// The effect tables: chat horns and bubbles, room badges and VIP room styles, wedding ring,
    /// dance group badge and wedding room effects, and the cloth effects. Each look-up gives null
    /// for an id not in its table.
    /// </summary>
    public class CEffectInfoMgr : StaticDataMgrBase
    {
        public ClothEffectStaticDataMgr m_ClothEffectStaticDataMgr = new ClothEffectStaticDataMgr();

        private Dictionary<byte, ChatHornInfo> m_ChatHornDic = new Dictionary<byte, ChatHornInfo>();
        private Dictionary<ushort, ChatPapawInfo> m_PapawDic = new Dictionary<ushort, ChatPapawInfo>();
        private Dictionary<byte, CRoomBadgeInfo> m_RoomBadgeDic = new Dictionary<byte, CRoomBadgeInfo>();
        private Dictionary<int, CVIPRoomStyleInfo> m_RoomVIPStyleDic = new Dictionary<int, CVIPRoomStyleInfo>();
        private Dictionary<uint, CWeddingRingEffectInfo> m_WeddingRingEffectDic = new Dictionary<uint, CWeddingRingEffectInfo>();
        private Dictionary<ushort, CTuanhuiEffectInfo> m_TuanhuiEffectDic = new Dictionary<ushort, CTuanhuiEffectInfo>();
        private List<CWeddingSceneEffectInfo> m_WeddingSceneEffectList = new List<CWeddingSceneEffectInfo>();

        public ChatHornInfo GetChatHornInfoByType(byte hornType)
        {
            return Find(m_ChatHornDic, hornType);
        }

        public ChatPapawInfo GetPapawInfoByID(ushort bubbleID)
        {
            return Find(m_PapawDic, bubbleID);
        }

        public CRoomBadgeInfo GetRoomBadgeInfoByID(byte badgeID)
        {
            return Find(m_RoomBadgeDic, badgeID);
        }

        public CVIPRoomStyleInfo GetRoomVIPStyleByLevel(int vipLevel)
        {
            return Find(m_RoomVIPStyleDic, vipLevel);
        }

        public CWeddingRingEffectInfo GetWeddingRingEffectInfoByItemId(uint itemType)
        {
            return Find(m_WeddingRingEffectDic, itemType);
        }

        public CTuanhuiEffectInfo GetTuanhuiEffectInfoById(ushort effectID)
        {
            return Find(m_TuanhuiEffectDic, effectID);
        }

        /// <summary>
        /// The effect of the highest blessing value reached; null below the lowest.
        /// </summary>
        public CWeddingSceneEffectInfo GetWeddingSceneEffectInfoByBlessValue(uint blessValue)
        {
            CWeddingSceneEffectInfo result = null;
            foreach (CWeddingSceneEffectInfo info in m_WeddingSceneEffectList)
            {
                // Only a strictly higher value replaces the result, so of rows tied on blessing
                // value the first listed wins; with rows at 0, 100 and 500, a blessValue of 300
                // gives the 100 row and 50 gives the 0 row.
                if (info.m_nBlessValue <= blessValue && (result == null || info.m_nBlessValue > result.m_nBlessValue))
                {
                    result = info;
                }
            }
            return result;
        }

        private static TValue Find<TKey, TValue>(Dictionary<TKey, TValue> dic, TKey key) where TValue : class
        {
            // TryGetValue sets value to null (the default for a class) on a miss, so its bool
            // result need not be checked.
            TValue value = null;
            dic.TryGetValue(key, out value);
            return value;
        }
    }
}
