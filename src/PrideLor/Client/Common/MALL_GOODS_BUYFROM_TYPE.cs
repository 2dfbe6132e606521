
/*
 * Int-backed purchase sources numbered 0 to 4. BEGIN -1 and MAX 5 bracket the range, so valid
 * values lie strictly between them.
 */
namespace PrideLor.Client.Common
{
    public enum MALL_GOODS_BUYFROM_TYPE
    {
        GOODS_BUYFROM_TYPE_BEGIN = -1,
        GOODS_BUYFROM_TYPE_SHOPCART = 0,
        GOODS_BUYFROM_TYPE_SAVEMOULD = 1,
        GOODS_BUYFROM_TYPE_QUICKBILL = 2,
        GOODS_BUYFROM_TYPE_QUICKBILLANDUSED = 3,
        GOODS_BUYFROM_TYPE_SAVECHILDMOULD = 4,
        GOODS_BUYFROM_TYPE_MAX = 5
    }

}
