/*
 * Decodes server notices about the player and items: a changed value, level, experience and
 * function id, room heat, simulated and real box contents, exchange results, and raw item binary
 * data. Each class reads its fields from a NetReadBuffer in a fixed order and returns false
 * without reading when no buffer is passed. Item entries are decoded by RewardItemElem from the
 * same buffer, so each entry must consume exactly its own bytes for the fields after it to line
 * up. EqualizeInfo is the per-entry record of the exchange result.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;


namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_RefreshChange : GameMsgBase
    {
        public uint nChange;     // 改变值
        public GameMsg_S2C_RefreshChange()
            : base(GameMsgType.MSG_S2C_RefreshChange)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nChange = DataIn.GetUInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshChange();
        }
    }

    /// <summary>
    /// 刷新等级
    /// </summary>
    public class GameMsg_S2C_RefreshLevel : GameMsgBase
    {
        public ushort nLevel;   // 等级
        public uint nExp;       // 经验
        public int nFunID;      // 功能ID
        public GameMsg_S2C_RefreshLevel()
            : base(GameMsgType.MSG_S2C_RefreshLevel)
        {
        }

        /// <summary>
        /// The order is fixed: ushort level, uint experience, int function id.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nLevel = DataIn.GetUShort();
                nExp = DataIn.GetUInt();
                nFunID = DataIn.GetInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshLevel();
        }
    }

    /// <summary>
    /// 刷新当前房间热度
    /// </summary>
    public class GameMsg_S2C_RefreshHot : GameMsgBase
    {
        public uint m_nHot;

        public GameMsg_S2C_RefreshHot()
            : base(GameMsgType.MSG_S2C_RefreshHot)
        {
            // Starts at 0, so a message that is never decoded reports zero heat.
            m_nHot = 0;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshHot();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_nHot = DataIn.GetUInt();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 服务器返回开宝箱物品列表
    /// </summary>
    public class GameMsg_S2C_SimulateBoxItem : GameMsgBase
    {
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SimulateBoxItem();
        }

        /// <summary>
        /// Parallel to m_ItemCount: the element at position i in this list goes with the count at
        /// position i in the other.
        /// </summary>
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();
        public List<uint> m_ItemCount = new List<uint>();

        public GameMsg_S2C_SimulateBoxItem()
            : base(GameMsgType.MSG_S2C_SimulateBoxItem)
        {
        }

        /// <summary>
        /// Each entry is a RewardItemElem followed directly by its uint count. Both lists therefore
        /// grow together, and a count of 3 yields three elements and three counts.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                ushort Count = DataIn.GetUShort();
                while (Count > 0)
                {
                    RewardItemElem elem = new RewardItemElem();
                    elem.doDecode(DataIn);
                    m_ItemList.Add(elem);

                    uint ItemCount = DataIn.GetUInt();
                    m_ItemCount.Add(ItemCount);

                    Count--;
                }
                return true;
            }
            return false;
        }



    };

    /// <summary>
    /// One exchange entry: a money type, an amount, the reward item, then the compensation item.
    /// </summary>
    public class EqualizeInfo
    {
        public ItemNumerical_Type m_eMoneyType;   
        public uint m_nValue;   
        public RewardItemElem m_rewardItem;
        public RewardItemElem m_compensate;

        public EqualizeInfo()
        {
            
        }
        public void doDecode(NetReadBuffer DataIn)
        {
            // The money type is read as a single byte and cast to ItemNumerical_Type.
            m_eMoneyType = (ItemNumerical_Type)DataIn.GetByte();
            m_nValue = DataIn.GetUInt();
            m_rewardItem = new RewardItemElem();
            m_rewardItem.doDecode(DataIn);
            m_compensate = new RewardItemElem();
            m_compensate.doDecode(DataIn);
        }
    }


    public class GameMSG_S2C_EqualizeResult : GameMsgBase
    {
        /// <summary>
        /// Stays null until doDecode reads a nonzero count, so a zero-count reply leaves it null
        /// instead of empty.
        /// </summary>
        public List<EqualizeInfo> m_ExchangeItemList;

        public GameMSG_S2C_EqualizeResult()
            : base(GameMsgType.MSG_S2G_EqualizeResult)
        {
           
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_EqualizeResult();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                ushort needCount = DataIn.GetUShort();
                // The list is allocated only for a nonzero count. With a count of zero the loop
                // below runs no times, so Add is never reached on the null list.
                if (needCount != 0)
                {
                    m_ExchangeItemList = new List<EqualizeInfo>();
                }
                for(int i = 0; i < needCount; ++i)
                {
                    EqualizeInfo info = new EqualizeInfo();
                    info.doDecode(DataIn);

                    m_ExchangeItemList.Add(info);
                }

                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 开宝箱物品列表
    /// </summary>
    public class GameMSG_S2C_OpenBoxResult : GameMsgBase
    {
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();
        public int m_Count;
        public uint m_typeID;

        public GameMSG_S2C_OpenBoxResult()
            : base(GameMsgType.MSG_S2C_OpenBoxResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OpenBoxResult();
        }

        /// <summary>
        /// Reads an int count and a uint type ID before the ushort item count, then that many
        /// reward elements.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_Count = DataIn.GetInt();
                m_typeID = DataIn.GetUInt();
                ushort ItemCount = DataIn.GetUShort();
                while (ItemCount > 0)
                {
                    RewardItemElem elem = new RewardItemElem();
                    elem.doDecode(DataIn);
                    m_ItemList.Add(elem);
                    ItemCount--;
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 开百宝箱物品列表
    /// </summary>
    public class GameMSG_S2C_OpenPackageResult : GameMsgBase
    {
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();
        public int m_Count;
        public uint m_typeID;
        public int m_Money;
        public int m_BindMCoin;

        public GameMSG_S2C_OpenPackageResult()
            : base(GameMsgType.MSG_S2C_OpenPackageResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OpenPackageResult();
        }

        /// <summary>
        /// Reads four header fields in order (int count, uint type ID, int money, int bound coin),
        /// then a ushort count of reward elements.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_Count = DataIn.GetInt();
                m_typeID = DataIn.GetUInt();
                m_Money = DataIn.GetInt();
                m_BindMCoin = DataIn.GetInt();
                ushort itemCount = DataIn.GetUShort();
                while (itemCount > 0)
                {
                    RewardItemElem elem = new RewardItemElem();
                    elem.doDecode(DataIn);
                    m_ItemList.Add(elem);
                    itemCount--;
                }
                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// 同步物品的二进制数据
    /// </summary>
    public class GameMsg_S2C_SynExtendItemBinData : GameMsgBase
    {
        public ushort m_nBinDataSize;
        public byte[] m_szExtendItemBinData;

        public GameMsg_S2C_SynExtendItemBinData()
            : base(GameMsgType.MSG_S2C_SynExtendItemBinData)
        {
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SynExtendItemBinData();
        }

        /// <summary>
        /// The whole array comes from a single GetFixLenBytes call on the buffer.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_szExtendItemBinData = DataIn.GetFixLenBytes();
                return true;
            }

            return false;
        }
    }

}
