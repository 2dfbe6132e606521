using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// One rewarded or required item: its type id, the count and the valid time, where -1 means
    /// for ever. Read as a uint, a ushort and an int.
    /// </summary>
    public class CItemReward : IItemBriefInfo
    {
        public uint ItemId { get; set; }
        public ushort Count { get; set; }
        public int Matune { get; set; }

        public bool Load(XQFileStream file)
        {
            ItemId = file.ReadUInt();
            Count = file.ReadUShort();
            Matune = file.ReadInt();
            return true;
        }
    }
}
