using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Itembag
{
    /// <summary>
    /// Takes the bag settings from the server into ItemBagData.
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
        }

        private void OnSyncBagConfig(GameMsgBase msg)
        {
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
