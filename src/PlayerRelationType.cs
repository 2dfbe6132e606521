
/// <summary>
/// How a player on an amusement device relates to its partner, as the server sends it: 1 is a
/// couple's confession, 2 one player showing their love (see the scene behaviour handlers).
/// </summary>
public enum PlayerRelationType : byte
{
    CUR_PLAYER_COUPLE = 1,
    CUR_PLAYER_OWNER = 2,
}
