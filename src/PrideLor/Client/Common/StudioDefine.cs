/*
 * Byte-sized codes for photo studios: room kinds and states, per-player readiness, and the result
 * codes for entering, creating, closing, kicking, state changes, backgrounds, actions and
 * renewals. Each result enum starts with Success = 0 and numbers its own failures, so the same
 * failure name can carry different values in different enums, and a received byte must be cast to
 * the enum of the reply it came in. Casting never fails: a byte with no named member simply yields
 * an unnamed value.
 */
using System;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Max = 5 sits one past the last kind, Star = 4, so it works as an exclusive upper bound when
    /// checking a received value.
    /// </summary>
    public enum StudioType : byte
    {
        None = 0,
        Single = 1,
        Multiple = 2,
        Lover = 3,
        Star = 4,
        Max = 5,
    }

    /// <summary>
    /// The numeric order runs Free, Ready, Begin; ChangeStudioBGError treats any state other than
    /// Free or Ready as already started.
    /// </summary>
    public enum StudioState : byte
    {
        None = 0,
        Free = 1,
        Ready = 2,
        Begin = 3,
    }

    public enum StudioPlayerState : byte
    {
        None = 0,
        Ready = 1,
    }
}

namespace PrideLor.Client.Logic.Studio
{
    public enum StudioCloseType : byte
    {
        None = 0,
        HostClose = 1,      // 房主关闭
        TimeUp = 2,         // 时间到关闭
    }

    public enum TryEnterMyStudioError : byte
    {
        Success = 0,
        NotCreateSuchRoom = 1,      // 该地图没有这个房间
        InPhotoRoom = 2,            // 在预拍照房间中
        InDanceRoom = 3,            // 在舞蹈房间中
        InWeddingRoom = 4,          // 在婚礼房间中
        InLobby = 5,                // 在大厅
        HasAnotherRoom = 6,         // 拥有另外一个在自己在它地图的房间
        Unkonwn = 7,                // 未知错误
    }

    /// <summary>
    /// InPhotoRoom is 5 here but 2 in TryEnterMyStudioError, and InLobby is 8 here but 5 there, so
    /// the two enums cannot be cast into each other.
    /// </summary>
    public enum CreateStudioError : byte
    {
        Success = 0,
        RoomTypeError = 1,
        LevelNotEnough = 2,
        NotHasRequireItem = 3,
        AlreadyHasOwnRoomCurLine = 4,   // 在当前线路已经有一个房间
        InPhotoRoom = 5,                // 在预拍照房间中
        InDanceRoom = 6,                // 在舞蹈房间中
        InWeddingRoom = 7,              // 在婚礼房间中
        InLobby = 8,                    // 在大厅
        RoomsLimited = 9,               // 房间数量已满
        Unkonwn = 10,                   // 未知错误
        NotOpen = 11,                   // 摄影棚功能未开启.
    }

    public enum CloseStudioError : byte
    {
        Success = 0,
        NotInRoom = 1,      // 用户不在房间中
        NotHost = 2,        // 请求关闭者不是房主
    }

    public enum KickStudioPlayerError : byte
    {
        Success = 0,
        NotHost = 1,                    // 请求关闭者不是房主
        NotInRoom = 2,                  // 用户不在房间中
        BeKickedPlayerNotInRoom = 3,    // 被拉黑的玩家不在房间中
        KickSelf = 4,                   // 拉黑自己.
        UnKnown = 5,                    // 未知的错误
    }

    public enum ChangeStudioStateError : byte
    {
        Success = 0,
        NotInPhotoRoom = 1,         // 用户不在房间中
        NotHost = 2,                // 用户不是房主
        NotAllPlayerReady = 3,      // 房间内仍有玩家未准备
        RoomStateNotExist = 4,      // 请求改变的状态目前不存在
        NotChange = 5,              // 状态未改变
        InvalidData = 6,            // 非法数据
    }

    /// <summary>
    /// Failures stop at 3; a larger byte still casts to this type but matches no member.
    /// </summary>
    public enum StudioPlayerChangeStateError : byte
    {
        Success = 0,
        NotInPhotoRoom = 1,         ///< 用户不在房间中
        RoomStart = 2,              ///< 房间已经开始
        InvalidData = 3,            ///< 非法数据
    }

    /// <summary>
    /// Max = 3 bounds the real operations 1 and 2, and None = 0 names no operation.
    /// </summary>
    public enum StudioOperateType : byte
    {
        None = 0,           ///< none
        Scan = 1,           ///< 浏览
        KickedOut = 2,      ///< 踢人
        Max = 3,            ///< 越界
    }

    public enum ChangeStudioBGError : byte
    {
        Success = 0,
        NotInPhotoRoom = 1,         ///< (协议错误), 用户不在房间中, 无法改变背景
        NotHost = 2,                ///< (协议错误), 非房主无法改变背景
        RoomStarted = 3,            ///< 房间状态不为Ready和Free时候(游戏已经开始), 不能改变
        NotSuchBG = 4,              ///< 没有该背景
        RoomNotSupport = 5,         ///< 摄影棚不支持改变背景
        NotEnoughtItemCount = 6,    ///< 道具数量不足
        InvidData = 7,              ///< 无效的数据.
        Unknown = 8,                ///< 未知错误
    }

    /// <summary>
    /// Follows ChangeStudioBGError slot for slot, except that 3 reports a room not yet started
    /// instead of one already started, and 4 a missing action instead of a missing background.
    /// </summary>
    public enum ChangeStudioActionError : byte
    {
        Success = 0,
        NotInPhotoRoom = 1,         ///< (协议错误), 用户不在房间中
        NotHost = 2,                ///< (协议错误), 非房主
        RoomNotStarted = 3,         ///< 房间状态不为Start, 不能改变
        NotSuchAction = 4,          ///< 没有该表情
        RoomNotSupport = 5,
        NotEnoughItemCount = 6,     ///< 道具数量不足
        InvalidData = 7,            ///< 无效的数据.
        Unkonwn = 8,                ///< 未知错误
    }

    public enum StudioPlayerType : byte
    {
        Player = 0,     ///< 玩家
        NPC = 1,        ///< NPC
    }

    public enum RenewStudioError : byte
    {
        Success = 0,
        NoRoom = 1,             // 没有房间
        NotInRoom = 2,          // 用户不在房间中
        RoomNotSupport = 3,     // 摄影棚不支持续租
        NotEnoughItem = 4,      // 道具数不够.
        Unknown = 5,            // 未知.
    }

    /// <summary>
    /// Has no member for 0, so a default or zero-initialized value of this type matches neither
    /// Individual nor Group.
    /// </summary>
    public enum StudioActionType : byte
    {
        Individual = 1,
        Group = 2,
    }
}
