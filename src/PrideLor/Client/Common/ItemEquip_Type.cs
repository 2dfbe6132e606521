
/*
 * Byte-sized equipment kinds: None 0 and kinds 1 to 4. MaxNumber 5 is one past the last.
 */
namespace PrideLor.Client.Common
{
    public enum ItemEquip_Type : byte
    {
        ItemEquipType_None = 0,                 //无
        ItemEquipType_Cloth = 1,               //物品类型是衣服
        ItemEquipType_Badge = 2,               //物品类型是徽章
        ItemEquipType_Vehicle = 3,        //物品类型是载具
        ItemEquipType_Child = 4,             //物品类型是卡仔
        ItemEquipType_MaxNumber = 5,    //最大值
    }
}
