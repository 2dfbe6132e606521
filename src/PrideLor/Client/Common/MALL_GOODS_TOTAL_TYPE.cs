
/*
 * Int-backed mall goods categories ALL 0 to CHILD 5. BEGIN -1 and MAX 6 bracket the valid range.
 */
namespace PrideLor.Client.Common
{
    public enum MALL_GOODS_TOTAL_TYPE
    {
        GOODS_TYPE_BEGIN = -1,
        GOODS_TYPE_ALL = 0,
        GOODS_TYPE_HOT = 1,
        GOODS_TYPE_CLOTH = 2,
        GOODS_TYPE_EXPENDABLE = 3,
        GOODS_TYPE_BADGE = 4,
        GOODS_TYPE_CHILD = 5,
        GOODS_TYPE_MAX = 6
    }

}
