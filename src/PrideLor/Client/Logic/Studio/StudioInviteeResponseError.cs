/*
 * Byte results for an invited player's answer to a studio invitation: Success = 0, then failures
 * for being in a dance or wedding room, a missing or full studio, no invitation, bad data, or a
 * studio already started.
 */
namespace PrideLor.Client.Logic.Studio
{
    public enum StudioInviteeResponseError : byte
    {
        Success = 0,
        InDancingRoom = 1,            // 接受游戏房间内邀请时出现的状态
        InWeddingRoom = 2,            // 接受婚礼房间内邀请时出现的状态
        NoPhotoRoom = 3,              // 接受拍照房间外邀请时出现的状态
        NotSupportInvite = 4,         // 摄影棚状态不允许邀请
        RoomFull = 5,                 // 房间已满
        NoInvitation = 6,             // no invitation
        InOhterPlace = 7,             // 出现该消息的时候，摄影棚状态应该是ready之后
        InvalidData = 8,              // 非法的数据
        Started = 9,                  // 拍照棚已经开始
    }
}
