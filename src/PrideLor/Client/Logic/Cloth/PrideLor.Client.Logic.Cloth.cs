/*
 * Cloth effect filters by garment slot, plus the two effect kinds LevelUp and Replace.
 */
namespace PrideLor.Client.Logic.Cloth
{
    public enum ClothEffectFilter : byte
    {
        Hair,
        Coat,
        Pant,
        Shoes,
        Suit,
        Seal
    }

    public enum ClothEffectSucType : byte
    {
        LevelUp,
        Replace
    }
}
