
/*
 * Byte-sized star apply results. Ok is 0, and codes 1 to 5 name distinct refusals.
 */
namespace PrideLor.Client.Common
{
    public enum SetStarFlagError : byte
    {
        FriendApplyStar_Ok = 0,
        FriendApplyStar_Notfriend = 1,
        FriendApplyStar_Selffull = 2,
        FriendApplyStar_Otherfull = 3,
        FriendApplyStar_Offline = 4,
        FriendApplyStar_IntoBlack = 5,
    }
}
