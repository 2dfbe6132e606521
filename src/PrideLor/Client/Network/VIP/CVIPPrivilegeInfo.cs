/*
 * Decodes one VIP level's privileges from a buffer in a single DoDecode pass. It mixes 1-, 2- and
 * 4-byte values, bools, a length-prefixed string and two item lists, so a wrong width anywhere
 * shifts every later field. DoDecode is a plain method, not an override, so something else has to
 * call it. Two fields are private and exposed through read-only properties, so outside code can
 * read them but only DoDecode sets them.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// What one VIP level grants. Counts are extra to the base amount, 0 for none. The wire order
    /// is the order of the fields below.
    /// </summary>
    public class CVIPPrivilegeInfo
    {
        public ushort m_nLevel;
        public int m_nExp;                      // growth exp needed for this level
        public int m_nMoney;                    //升级奖励金券
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();   //升级奖励物品
        public byte m_nRoleNameColor;           //非0时名字变色
        /// <summary>
        /// Being private, this value is set only by DoDecode and read through TitleEffectName.
        /// </summary>
        private uint m_nTitleEffectName;        //称号特效ID
        public ushort m_nExpRateBonus;
        public bool m_bSpeakerFontEffe;
        public bool m_bCanKickRoomPlayer;
        public bool m_bExclusiveRoomAction;
        public bool m_bEnterRoomSoundEffe;
        public string m_strEnterRoomViewEffe = string.Empty;
        public bool m_bExclusiveSelfInfoBoard;
        public bool m_bVIPOnlineAnnounce;
        public ushort m_nMaxFriendCount;
        public ushort m_nBuyVitCount;
        public ushort m_nMaxCrystalAdd;
        public ushort m_nMaxSweepAdd;
        public ushort m_nFairyChallengeCount;
        public ushort m_nFairyVipBuff;
        public ushort m_nStorageCapacity;
        public ushort m_nClothGroupCount;
        public ushort m_nStarShowRefreshCount;
        public byte m_nStarShowExecuteCount;
        public ushort m_nStarShowExtraLikeCount;
        public ushort m_nClothBagCapacity;
        public byte m_nMaxCatWalkClothCount;
        /// <summary>
        /// Like the title effect, this can only be set by DoDecode and is read through
        /// ClothComposeDailyRefresh.
        /// </summary>
        private int m_nClothComposeDailyRefresh;
        public List<RewardItemElem> m_DailyRewards = new List<RewardItemElem>();   //每日奖励
        public int m_nBindMB;                   //每日奖励绑定M币

        public uint TitleEffectName
        {
            get { return m_nTitleEffectName; }
        }

        public int ClothComposeDailyRefresh
        {
            get { return m_nClothComposeDailyRefresh; }
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetUShort();
            m_nExp = DataIn.GetInt();
            m_nMoney = DataIn.GetInt();
            // GetList replaces the list object instead of filling the existing one, so a list
            // reference taken before decoding stays empty.
            m_listItem = DataIn.GetList<RewardItemElem>();
            m_nRoleNameColor = DataIn.GetByte();
            m_nTitleEffectName = DataIn.GetUInt();
            m_nExpRateBonus = DataIn.GetUShort();
            m_bSpeakerFontEffe = DataIn.GetBool();
            m_bCanKickRoomPlayer = DataIn.GetBool();
            m_bExclusiveRoomAction = DataIn.GetBool();
            m_bEnterRoomSoundEffe = DataIn.GetBool();
            m_strEnterRoomViewEffe = DataIn.GetPerfixString();
            m_bExclusiveSelfInfoBoard = DataIn.GetBool();
            m_bVIPOnlineAnnounce = DataIn.GetBool();
            m_nMaxFriendCount = DataIn.GetUShort();
            m_nBuyVitCount = DataIn.GetUShort();
            m_nMaxCrystalAdd = DataIn.GetUShort();
            m_nMaxSweepAdd = DataIn.GetUShort();
            m_nFairyChallengeCount = DataIn.GetUShort();
            m_nFairyVipBuff = DataIn.GetUShort();
            m_nStorageCapacity = DataIn.GetUShort();
            m_nClothGroupCount = DataIn.GetUShort();
            m_nStarShowRefreshCount = DataIn.GetUShort();
            // This and the catwalk count are single bytes in the middle of a run of 2-byte values.
            // Reading either as 2 bytes would misplace everything after it.
            m_nStarShowExecuteCount = DataIn.GetByte();
            m_nStarShowExtraLikeCount = DataIn.GetUShort();
            m_nClothBagCapacity = DataIn.GetUShort();
            m_nMaxCatWalkClothCount = DataIn.GetByte();
            // This field is a signed 4-byte integer, and it comes directly before the daily reward
            // list.
            m_nClothComposeDailyRefresh = DataIn.GetInt();
            // As with the level-up items, the empty list set at construction is swapped out here
            // for whatever GetList returns.
            m_DailyRewards = DataIn.GetList<RewardItemElem>();
            // The bound amount is the last field, so an unread tail here would surface only in
            // whatever reads the buffer next.
            m_nBindMB = DataIn.GetInt();
        }
    }
}
