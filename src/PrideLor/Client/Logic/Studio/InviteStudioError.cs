namespace PrideLor.Client.Logic.Studio
{
    public enum InviteStudioError : byte
    {
        /// <summary>
        /// Codes 4 and 7 carry the same comment, but they are separate values.
        /// </summary>
        Success = 0,
        NotInRoom = 1,          // 用户不在房间中
        RoomNotSupport = 2,     // 房间状态不支持该功能
        NotHost = 3,            // 用户不是房主
        NotCouple = 4,          // 配偶不在线
        TooMany = 5,            // 用户邀请次数已用尽
        TooFrequent = 6,        // 用户邀请过于频繁
        InOtherPlace = 7,       // 配偶不在线
        InviteSelf = 8,         // 邀请自己.
        InvalidData = 9,        // 非法数据
        AlreadyInPhotoRoom = 10,    // 已经在该房间中
    }
}
