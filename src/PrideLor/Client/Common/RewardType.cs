
/*
 * Byte-sized reward tier, NoneVip 0 and Vip 1, so the default is NoneVip.
 */
namespace PrideLor.Client.Common
{
    public enum RewardType : byte
    {
        NoneVip,	//非Vip
        Vip,	//Vip
    }
}
