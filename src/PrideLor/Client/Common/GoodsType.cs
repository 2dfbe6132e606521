
/*
 * Int-backed goods categories numbered 0 through 27. Adult categories take 0–16 and Child
 * categories take 17–27.
 */
namespace PrideLor.Client.Common
{
    public enum GoodsType
    {
        /// <summary>
        /// -1 lies below every category value.
        /// </summary>
        NONE = -1,
        HOT = 0,
        REBATE = 1,
        NEW = 2,
        RECOMMEND = 3,
        HAIRSTYLE = 4,
        JACKET = 5,
        TROUSERS = 6,
        SHOES = 7,
        PROPS = 8,
        BADGE = 9,
        HANDWING = 10,
        OTHER = 11,
        PRECIOUS = 12,
        WEDDINGRING = 13,
        VEHICLE = 14,
        TATTOO = 15,
        LIMIT = 16,
        ChildAll = 17,
        ChildNew = 18,
        ChildHot = 19,
        ChildRebate = 20,
        ChildRecommend = 21,
        ChildHair = 22,
        ChildFace = 23,
        ChildCloth = 24,
        ChildOther = 25,
        ChildProps = 26,
        ChildPrecious = 27,
        /// <summary>
        /// COUNT 28 equals the number of categories from HOT 0 through ChildPrecious 27.
        /// </summary>
        COUNT = 28,
    }
}
