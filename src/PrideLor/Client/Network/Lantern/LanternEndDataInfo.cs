/*
 * Holds end-of-play data: stars, newly activated zone and stage, total stars, experience,
 * remaining star dust, a story flag, and item and piece reward lists that both start empty.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternEndDataInfo
    {
        public byte m_StarCount;
        public byte m_NewActivedZone;
        public byte m_NewActivedStage;
        public ushort m_TotalStarCount;
        public uint m_Exp;
        public int m_StarDustRemain;
        public bool m_HasStroy;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();
    }
}
