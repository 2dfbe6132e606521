namespace PrideLor.Client.Common
{
    /// <summary>
    /// Implicit values: Limit is 18 and ChildAll 19. GoodsType puts ChildAll at 17, so a direct
    /// cast between the two mismatches categories.
    /// </summary>
    public enum MallUICategory : byte
    {
        //全部
        All,
        //新品上架
        New,
        //热卖商品
        Hot,
        //超值折扣
        Rebate,
        //点券道具
        Gold,
        //衣服
        Cloth,
        //发型
        Hair,
        //套装
        Coat,
        //裤装
        Pant,
        //鞋靴
        Shoes,
        //饰品
        Decs,
        //怪物秀秀徽章
        Badge,
        //其他
        Other,
        //翅膀
        Wing,
        //新郎服/花童服/新娘服
        WeddingRing,
        //道具
        Prop,
        //贵重物品
        Precious,
        //纹身
        Tattoo,
        //限时物品
        Limit,

     
          //童装界面所有
        ChildAll,
        //童装新品上架
        ChildNew,
        //童装热卖
        ChildHot,
        //童装超值折扣
        ChildRebate,
        //童装推荐
        ChildDeduction,
        //童装发型
        ChildHair,
        //童装面部
        ChildFace,
        //童装衣服
        ChildCloth,
        //童装其他
        ChildOther,
        //童装道具
        ChildProps,
        //童装贵重物品
        ChildPrecious,
    }
}
