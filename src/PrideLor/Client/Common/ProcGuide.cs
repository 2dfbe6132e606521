/*
 * Byte-sized guide steps with explicit values: None 0, Finish 1, then steps 2 to 15, each prefixed
 * with a screen name such as World or Mall. Finish sits before the steps rather than after them.
 */
namespace PrideLor.Client.Common
{
    public enum ProcGuide : byte
    {
        None = 0,
        Finish = 1,
        World_ToEnterLobby = 2,
        Lobby_ToCreateRoom = 3,
        Lobby_ToConfirmRoom = 4,
        Room_ToEnterMall = 5,
        Mall_ToUseFilter = 6,
        Mall_ToFilterCoat = 7,
        Mall_ToBuyCoat = 8,
        Mall_ToSaveRole = 9,
        Cart_ToPayGoods = 10,
        Cart_ToReturnRoom = 11,
        Room_ToStartDance = 12,
        World_ToPressBoard = 13,
        World_ToPressQuest = 14,
        World_ToCompleteQuest = 15,
    }
}
