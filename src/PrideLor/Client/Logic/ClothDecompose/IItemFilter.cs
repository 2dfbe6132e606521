/*
 * Declares a filter that the item list sets up through write-only setters and then checks through
 * DataChanged and IsHasAttribute.
 */
namespace PrideLor.Client.Logic.ClothDecompose
{
    public interface IItemFilter
    {
        Common.GoodsType[] CurGoodsType { set; }
        Mall.SortType CurSortType { set; }
        string CurFilter { set; }
        byte Attr { set;}
        bool DataChanged { get; }
        bool IsHasAttribute(Common.GoodsType goodsType, byte nattr);
    }
}
