namespace PrideLor.Client.Network.MiShu
{
    /// <summary>
    /// No access modifier, so this enum is internal.
    /// </summary>
    enum eTargetType : byte
    {
        TARGET_MUSIC	= 0,	//音乐
        TARGET_ITEMUSE	= 1,	//道具兑换
        TARGET_ITEMCOLLECTION = 2, //道具收藏
        TARGET_LEVEL	= 3,	//达到指定等级
        TARGET_HOTVALUE	= 4,	//异性缘任务
        TARGET_FRIENDCOUNT = 5, //好友任务
        TARGET_MARRIAGELEVEL = 6,//结婚等级达到
        TARGET_GROUPLEVEL = 7,	//舞团等级达到
        TARGET_SCHOOL = 8, //学校等级达到
    }
}
