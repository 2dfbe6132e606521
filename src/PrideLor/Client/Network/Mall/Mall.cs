/*
 * Purchase result codes for the mall, and a read-only price contract with three unsigned price
 * fields.
 */
namespace PrideLor.Client.Network.Mall
{
    public enum MallReturnType : byte
    {
        /// <summary>
        /// Codes number upward from zero in declaration order, so MALL_UNKNOWN is 19 and MALL_MAX
        /// is 20; inserting a member shifts every later value.
        /// </summary>
        MALL_OK = 0,
        MALL_PARAM_ERROR, // 参数非法
        MALL_NOTOPEN,  // 商城未开启
        MALL_NOTSELL,  // 物品出售状态为不显示
        MALL_BILL_CASH_NOTENOUGH, // 现金不足
        MALL_BILL_CHANGE_NOTENOUGH, // 点券不足
        MALL_BILL_MONEY_NOTENOUGH, // 铜钱不足
        MALL_BILL_INCONFORMITY, // 支付方式与商品属性不符
        MALL_PAYTYPE_INCONFORMITY, // 购买支付方式与配置不符
        MALL_ITEMKIST_EMPOTY, // 背包已满
        MALL_ITEMGRID_NOTENOUGH, // 合并重复道具时，检测点券背包剩余空间不足
        MALL_ITEM_UNIQUEEXIST, // 唯一物品已存在
        MALL_ITEM_NOTRENEW, // 不支持续费的物品
        MALL_ITEM_MAILTOOMUCH, // 邮箱中道具数量太多
        MALL_ITEM_COUNTERROR, // 购买次数，整个有服务器来判断
        MALL_ITEM_SEXERROR, // 性别
        MALL_ITEM_FRIENDERROR, // 好感
        MALL_ITEM_SAMEERROR, // 已经拥有
        MALL_ITEM_CANNOTBUYBADGECARD, // 舞团徽章卡不能购买
        MALL_UNKNOWN,
        MALL_MAX
    }

    /// <summary>
    /// Implementers expose prices only through getters; the interface gives no way to set them.
    /// </summary>
    public interface IPayInfo
    {
        uint PriceM { get; }
		uint PriceG { get; }
		uint PriceMbind { get; }
    }
    
}
