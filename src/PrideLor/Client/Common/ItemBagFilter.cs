
/*
 * Byte-sized bag filters: ALL 0, eleven item kinds 1 through 11, and Max 12.
 */
namespace PrideLor.Client.Common
{
    public enum ItemBagFilter : byte
    {
        ALL = 0,
        HAIR,
        JACKET,
        PANT,
        SHOES,
        PROPS,
        BADGE,
        HANDWING,
        WEDDINGRING,
        OTHER,
        VEHICLE,
        TATTOO,    
        Max,
    }
}
