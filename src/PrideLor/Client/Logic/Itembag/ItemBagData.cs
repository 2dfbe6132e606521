namespace PrideLor.Client.Logic.Itembag
{
    /// <summary>
    /// The bag settings the server sends with MSG_S2C_SyncBagConfig, and the list of slots whose
    /// items are still new.
    /// </summary>
    public class ItemBagData
    {
        public static ItembagNewItem mItemBagNewItem = new ItembagNewItem();

        public static int m_BadgeCapacity = 0;
        public static int m_StorageCapacity = 0;
        public static string mBagDescribe = string.Empty;
        public static int mAddStorageCapacityCurrencyType = 0;
        public static int mAddStorageCapacityCurrencyValue = 0;
    }
}
