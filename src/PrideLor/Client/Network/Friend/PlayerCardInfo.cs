/*
 * Decodes a player's profile card in one pass through the buffer. Most fields are single values,
 * but the item and gene blobs are split off into their own NetReadBuffer instances, and
 * BusinessCardEquip decodes its own block in the middle of the data. Several lists are read
 * through GetList, which takes a reader delegate for each element. Strings and lists have variable
 * length, so each field's position depends on everything read before it.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.BusinessCard;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Profile card data; the item and gene buffers hold raw payloads to be decoded later. The
    /// server sends the fields in the order they stand here.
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

        /// <summary>
        /// Each wraps the bytes returned by GetFixLenBytes. It is null when that call returned
        /// null, so check it before use.
        /// </summary>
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
        /// Read straight after m_ListDesire as its own list of bools.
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

        /// <summary>
        /// Every field is overwritten. The three value lists and the two medal lists are replaced
        /// by the lists GetList returns, so their initial empty lists matter only before the first
        /// decode.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_bSkin = DataIn.GetByte();
            m_nLev = DataIn.GetUShort();
            m_nExp = DataIn.GetUInt();
            m_strBirthDay = DataIn.GetPerfixString();
            m_nConstellation = DataIn.GetByte();
            m_strSign = DataIn.GetPerfixString();
            m_nRenQi = DataIn.GetUInt();
            m_bVip = DataIn.GetByte();
            m_nVipLev = DataIn.GetByte();
            m_nMoney = DataIn.GetUInt();
            m_nLineId = DataIn.GetInt();
            m_strLineName = DataIn.GetPerfixString();
            m_nRoomId = DataIn.GetUShort();
            m_nState = DataIn.GetByte();
            m_nDanceGroupId = DataIn.GetUInt();
            m_strDanceGroup = DataIn.GetPerfixString();
            m_nCoupleRoleId = DataIn.GetUInt();
            m_strCoupleRoleName = DataIn.GetPerfixString();
            m_CouplePairID = DataIn.GetUInt();
            m_nSmallRoleId = DataIn.GetUInt();
            // The item and gene blobs are read back to back, and each is given its own reader so
            // it can be decoded later on its own.
            byte[] dataItem = DataIn.GetFixLenBytes();
            m_ItemPacket = dataItem != null ? new NetReadBuffer(dataItem) : null;
            byte[] dataGene = DataIn.GetFixLenBytes();
            m_GenePacket = dataGene != null ? new NetReadBuffer(dataGene) : null;
            m_nMedalScore = DataIn.GetUInt();
            m_nCollect = DataIn.GetUInt();
            m_nBrilliant = DataIn.GetUInt();
            // Each GetList call takes a delegate that it applies to each element; the static
            // NetReadBuffer.GetUInt and GetBool read plain values.
            m_ListEquip = DataIn.GetList<uint>(NetReadBuffer.GetUInt);
            m_ListDesire = DataIn.GetList<uint>(NetReadBuffer.GetUInt);
            m_listIsOnSell = DataIn.GetList<bool>(NetReadBuffer.GetBool);
            m_FashionValue = DataIn.GetUInt();
            m_CharmLv = DataIn.GetByte();
            m_CharmValue = DataIn.GetInt();
            // A new BusinessCardEquip reads its block here, so the medal lists after it depend on
            // that block's exact size.
            m_BusinessCardEquip = new BusinessCardEquip();
            m_BusinessCardEquip.doDecode(DataIn);
            // Active and shown medals share one element format, which GetMedalKeys reads.
            m_listActiveMedals = DataIn.GetList<MedalInfoCardKeys>(GetMedalKeys);
            m_listShowMedals = DataIn.GetList<MedalInfoCardKeys>(GetMedalKeys);
        }

        /// <summary>
        /// Reads one medal entry as two ints, medal id and then type. It serves as the element
        /// reader for both medal lists.
        /// </summary>
        private static MedalInfoCardKeys GetMedalKeys(NetReadBuffer DataIn)
        {
            MedalInfoCardKeys keys = new MedalInfoCardKeys();
            keys.m_nMedalId = DataIn.GetInt();
            keys.m_nType = DataIn.GetInt();
            return keys;
        }
    }
}
