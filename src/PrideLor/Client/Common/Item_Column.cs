namespace PrideLor.Client.Common
{
    /// <summary>
    /// The columns that hold items: the bag's columns first, then the columns of what the player
    /// wears (ItemPlayerColumn_...).
    /// </summary>
    public enum Item_Column : ushort
    {
        ItemColumn_Bag,
        ItemBagColumn_Cloth,
        ItemBagColumn_Clothe,
        ItemBagColumn_ClothCapsule,
        ItemBagColumn_Badge,
        ItemBagColumn_Expandable,
        ItemBagColumn_Storage,
        ItemBagColumn_ChildCloth,
        ItemBagColumn_ChildPorps,
        ItemBagColumn_Equiped,
        ItemBagColumn_Third,
        ItemColumn_KingGameToolBarProp,
        ItemEquipColumn,
        ItemPlayerColumn_Head,
        ItemPlayerColumn_Body,
        ItemPlayerColumn_Cloth,
        ItemPlayerColumn_ClothCapsule,
        ItemPlayerColumn_ClothTransform,
        ItemPlayerColumn_Badge,
        ItemPlayerColumn_WeddingRing,
    }
}
