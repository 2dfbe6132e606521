/*
 * Decodes reward, currency and outfit records from a NetReadBuffer, reading fields strictly in
 * wire order, so each decoder must match the sender's layout field for field. RewardItemElem is
 * the shared unit: an item ID, a count and a Matune value, reused inside RewardItemOrMoney,
 * RewardItem and RewardItemWithCurrency. RewardItem holds a list of elements plus two money totals
 * and can merge other rewards into itself. RewardItemAndMoney extends it with a medal, a reward
 * type and per-type numerical rewards, and offers other decoders for other layouts. Pos2Cloth is
 * the one type here that also encodes, mapping each cloth slot to an item ID.
 */
using PrideLor.Client.Common;
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// 消费货币数值类型
    /// </summary>
    public class RewardItemOrMoney
    {
        /// <summary>
        /// Decoded before m_nMoney; RewardItemAndMoney.doDecode_ItemOrMoney reads the same layout.
        /// </summary>
        public Int32 m_nBindMCoin = 0;
        public Int32 m_nMoney = 0;
        public RewardItemElem m_RewardItem = null;

        /// <summary>
        /// Reads bind coin, money, then exactly one RewardItemElem, which replaces any element from
        /// an earlier decode.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nBindMCoin = DataIn.GetInt();
            m_nMoney = DataIn.GetInt();
            m_RewardItem = new RewardItemElem();
            m_RewardItem.doDecode(DataIn);
        }
    }

    /// <summary>
    /// 奖励物品
    /// </summary>
    public class RewardItemElem : IItemBriefInfo, IDoDecode
    {
        public UInt32 m_nItemID = 0;
        public UInt16 m_nCount = 0;
        public Int32 m_nMatune = 0;

        public UInt32 ItemId
        {
            get { return m_nItemID; }
        }

        public UInt16 Count
        {
            get { return m_nCount; }
        }

        public Int32 Matune
        {
            get { return m_nMatune; }
        }

        /// <summary>
        /// Reads a uint item ID, a ushort count and an int Matune in that order; every list decoder
        /// below calls this once per element.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            m_nMatune = DataIn.GetInt();
        }
    }

    /// <summary>
    /// 玩家的物品奖励
    /// </summary>
    public class RewardItem : IRewardBase, IDoDecode
    {
        //奖励卡牌框
        public List<ICardFrameItemInfo> m_nListCardID;

        /// <summary>
        /// Starts empty so doDecode can append without a null check; AddReward recreates it if it
        /// has been set to null.
        /// </summary>
        public List<RewardItemElem> m_ListRewardItems = new List<RewardItemElem>();

        public Int32 m_nMoney = 0;          //钱
        public Int32 m_nBindMoney = 0;      //绑定钱

        /// <summary>
        /// Builds a new list on each call, so callers can change the result without touching
        /// m_ListRewardItems; a null list gives an empty result.
        /// </summary>
        public IList<IItemBriefInfo> RewardItems
        {
            get
            {
                IList<IItemBriefInfo> items = new List<IItemBriefInfo>();
                if (null != m_ListRewardItems)
                {
                    for (int i = 0; i < m_ListRewardItems.Count; ++i)
                    {
                        items.Add(m_ListRewardItems[i]);
                    }
                }

                return items;
            }
        }

        public Int32 Money { get { return m_nMoney; } }
        public Int32 BindMoney { get { return m_nBindMoney; } }

        /// <summary>
        /// Layout is a ushort count N, then N elements, then money and bind money. Elements are
        /// appended, so decoding twice into one instance keeps the first batch as well.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            UInt16 nSize = DataIn.GetUShort();
            for (Int32 i = 0; i < nSize; i++)
            {
                RewardItemElem msgItem = new RewardItemElem();
                msgItem.doDecode(DataIn);
                m_ListRewardItems.Add(msgItem);
            }
            m_nMoney = DataIn.GetInt();
            m_nBindMoney = DataIn.GetInt();
        }

        /// <summary>
        /// Sums both money totals and appends the other reward's elements as the same objects, not
        /// copies; card frames are not merged. For example, 10 money plus 5 gives 15.
        /// </summary>
        public void AddReward(RewardItem item)
        {
            m_nMoney += item.m_nMoney;
            m_nBindMoney += item.m_nBindMoney;
            if (m_ListRewardItems == null)
                m_ListRewardItems = new List<RewardItemElem>();
            if (item.m_ListRewardItems != null)
            {
                m_ListRewardItems.AddRange(item.m_ListRewardItems);
            }
        }

        /// <summary>
        /// The card frame list starts null and is created on the first add.
        /// </summary>
        public void AddCardFrame(ICardFrameItemInfo info)
        {
            if (null == m_nListCardID)
            {
                m_nListCardID = new List<ICardFrameItemInfo>();
            }
            m_nListCardID.Add(info);
        }
    }

    public class RewardItemAndMoney : RewardItem
    {
        public int m_nMedalID;
        public byte m_nRewardType;
        public Dictionary<ItemNumerical_Type, int> m_DicNumericalReward = new Dictionary<ItemNumerical_Type, int>();

        /// <summary>
        /// Non-empty if it has any numerical entry, any item element, a nonzero medal ID or any
        /// card frame; Money and BindMoney are not consulted.
        /// </summary>
        public bool IsEmpty()
        {
            if(m_DicNumericalReward.Count != 0)
                return false;
            if (m_ListRewardItems.Count != 0)
                return false;
            if (m_nMedalID != 0)
                return false;
            if (m_nListCardID != null && m_nListCardID.Count != 0)
                return false;
            return true;
        }

        public void AddNumericalReward(ItemNumerical_Type rewardType, Int32 nValue)
        {
            // Assigning through the indexer means a second value for the same type replaces the
            // first instead of adding to it.
            m_DicNumericalReward[rewardType] = nValue;
        }

        public void ClearNumericalReward()
        {
            m_DicNumericalReward.Clear();
        }

        /// <summary>
        /// Same layout as RewardItem plus one trailing byte for the reward type.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_nRewardType = DataIn.GetByte();
        }

        /// <summary>
        /// Reads bind money before money and appends a single element, with no count prefix.
        /// </summary>
        public void doDecode_ItemOrMoney(NetReadBuffer DataIn)
        {
            //现金币数
            m_nBindMoney = DataIn.GetInt();
            //代币数
            m_nMoney = DataIn.GetInt();
            //奖励物品
            RewardItemElem msgItem = new RewardItemElem();
            msgItem.doDecode(DataIn);
            m_ListRewardItems.Add(msgItem);
        }

        /// <summary>
        /// Reads money before bind money, then a counted list that replaces the current one rather
        /// than appending.
        /// </summary>
        public void doDecode_NoneVIP(NetReadBuffer DataIn)
        {
            //代币
            m_nMoney = DataIn.GetInt();
            //现金币
            m_nBindMoney = DataIn.GetInt();
            //物品
            UInt16 nSize = DataIn.GetUShort();
            m_ListRewardItems = new List<RewardItemElem>();
            for (Int32 i = 0; i < nSize; i++)
            {
                RewardItemElem msgItem = new RewardItemElem();
                msgItem.doDecode(DataIn);
                m_ListRewardItems.Add(msgItem);
            }
            //奖励类型 0:普通, 1:VIP额外 2: VIP多倍 3:每日首次双倍
            //非VIP奖励，为0
            m_nRewardType = 0;
        }
    }

    public class Pos2Cloth
    {
        public Dictionary<ItemCloth_Type, UInt32> m_ClothDic;

        public void DoDecode(NetReadBuffer DataIn)
        {
            // A fresh dictionary per call, so entries from an earlier decode are discarded.
            m_ClothDic = new Dictionary<ItemCloth_Type, uint>();
            UInt16 ClothCount = DataIn.GetUShort();
            ItemCloth_Type kType = ItemCloth_Type.ItemCloth_Type_Begin;
            UInt32 nItemId = 0;

            for (UInt16 i = 0; i < ClothCount; i++)
            {
                kType = (ItemCloth_Type)DataIn.GetByte();
                nItemId = DataIn.GetUInt();
                // When a slot appears twice, the first item ID is kept; later pairs are still read
                // so the buffer stays aligned.
                if (!m_ClothDic.ContainsKey(kType))
                {
                    m_ClothDic.Add(kType, nItemId);
                }
            }
        }

        public void DoEncode(NetWriteBuffer DataOut)
        {
            // A null map is written as a zero count, which DoDecode reads back as an empty map.
            if (m_ClothDic == null)
            {
                DataOut.PutUShort(0);
            }
            else
            {
                // Keys are copied into a list so they can be indexed; each entry is written as a
                // byte slot then a uint ID, the order DoDecode reads.
                List<ItemCloth_Type> list = new List<ItemCloth_Type>(m_ClothDic.Keys);
                UInt16 nCount = (UInt16)list.Count;
                DataOut.PutUShort(nCount);
                ItemCloth_Type key = ItemCloth_Type.ItemCloth_Type_Begin;
                for (int i = 0; i < nCount; i++)
                {
                    key = list[i];
                    DataOut.PutByte((byte)key);
                    DataOut.PutUInt(m_ClothDic[key]);
                }
            }
        }
    }

    /// <summary>
    /// 玩家的物品奖励
    /// </summary>
    public class RewardItemWithCurrency
    {
        public List<RewardItemElem> m_listRewardItems;

        private byte m_nCurrencyType;
        private int m_nCurrencyValue;
        public byte CurrencyType { get { return m_nCurrencyType; } }
        public int CurrencyValue { 
            get { return m_nCurrencyValue; } 
            set { m_nCurrencyValue = value; }
        }

        public virtual void doDecode(NetReadBuffer DataIn)
        {
            // Replaces the list on each decode; the currency byte and int follow the counted
            // elements.
            m_listRewardItems = new List<RewardItemElem>();
            RewardItemElem msgItem = null;
            UInt16 nSize = DataIn.GetUShort();
            for (Int32 i = 0; i < nSize; i++)
            {
                msgItem = new RewardItemElem();
                msgItem.doDecode(DataIn);
                m_listRewardItems.Add(msgItem);
            }

            m_nCurrencyType = DataIn.GetByte();
            m_nCurrencyValue = DataIn.GetInt();
        }
    }
}
