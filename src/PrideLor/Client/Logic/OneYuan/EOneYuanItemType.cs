/*
 * Classifies one-yuan goods by kind, byte-sized, starting at eExp as 0.
 */
namespace PrideLor.Client.Logic.OneYuan
{
    public enum EOneYuanItemType : byte
    {
        eExp = 0,
        eBinCoin,
        eMoney,
        eItem,      //物品
        eCloths,
    };
}
