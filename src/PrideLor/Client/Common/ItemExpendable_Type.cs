
/*
 * Byte-sized consumable item kinds with explicit numbers, from None 0 to JackpotBox 14 and Child
 * 15.
 */
namespace PrideLor.Client.Common
{
    public enum ItemExpendable_Type : byte
    {
        ItemExpendableType_None = 0,         //无
        ItemExpendableType_Function = 1,        //物品类型是功能消耗品
        ItemExpendableType_Social = 2,         //物品类型是社交消耗品
        ItemExpendableType_Addition = 3,        //物品类型是性能消耗品
        ItemExpendableType_Packet = 4,         //物品类型是礼包
        ItemExpendableType_Box = 5,         //物品类型是宝箱
        ItemExpendableType_Transform = 6,   //物品类型是Transform
        ItemExpendableType_DynamicBox = 7,  //物品类型是动态宝箱
        /// <summary>
        /// Values 8 and 9 are unused, because the numbering jumps from DynamicBox 7 to Seal 10.
        /// </summary>
        ItemExpendableType_Seal = 10,   //物品类型是封印
        ItemExpendableType_AutoUse = 11,   //物品类型是自动使用
        ItemExpendableType_ChangeColorCandy = 12,   //物品类型是变色糖果
        ItemExpendableType_HorseRaceLamp = 13,   //物品类型跑马灯
        ItemExpendableType_JackpotBox = 14,         //物品类型是奖池宝箱
        ItemExpendableType_Child=15,   //卡仔 
        /// <summary>
        /// MaxNumber 16 is one past the highest kind, not a count, because 8 and 9 are skipped.
        /// </summary>
        ItemExpendableType_MaxNumber = 16, //最大值
    }
}
