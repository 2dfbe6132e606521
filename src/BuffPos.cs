/// <summary>
/// The slots of the buff icons on a player's board, in the order the board shows them; BuffPos_End
/// is the count.
/// </summary>
public enum BuffPos
{
    BuffPos_CapaValue,
    BuffPos_Marry,
    BuffPos_Exp,
    BuffPos_CostumeActivity,
    BuffPos_FamilySpecial,
    BuffPos_End,
}
