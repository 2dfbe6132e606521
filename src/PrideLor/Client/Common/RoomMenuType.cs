
namespace PrideLor.Client.Common
{
    /// <summary>
    /// KickOut is 8; Max 9 is one past it.
    /// </summary>
    public enum RoomMenuType : byte
    {
        ViewCard,   
        AddFriend,  
        AddCouple,  
        AddBlack,   
        Chat,       
        AddToDanceGroup,   
        Interaction,   
        SetHost,       
        KickOut,
        Max,
        // The couple and kick entries as the room window's seats name them.
        Couple = AddCouple,
        Kick = KickOut,
    }
}
