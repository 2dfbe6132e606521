
/*
 * Byte-sized top-level item classes numbered 0 to 4, with None at 0. MaxNumber 5 is one past the
 * last class.
 */
namespace PrideLor.Client.Common
{
    public enum ItemClass_Type : byte
    {
        ItemClassType_None = 0,                     //无
        ItemClassType_Equip = 1,                   //装备
        ItemClassType_Expendable = 2,         //消耗品
        ItemClassType_Numerical = 3,            //数值
        ItemClassType_Other = 4,                   //其他
        ItemClassType_MaxNumber = 5,          //最大值
    }
}
