
/*
 * Two ushort-backed desire flags: CanDesire 0 and CanNotDesire 1.
 */
namespace PrideLor.Client.Common
{
    public enum GoodsDesireType : ushort
    {
        CanDesire,  
        CanNotDesire,   
    }
}
