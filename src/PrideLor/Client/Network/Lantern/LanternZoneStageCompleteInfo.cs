/*
 * Decodes a stage's full detail in this order: header and song fields, counted target entries,
 * skip item requirements, counted reward items, counted piece rewards, then the free and other
 * ten-time counts. Every list is prefixed by a ushort count and every list is appended to, so
 * decoding is meant for a new instance.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternZoneStageCompleteInfo
    {
        public byte m_StageIndex;
        public bool m_IsBossStage;
        public byte m_StarGained;
        public short m_CrystalNeed;
        public byte m_SceneID;
        public ushort m_SongID;
        public string m_SongName = string.Empty;
        public byte m_SongMode;
        public byte m_SongLevel;
        public List<ushort> m_TargetIdList = new List<ushort>();
        public List<string> m_TargetInfo = new List<string>();
        public uint m_SkipItemID;
        public ushort m_SkipItemNeed;
        public int m_Money;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();
        public ushort m_nFreeTenTimeCount;
        public ushort m_nTenTimeCount;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_StageIndex = DataIn.GetByte();
            m_IsBossStage = DataIn.GetBool();
            m_StarGained = DataIn.GetByte();
            m_CrystalNeed = DataIn.GetShort();
            m_SceneID = DataIn.GetByte();
            m_SongID = DataIn.GetUShort();
            m_SongName = DataIn.GetPerfixString();
            m_SongMode = DataIn.GetByte();
            m_SongLevel = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
			// Each target entry is a ushort ID followed by its string, so m_TargetIdList and
			// m_TargetInfo grow together and share indices. For example, a count of 2 yields two
			// IDs and two strings.
			for (int i = 0; i < count; i++)
            {
                m_TargetIdList.Add(DataIn.GetUShort());
                String info = DataIn.GetPerfixString();
                m_TargetInfo.Add(info);
            }

            m_SkipItemID = DataIn.GetUInt();
            m_SkipItemNeed = DataIn.GetUShort();

            // The count variable is reused; each section reads its own ushort count before its
            // items.
            count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
            {
                RewardItemElem tempReward = new RewardItemElem();
                tempReward.doDecode(DataIn);
                m_RewardList.Add(tempReward);
            }
            count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
            {
                LanternPieceRewardInfo tempReward = new LanternPieceRewardInfo();
                tempReward.DoDecode(DataIn);
                m_PieceRewardList.Add(tempReward);
            }
            // These two trailing counts are correct only if every earlier section consumed exactly
            // its own bytes.
            m_nFreeTenTimeCount = DataIn.GetUShort();
            m_nTenTimeCount = DataIn.GetUShort();
        }
    }
}
