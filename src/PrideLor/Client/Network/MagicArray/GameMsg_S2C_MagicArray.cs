/*
 * Decoding records for the magic-array messages, each reading its fields from a NetReadBuffer in a
 * fixed order. MagicArrayInfo is the largest. It reads a ushort-counted list of
 * MagicArrayCallItemInfo cost entries, two texts, money costs, male and female
 * MagicArrayAvatorInfo appearances, a vehicle ID, a ushort-counted string list, a float and a
 * bool. It then derives Discount and MagicType from the decoded values. The reward, exchange and
 * preview records decode a RewardItemElem or an ID list the same way.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

/// <summary>
/// 魔法阵接口
/// </summary>
namespace PrideLor.Client.Network.MagicArray
{
    /// <summary>
    /// 魔法阵信息
    /// </summary>
    public class MagicArrayInfo
    {
        public ushort                                   m_nIndex = 0;
        public string                                   m_strTitle;
        public string                                   m_strContent;
        public uint                                     m_nDurationTime = 0;        // 活动时间
        public byte                                     m_nMoneyType = 0;           // 货币类型
        public int                                      m_nMoneyCount = 0;
        public int                                      m_nMoneyCountTen = 0;
        /// <summary>
        /// Created once with the object; DoDecode appends to it rather than replacing it.
        /// </summary>
        public List<MagicArrayCallItemInfo>             m_ListCallItemInfo = new List<MagicArrayCallItemInfo>();
        public MagicArrayAvatorInfo                     m_AvatorInfo_Male;
        public MagicArrayAvatorInfo                     m_AvatorInfo_Female;
        public uint                                     m_nVehicleID = 0;
        public List<string>                             m_flashyList;
        public float                                    m_nFreeChanceCD = 0;
        public bool                                     m_bHasMoneyCall = false;

        public float                                    Discount
        {
            get
            { 
                // Float division of m_nMoneyCountTen by ten times m_nMoneyCount: 900 and 100 give
                // 900 / 10.0 / 100 = 0.9. A zero m_nMoneyCount yields infinity or NaN rather than
                // an exception.
                return m_nMoneyCountTen / 10.0f / m_nMoneyCount; 
            }
        }

        public MagicType MagicType
        {
            // Keeps only the low byte of m_nIndex before the enum cast, so index 258 becomes 2.
            get { return (MagicType) ((byte) m_nIndex); }
        }


        /// <summary>
        /// Wire order: index, cost item list, two GetPerfixString texts, duration, money type and
        /// two int amounts, male then female appearance, vehicle ID, string list, float cooldown,
        /// then bool. Each part must stay in this order for the later reads to line up.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();

            // 消耗道具
            ushort usLen = DataIn.GetUShort();
            for (int iLoop = 0; iLoop < usLen; iLoop++)
            {
                var info = new MagicArrayCallItemInfo();
                info.DoDecode(DataIn);

                m_ListCallItemInfo.Add(info);
            }

            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_nDurationTime = DataIn.GetUInt();

            m_nMoneyType = DataIn.GetByte();
            m_nMoneyCount = DataIn.GetInt();
            m_nMoneyCountTen = DataIn.GetInt();

            // 男生形象构造
            m_AvatorInfo_Male = new MagicArrayAvatorInfo();
            m_AvatorInfo_Male.doDecode(DataIn);

            // 女生形象构造
            m_AvatorInfo_Female = new MagicArrayAvatorInfo();
            m_AvatorInfo_Female.doDecode(DataIn);

            // 坐骑 ID
            m_nVehicleID = DataIn.GetUInt();

            // 大礼光效
            m_flashyList = new List<string>();
            var len = DataIn.GetUShort();
            for (int idx = 0; idx < len; idx++)
            {
                m_flashyList.Add(DataIn.GetPerfixString());
            }

            // 免费召唤冷却时间
            m_nFreeChanceCD = DataIn.GetFloat();

            // 是否有召唤记录
            m_bHasMoneyCall = DataIn.GetBool();
        }
    }

    public class MagicArrayCallItemInfo
    {
        public uint          m_nItemType = 0;
        public int           m_nItemCount = 0;
        public int           m_nItemCountTen = 0;

        /// <summary>
        /// A uint item type followed by two int counts.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetInt();
            m_nItemCountTen = DataIn.GetInt();
        }
    }

    /// <summary>
    /// 魔法阵奖励
    /// </summary>
    public class MagicArrayRewardInfo
    {
        public bool              m_bIsSpecial = false;     // 是否是特殊奖励
        public byte              m_nRewardLev;             // 奖励等级
        public RewardItemElem    m_RewardItem = new RewardItemElem();

        /// <summary>
        /// A bool flag and a byte level, then the item decodes itself into the element created with
        /// this object.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_bIsSpecial = DataIn.GetBool();
            m_nRewardLev = DataIn.GetByte();
            m_RewardItem.doDecode(DataIn);
        }
    }

    /// <summary>
    /// 魔法阵兑换信息
    /// </summary>
    public class MagicArrayExchangeInfo
    {
        public ushort           m_nIndex = 0;
        public int              m_nLwCoinCount = 0;
        public RewardItemElem   m_ExchangeItem = new RewardItemElem();

        /// <summary>
        /// A ushort index and an int coin count, then the exchange item decodes itself.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nLwCoinCount = DataIn.GetInt();
            m_ExchangeItem.doDecode(DataIn);
        }
    }

    public class MagicArrayPreviewItem
    {
        public List<uint> m_listPreviewIds;
        public ushort m_nCount;
        public int m_nMatune;

        /// <summary>
        /// A ushort count of uint IDs, then a ushort count and an int; the ID list is rebuilt on
        /// each decode.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_listPreviewIds = new List<uint>();
            ushort itemNameLen = DataIn.GetUShort();
            for (int idIndex = 0; idIndex < itemNameLen; idIndex++)
            {
                m_listPreviewIds.Add(DataIn.GetUInt());
            }
            m_nCount = DataIn.GetUShort();
            m_nMatune = DataIn.GetInt();
        }
    }
}
