using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.BusinessCard;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Profile card data; the item and gene buffers hold raw payloads to be decoded later.
    /// </summary>
    public class PlayerCardInfo
    {
        public uint m_nRoleID;
        public string m_strName;
        public byte m_nSex;
        public byte m_bSkin;
        public ushort m_nLev;
        public uint m_nExp;
        public string m_strBirthDay;
        public byte m_nConstellation;
        public string m_strSign;
        public uint m_nRenQi;
        public byte m_bVip;
        public byte m_nVipLev;
        public uint m_nMoney;

        public int m_nLineId;
        public string m_strLineName;
        public ushort m_nRoomId;
        public byte m_nState;

        public uint m_nDanceGroupId;
        public string m_strDanceGroup;

        public uint m_nCoupleRoleId;
        public string m_strCoupleRoleName;
        public uint m_CouplePairID;
        public uint m_nSmallRoleId;

        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;

        /// <summary>
        /// 勋章积分
        /// </summary>
        public uint m_nMedalScore;

        // 收藏数量
        public uint m_nCollect;
        // 闪耀数量
        public uint m_nBrilliant;

        /// <summary>
        /// 装备物品
        /// </summary>
        public List<uint> m_ListEquip = new List<uint>();
        /// <summary>
        /// 缺少物品
        /// </summary>
        public List<uint> m_ListDesire = new List<uint>();

        /// <summary>
        /// Presumably parallel to the equipment lists, one flag per entry.
        /// </summary>
        public List<bool> m_listIsOnSell = new List<bool>();

        /// <summary>
        /// 时装评分
        /// </summary>
        public uint m_FashionValue;
        /// <summary>
        /// 爱心等级
        /// </summary>
        public byte m_CharmLv;
        /// <summary>
        /// 爱心值
        /// </summary>
        public int m_CharmValue;
        
        // 名片装备效果
        public BusinessCardEquip m_BusinessCardEquip;

        // 激活勋章列表
        public List<MedalInfoCardKeys> m_listActiveMedals = new List<MedalInfoCardKeys>();
        // 展示勋章列表
        public List<MedalInfoCardKeys> m_listShowMedals = new List<MedalInfoCardKeys>();
    }
}
