
/*
 * Byte-sized star invite result codes. 0 is Ok, and 1 through 5 name distinct refusals.
 */
namespace PrideLor.Client.Common
{
    public enum InviteStarError : byte
    {
        FriendInviteStar_Ok = 0, 
        FriendInviteStar_NotStarfriend = 1,  
        FriendInviteStar_Single = 2, 
        FriendInviteStar_Total = 3,  
        FriendInviteStar_Count = 4,  
        FriendInviteStar_Locked = 5, 
    }
}
