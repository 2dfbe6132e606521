using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Item;

/// <summary>
/// Which bag tab an item shows under: a tab is the mall's goods type of the same name.
/// </summary>
public class CItemBagFilter
{
    /// <summary>
    /// The bag columns a tab lists from: every bag column but the storage; CheckFilter then picks
    /// the tab's items.
    /// </summary>
    public List<Item_Column> GetFilterColumns(ItemBagFilter filterType)
    {
        List<Item_Column> columns = new List<Item_Column>();
        for (Item_Column column = Item_Column.ItemColumn_Bag; column <= Item_Column.ItemBagColumn_Third; ++column)
        {
            if (column != Item_Column.ItemBagColumn_Storage)
            {
                columns.Add(column);
            }
        }
        return columns;
    }

    public bool CheckFilter(ItemBagFilter filterType, CItemBase itemBase)
    {
        if (itemBase == null || itemBase.ItemInfo == null)
        {
            return false;
        }
        if (filterType == ItemBagFilter.ALL)
        {
            return true;
        }
        GoodsType goodsType = GoodsType.NONE;
        switch (filterType)
        {
            case ItemBagFilter.HAIR: goodsType = GoodsType.HAIRSTYLE; break;
            case ItemBagFilter.JACKET: goodsType = GoodsType.JACKET; break;
            case ItemBagFilter.PANT: goodsType = GoodsType.TROUSERS; break;
            case ItemBagFilter.SHOES: goodsType = GoodsType.SHOES; break;
            case ItemBagFilter.PROPS: goodsType = GoodsType.PROPS; break;
            case ItemBagFilter.BADGE: goodsType = GoodsType.BADGE; break;
            case ItemBagFilter.HANDWING: goodsType = GoodsType.HANDWING; break;
            case ItemBagFilter.WEDDINGRING: goodsType = GoodsType.WEDDINGRING; break;
            case ItemBagFilter.OTHER: goodsType = GoodsType.OTHER; break;
            case ItemBagFilter.VEHICLE: goodsType = GoodsType.VEHICLE; break;
            case ItemBagFilter.TATTOO: goodsType = GoodsType.TATTOO; break;
        }
        return goodsType != GoodsType.NONE && GoodsCategory.GetTypesByItemInfo(itemBase.ItemInfo).Contains(goodsType);
    }
}
