
/*
 * Byte-sized badge kinds that start at 1, so 0 is unused; Max is 7.
 */
namespace PrideLor.Client.Common
{
    public enum ItemBadge_Type : byte
    {
        ItemBadge_Type_WeddingRing = 1,
        ItemBadge_Type_SpecialRing,
        ItemBadge_Type_VIPBadge,                //VIP徽章
        ItemBadge_Type_ShowEffect,         //一集效果
        ItemBadge_Type_ExpEffect,             //经验效果
        ItemBadge_Type_CardDesign,          //卡片样式
        Max,
        /// <summary>
        /// BadgeState_Left 8 and BadgeState_Right 9 lie past Max, outside the badge kind range.
        /// </summary>
        BadgeState_Left,
        BadgeState_Right,
    };
}
