
/*
 * Int-backed goods slots GOODS_MIN_TYPE_0 to _3, bracketed by BEGIN -1 and MAX 4.
 */
namespace PrideLor.Client.Common
{
    public enum MALL_GOODS_TOTAL_MIN_TYPE
    {
        GOODS_MIN_TYPE_BEGIN = -1,
        GOODS_MIN_TYPE_0 = 0,
        GOODS_MIN_TYPE_1 = 1,
        GOODS_MIN_TYPE_2 = 2,
        GOODS_MIN_TYPE_3 = 3,
        GOODS_MIN_TYPE_MAX = 4
    }

}
