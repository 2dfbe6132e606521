/// <summary>
/// The options of the amusement-room player menu; the buttons are laid out in this order.
/// </summary>
public enum AmusementOption
{
    ViewCard,
    AddFriend,
    AddBlacklist,
    Chat,
    AddCouple,
    Interaction,
    AddToDanceGroup,
    KickPlayer,
    SetHost,
}
