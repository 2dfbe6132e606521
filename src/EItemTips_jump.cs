/// <summary>
/// 跳转类型: where an item's "how to get it" entry leads; a value read from the table is valid
/// only strictly between None and Max.
/// </summary>
public enum EItemTips_jump
{
    None,
    Mall,
    Activity,
    Max,
}
