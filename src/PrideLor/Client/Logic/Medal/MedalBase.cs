using System;

using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Medal
{
    /// <summary>
    /// Starts at 1, so 0 is not a valid kind. Honour is pinned to 7 while Other is 6, so the values
    /// have no gap.
    /// </summary>
    public enum MedalKindEnum : byte
    {
        VIP = 1,  // VIP勋章  	               
	    Loveliness,  // 魅力勋章
	    Mood,        // 心情勋章
	    Version,     // 版本勋章
	    Fashion,     // 时尚勋章
	    Other,       // 其他勋章
	    Honour = 7,     // 荣誉
        Privilege,		// 特权
	    Special,           // 特殊需求
        /// <summary>
        /// MAX is 10 and serves as a count bound, not a kind.
        /// </summary>
        MAX
    }

    public enum MedalConditionType : byte
    {
        Level = 0, //等级
        VIPLevel, //VIP
        BuyItem, //购买道具数量
        UseMoney, //消费金额
        Rank, //付费排名
        Collection,//收藏数
        Blink, //闪光次数
        MedalPoint,//勋章点数
        ClothEffect, //绚丽分数
        MAX
    };
}
