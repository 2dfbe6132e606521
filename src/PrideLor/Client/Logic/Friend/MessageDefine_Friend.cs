namespace PrideLor.Client.Logic.Friend
{
    public enum FriendTempType : byte
    {
        PlayMate,
        ChatMate,
    }

    /// <summary>
    /// Max follows LdolAndFans, so it is 10.
    /// </summary>
    public enum FriendRelation : byte
    {
        None = 0,                   // 未知
        Friend = 1,                 // 好友
        BrotherAndBrother = 2,      // 兄弟
        BrotherAndSister = 3,       // 兄妹
        SisterAndBrother = 4,       // 姐弟
        SisterAndSister = 5,        // 姐妹
        Faction = 6,                // 帮友
        MasterAndApprentice = 7,    // 师徒
        HostAndServant = 8,         // 主仆
        LdolAndFans = 9,            // 偶像与粉丝
        Max
    }
    /// <summary>
    /// The values must stay in step with the ID column of the relation table named below; after
    /// Friend = 1 they count up implicitly, so Fans is 13.
    /// </summary>
    public enum FriendRelationName : byte
    {
        // 好友关系
        // 关系ID跟客户端关系表SchemaFriendRelationing ID必须对应
        Friend = 1,     // 好友
        BrotherOld,     // 兄弟(男主)
        BrotherYoung,   // 兄弟(男次)
        SisterOld,      // 姐妹(女主)
        SisterYong,     // 姐妹(女次)
        FactionBoss,    // 帮主
        FactionBrother, // 帮友
        Master,         // 师傅
        Apprentice,     // 徒弟
        Host,           // 主人
        Servant,        // 仆人
        Ldol,           // 偶像
        Fans,           // 粉丝
    }

    /// <summary>
    /// Implicit values 0 to 3, with Free at 0.
    /// </summary>
    public enum FriendRoomState : byte
    {
        FriendRoomState_Free,   
        FriendRoomState_Waiting,
        FriendRoomState_Watching,
        FriendRoomState_Dancing,
    }

    /// <summary>
    /// Values are fixed explicitly, so reordering does not change what is sent.
    /// </summary>
    public enum LBSGetInfoType : byte
    {
        WorldUI_EnterMap = 0,       // 世界UI, 请求附近信息Console发起
        FriendUI_GetNearby = 1,     // 好友UI, 请求附近信息, 请求TA的位置
    }
}
