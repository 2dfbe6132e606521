
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Explicit values 0 to 11; Max 12 is one past CharmValue and can size per-kind arrays.
    /// </summary>
    public enum ItemNumerical_Type : byte
    {
        None = 0,               //points_type_unknown			= 0;	// 无
        Money = 1,              //points_type_money           = 1;   // 金币
        MCoin = 2,              //points_type_mcoin           = 2;   // Mcoin
        MBCoin = 3,             //points_type_mb_coin         = 3;   // MB币
        EXP = 4,            // 经验值
        Honor = 5,          // 声望值
        Contribution = 6,   // 工会贡献值
        VipValue = 7,       //VIP经验
        Intimacy = 8,           //亲密度
        Activeness = 9,     //工会活跃值
        VipGrowth=10,       //VIP成长值
        CharmValue = 11,//人气值
        Max = 12, //最大值
    }
}
