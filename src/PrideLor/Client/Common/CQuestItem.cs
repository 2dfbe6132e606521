namespace PrideLor.Client.Common
{
    /// <summary>
    /// An item a quest rewards: read as a uint item id, a ushort count and an int valid time
    /// (-1 for ever). m_IsVIP marks an item of the VIP reward.
    /// </summary>
    public class CQuestItem
    {
        public uint ItemID;
        public ushort QuantityRequired;
        public int ValidTime;
        public bool m_IsVIP;

        public void ReadDoc(ref XQFileStream xFs)
        {
            xFs.ReadUInt(ref ItemID);
            xFs.ReadUShort(ref QuantityRequired);
            xFs.ReadInt(ref ValidTime);
        }
    }
}
