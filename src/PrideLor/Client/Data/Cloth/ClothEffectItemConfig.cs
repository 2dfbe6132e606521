namespace PrideLor.Client.Data.Cloth
{
    /// <summary>
    /// One material a cloth-effect level-up needs: the item, how many, and the valid time of the
    /// item given.
    /// </summary>
    public class ClothEffectItemConfig
    {
        public uint ItemID;
        public ushort ItemCount;
        public int ValidTime;
    }
}
