
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Int-backed codes 0 to 16 with no gaps; 0 is success and every other code is a failure.
    /// </summary>
    public enum RedPacketError
    {
        RedPacket_Success = 0,//成功
        RedPacket_NotOpen = 1,//红包未开放
        RedPacket_PeopleCountError = 2,//红包数量个数错误
        RedPacket_ConfigNot = 3,//红包金额不正确
        RedPacket_NotExist = 4,//红包不存在
        RedPacket_HasOpened = 5,//红包已拆过
        RedPacket_AllOpen = 6,//红包已经拆完
        RedPacket_MbCoinError = 7,//红包金额错误
        RedPacket_NotPower = 8,//权限不足
        RedPacket_HasSend = 9,//已发过红包
        RedPacket_NotOnline = 10,//对方不在线
        RedPacket_NotEnoughMoney = 11,//金额不足
        RedPacket_NotFriend = 12,//不是好友关系
        RedPacket_WordError = 13,//红包话语错误
        RedPacket_NotBigSpeak = 14,//不能发大喇叭
        RedPacket_APMSlow = 15,//活跃度不足
        RedPacket_MCoinNotEnough = 16,//钻卷余额不足
    }

    /// <summary>
    /// 红包发送范围
    /// </summary>
    public enum RedPacketScope
    {
        /// <summary>
        /// None 0 is the zero value of RedPacketScope.
        /// </summary>
        None,//无
        RedPacket_Heroic,//功勋红包
        RedPacket_Blessing,//祝福红包
    }
}
