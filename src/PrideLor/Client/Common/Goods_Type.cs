namespace PrideLor.Client.Common
{
    /// <summary>
    /// Reward ids that stand for money instead of an item (the star privilege book's rewards).
    /// </summary>
    public enum Goods_Type : uint
    {
        Goods_Type_Money,
        Goods_Type_BindMoney,
    }
}
