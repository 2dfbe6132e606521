/*
 * Every handler applies server updates either to the main player's item holder or to the static
 * ItemBagData, never both. MainRoleItem finds that holder through CommonLogicData on each message,
 * so updates that arrive before a main player exists are dropped, not queued. The collect and
 * brilliant counters are set only when the holder is a MainPlayerItem, while slot refreshes work
 * on any PlayerItem.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Itembag
{
    /// <summary>
    /// Takes the bag settings from the server into ItemBagData, and the changes to the main
    /// player's items into its PlayerItem.
    /// </summary>
    public class ItemBagLogic : BaseLogic
    {
        public ItemBagLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ItemBagLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ItemBagLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBagConfig, OnSyncBagConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshCollectCount, OnRefreshCollectCount);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshBrilliant, OnRefreshBrilliant);
        }

        private void OnRefreshCollectCount(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshCollectCount res = msg as GameMsg_S2C_RefreshCollectCount;
            // The as cast gives null for a PlayerItem of another subtype, and the count update is
            // then skipped.
            MainPlayerItem roleItem = MainRoleItem as MainPlayerItem;
            if (res != null && roleItem != null)
            {
                roleItem.CollectCount = res.m_CollectCount;
            }
        }

        private void OnRefreshBrilliant(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshBrilliant res = msg as GameMsg_S2C_RefreshBrilliant;
            MainPlayerItem roleItem = MainRoleItem as MainPlayerItem;
            if (res != null && roleItem != null)
            {
                roleItem.BrilliantCount = res.m_BrilliantCount;
            }
        }

        /// <summary>
        /// Read on every message rather than cached, so it follows a main player that is created or
        /// replaced after registration.
        /// </summary>
        private static PlayerItem MainRoleItem
        {
            get { return CommonLogicData.MainPlayer != null ? CommonLogicData.MainPlayer.RoleItem : null; }
        }

        private void OnRefreshItem(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshItem res = msg as GameMsg_S2C_RefreshItem;
            PlayerItem roleItem = MainRoleItem;
            if (res != null && roleItem != null)
            {
                // One message fills many slots of a single column; each key is a slot index passed
                // to RefreshItem with that column. Dictionary enumeration order is not defined, so
                // the slots are refreshed in no fixed order.
                foreach (KeyValuePair<ushort, CItemBase> pair in res.nDicItems)
                {
                    roleItem.RefreshItem(res.nColumn, pair.Key, pair.Value);
                }
            }
        }

        private void OnBatchRefreshItem(GameMsgBase msg)
        {
            GameMsg_S2C_BatchRefreshItem res = msg as GameMsg_S2C_BatchRefreshItem;
            PlayerItem roleItem = MainRoleItem;
            if (res != null && roleItem != null)
            {
                // Unlike OnRefreshItem, each entry carries its own column, so one batch can touch
                // several columns; entries are applied in list order.
                for (int i = 0; i < res.m_ListRefreshItemInfo.Count; i++)
                {
                    RefreshItemInfo info = res.m_ListRefreshItemInfo[i];
                    roleItem.RefreshItem(info.m_nColumn, info.m_nIndex, info.m_ItemBase);
                }
            }
        }

        private void OnSyncBagConfig(GameMsgBase msg)
        {
            // All five values are overwritten on each sync; nothing is merged with earlier
            // settings.
            GameMsg_S2C_SyncBagConfig config = msg as GameMsg_S2C_SyncBagConfig;
            if (config != null)
            {
                ItemBagData.m_BadgeCapacity = config.m_BadgeCapacity;
                ItemBagData.m_StorageCapacity = config.m_StorageCapacity;
                ItemBagData.mBagDescribe = config.mBagDescribe;
                ItemBagData.mAddStorageCapacityCurrencyType = config.mAddStorageCapacityCurrencyType;
                ItemBagData.mAddStorageCapacityCurrencyValue = config.mAddStorageCapacityCurrencyValue;
            }
        }
    }
}
