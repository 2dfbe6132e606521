/*
 * Defines the message bodies for bag operations: moving items between slots, enlarging storage,
 * syncing bag settings, storage and merge notices, guide completion, collect and brilliant
 * counters, serialized item data, bag arranging and skin sync. Client-to-server classes override
 * doEncode to write their fields into a NetWriteBuffer. Server-to-client classes override doDecode
 * to read their fields back from a NetReadBuffer in a fixed order, and offer a static CreateMsg
 * that returns a fresh, empty instance to decode into. Each class hands its GameMsgType to the
 * base constructor, and MoveItemInfo is the slot record shared by the move request and its success
 * reply.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Item
{
    #region GameMsg_C2S_MoveItem
    /// <summary>
    /// Slot address used by both the move request and the success reply. doEncode and doDecode both
    /// use column then index, so a record written in this layout is read back with the same values.
    /// </summary>
    public class MoveItemInfo
    {
        public UInt16 mColumn;//要移动的背包栏位
        public UInt16 mIndex;//要移动的背包位置

        public MoveItemInfo()
        {

        }


        /// <summary>
        /// Column must be written before index. The success reply decodes the same layout, so
        /// changing the order here breaks both directions.
        /// </summary>
        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(mColumn);
            DataOut.PutUShort(mIndex);
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            mColumn = DataIn.GetUShort();
            mIndex = DataIn.GetUShort();
        }
    }
    public class GameMsg_C2S_MoveItem : GameMsgBase
    {
        /// <summary>
        /// Items to move, in the order they will be written. The list is created with the message
        /// and filled by the caller before encoding.
        /// </summary>
        public List<MoveItemInfo> mListMoveItemInfo = new List<MoveItemInfo>();


        public GameMsg_C2S_MoveItem() : base(GameMsgType.MSG_C2S_MoveItem)
        {
        }


        /// <summary>
        /// Writes a ushort count followed by each record. The loop runs to the ushort value rather
        /// than the list size, so the header and the records written always agree. For example, two
        /// moves give a count of 2, then column and index of the first, then column and index of
        /// the second.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            UInt16 Count = (UInt16)mListMoveItemInfo.Count;
            DataOut.PutUShort(Count);
            for (int i = 0; i < Count; i++)
            {
                mListMoveItemInfo[i].doEncode(DataOut);
            }
            return true;
        }
    }
    #endregion

    #region GameMsg_S2C_MoveItemFail
    /// <summary>
    /// Failure reply for a move, read as two ints: the error code first, then the free slot count.
    /// </summary>
    public class GameMsg_S2C_MoveItemFail : GameMsgBase
    {

        public int m_ErrorCode;
        public int m_LeftCapacity;  //剩余空位

        public GameMsg_S2C_MoveItemFail() : base(GameMsgType.MSG_S2C_MoveItemFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetInt();
            m_LeftCapacity = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MoveItemFail();
        }
    }
    #endregion

    #region GameMsg_S2C_MoveItemSuccess
    public class GameMsg_S2C_MoveItemSuccess : GameMsgBase
    {
        /// <summary>
        /// Destination slots reported by the server, appended by doDecode in the order they arrive.
        /// </summary>
        public List<MoveItemInfo> mListMoveItemDestInfo = new List<MoveItemInfo>();

        public GameMsg_S2C_MoveItemSuccess() : base(GameMsgType.MSG_S2C_MoveItemSuccess)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A count of zero leaves the list empty. Any other value reads that many column/index
            // pairs back to back.
            UInt16 Count = DataIn.GetUShort();
            for (int i = 0; i < Count; i++)
            {
                MoveItemInfo data = new MoveItemInfo();
                data.doDecode(DataIn);
                mListMoveItemDestInfo.Add(data);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MoveItemSuccess();
        }
    }
    #endregion

    #region GameMsg_C2S_AddStorageCapacity
    /// <summary>
    /// Request with no body. Sending the message type alone asks for more storage.
    /// </summary>
    public class GameMsg_C2S_AddStorageCapacity : GameMsgBase
    {
        public GameMsg_C2S_AddStorageCapacity() : base(GameMsgType.MSG_C2S_AddStorageCapacity)
        {
        }

        /// <summary>
        /// Writes nothing and reports success, so the message carries only its type.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    #endregion

    #region GameMsg_S2C_AddStorageFail
    /// <summary>
    /// Failure reply for enlarging storage, holding a single int error code.
    /// </summary>
    public class GameMsg_S2C_AddStorageFail : GameMsgBase
    {

        public int m_ErrorCode;
        public GameMsg_S2C_AddStorageFail() : base(GameMsgType.MSG_S2C_AddStorageFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddStorageFail();
        }

    }
    #endregion

    #region GameMsg_S2C_AddStorageSuccess
    /// <summary>
    /// Success reply holding the storage capacity as a single int.
    /// </summary>
    public class GameMsg_S2C_AddStorageSuccess : GameMsgBase
    {

        public int mStorgeCapacity;
        public GameMsg_S2C_AddStorageSuccess() : base(GameMsgType.MSG_S2C_AddStorageSuccess)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mStorgeCapacity = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddStorageSuccess();
        }
    }
    #endregion

    #region GameMsg_S2C_SyncBagConfig
    /// <summary>
    /// Bag settings from the server: two capacities, a description text, and the currency type and
    /// amount for enlarging storage.
    /// </summary>
    public class GameMsg_S2C_SyncBagConfig : GameMsgBase
    {
        public int m_BadgeCapacity;

        public int m_StorageCapacity;
        public string mBagDescribe;
        public int mAddStorageCapacityCurrencyType;
        public int mAddStorageCapacityCurrencyValue;

        public GameMsg_S2C_SyncBagConfig() : base(GameMsgType.MSG_S2C_SyncBagConfig)
        {
        }

        /// <summary>
        /// The order is fixed: two ints, a UTF-8 string, then two ints. Reading any field out of
        /// turn shifts every later one, because the string's length decides where the currency
        /// fields begin.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BadgeCapacity = DataIn.GetInt();
            m_StorageCapacity = DataIn.GetInt();

            mBagDescribe = DataIn.GetUTF8String();
            mAddStorageCapacityCurrencyType = DataIn.GetInt();
            mAddStorageCapacityCurrencyValue = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncBagConfig();
        }
    }
    #endregion

    #region GameMsg_S2C_NoticeStorageItemUsed
    public class GameMsg_S2C_NoticeStorageItemUsed : GameMsgBase
    {
        /// <summary>
        /// Items the server reports as used from storage, appended in the order received.
        /// </summary>
        public List<RewardItemElem> mListUsedItem = new List<RewardItemElem>();
        public GameMsg_S2C_NoticeStorageItemUsed() : base(GameMsgType.MSG_S2C_NoticeStorageItemUsed)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each entry is decoded by RewardItemElem from the same buffer. Where the loop ends in
            // the buffer therefore depends on how much each element reads.
            UInt16 Count = DataIn.GetUShort();
            for (int i = 0; i < Count; i++)
            {
                RewardItemElem data = new RewardItemElem();
                data.doDecode(DataIn);
                mListUsedItem.Add(data);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeStorageItemUsed();
        }
    }
    #endregion

    #region GameMsg_S2C_NoticeMergeToStorage
    /// <summary>
    /// Notice naming a single item type as a uint.
    /// </summary>
    public class GameMsg_S2C_NoticeMergeToStorage : GameMsgBase
    {

        public uint mItemType;
        public GameMsg_S2C_NoticeMergeToStorage() : base(GameMsgType.MSG_S2C_NoticeMergeToStorage)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mItemType = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeMergeToStorage();
        }
    }
    #endregion

    #region GameMsg_C2S_RequestGuideFinish
    public class GameMsg_C2S_RequestGuideFinish : GameMsgBase
    {
        public uint mGuideType;
        public GameMsg_C2S_RequestGuideFinish() : base(GameMsgType.MSG_C2S_RequestGuideFinish)
        {

        }

        /// <summary>
        /// The body is the guide type as a single uint.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mGuideType);
            return true;
        }
    }
    #endregion

    #region GameMsg_S2C_RequestGuideFinishResult
    /// <summary>
    /// Reply to the guide request, carrying one uint of guide data.
    /// </summary>
    public class GameMsg_S2C_RequestGuideFinishResult : GameMsgBase
    {
        public uint mGuideData;
        public GameMsg_S2C_RequestGuideFinishResult() : base(GameMsgType.MSG_S2C_RequestGuideFinishResult)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mGuideData = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestGuideFinishResult();
        }
    }
    #endregion

    #region GameMsg_S2C_RefreshCollectCount
    /// <summary>
    /// Carries the new collect count as a single uint.
    /// </summary>
    public class GameMsg_S2C_RefreshCollectCount : GameMsgBase
    {
        public uint m_CollectCount;
        public GameMsg_S2C_RefreshCollectCount() : base(GameMsgType.MSG_S2C_RefreshCollectCount)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CollectCount = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshCollectCount();
        }

    }
    #endregion

    #region GameMsg_S2C_RefreshBrilliant
    /// <summary>
    /// Carries the new brilliant count as a single uint.
    /// </summary>
    public class GameMsg_S2C_RefreshBrilliant : GameMsgBase
    {
        public uint m_BrilliantCount;
        public GameMsg_S2C_RefreshBrilliant() : base(GameMsgType.MSG_S2C_RefreshBrilliant)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BrilliantCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshBrilliant();
        }
    }
    #endregion

    #region GameMsg_S2C_SerializeItemInfo


    /// <summary>
    /// One chunk of serialized item data. m_IsEnd tells whether more chunks follow this one.
    /// </summary>
    public class GameMsg_S2C_SerializeItemInfo : GameMsgBase
    {
        public bool m_IsEnd;
        public byte[] m_BuffData;
        public GameMsg_S2C_SerializeItemInfo()
            : base(GameMsgType.MSG_S2C_SerializeItemInfo)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The end flag is read before the length, so the flag occupies the front of the body.
            this.m_IsEnd = DataIn.GetBool();
            // The length is a ushort, so one chunk holds at most 65535 bytes.
            ushort byteCount = DataIn.GetUShort();
            // A length of 0 gives an empty array rather than null.
            m_BuffData = new byte[byteCount];
            for (int i = 0; i < byteCount; ++i)
            {
                m_BuffData[i] = DataIn.GetByte();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SerializeItemInfo();
        }
    }
    #endregion

    #region GameMsg_C2S_NeedArrangeBagItem
    /// <summary>
    /// Request with no body asking the server to arrange the bag. Unlike the other requests here,
    /// it also has a CreateMsg factory.
    /// </summary>
    public class GameMsg_C2S_NeedArrangeBagItem : GameMsgBase
    {
        public GameMsg_C2S_NeedArrangeBagItem()
            : base(GameMsgType.MSG_C2S_NeedArrangeBagItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_NeedArrangeBagItem();
        }
    }
    #endregion

    #region GameMsg_S2C_SyncCandyResult
    /// <summary>
    /// Carries the skin ID for the player's own candy result.
    /// </summary>
    public class GameMsg_S2C_SyncCandyResult : GameMsgBase
    {
        public uint skinID;
        public GameMsg_S2C_SyncCandyResult() : base(GameMsgType.MSG_S2C_SyncCandyResult)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            skinID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCandyResult();
        }
    }
    #endregion

    #region GameMsg_S2C_SyncCandyResultToOthers
    public class GameMsg_S2C_SyncCandyResultToOthers : GameMsgBase
    {
        /// <summary>
        /// Role the skin applies to. It is read before skinID, and swapping the two reads would put
        /// the skin on the wrong role.
        /// </summary>
        public uint roleID;
        public uint skinID;
        public GameMsg_S2C_SyncCandyResultToOthers() : base(GameMsgType.MSG_S2C_SyncCandyResultToOthers)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            roleID = DataIn.GetUInt();
            skinID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCandyResultToOthers();
        }
    }
    #endregion
}
