namespace PrideLor.Client.Common
{
    /// <summary>
    /// The cloth slot byte of an item (its third type): Undefined is the byte form of
    /// ItemCloth_Type_Null (-1), an item worn in no slot.
    /// </summary>
    public enum EquipType : byte
    {
        EquipType_Undefined = 255
    }
}
