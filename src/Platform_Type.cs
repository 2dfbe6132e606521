/// <summary>
/// Byte-sized channel codes; the values are not contiguous, for example there is no 35, 37 or 38.
/// </summary>
public enum Platform_Type : byte
{
    None = 0,           // 非法值
    Internal = 1,       // 本地
    DownJoy = 2,        // 当乐
    UCWeb = 3,          // UC
    Tencent = 4,        // 腾讯
    WL91 = 5,           //91无限
    MIUI = 6,           //MIUI
    IOS = 7,            //IOS
    QH360 = 8,          // 360
    BAIDU = 9,          // BAIDU
    KUWO = 10,          // 酷我
    I4399 = 11,          // 4399
    PPHelp = 12,        // pp助手
    TTDT = 13,          // 天天动听
    KINGSOFT = 14,      //金山手助
    Efunfun = 15,       //游民
    GAMECENTER = 16,    //IOS中心.
    YUENAN = 17,        //越南Visport
    DDL = 18,           //当乐的 24小时渠道
    OPPO = 19,          //OPPO
    WDJ = 20,           //豌豆荚
    KUAIYONG = 21,      //快用
    TONGBUTUI = 22,     //同步推
    ANZHI = 23,         //安智
    LENOVO = 24,        //联想
    ALIBABA = 25,       //阿里巴巴
    YINGYONGHUI = 26,   //应用汇
    SGMY = 27,          //搜狗默游
    VIVO = 28,          //VIVO
    XUNLEI = 29,        //迅雷
    SY37 = 30,          //37SY
    ENG_DDL = 31,       //渠道
    HUAWEI = 32,        //华为
    THAILAND = 33,      //泰国
    INDONESIA = 34,     //印尼
    MUMAYI   = 36,      //木蚂蚁
    KUGOU = 39,
    AMIGO = 40,
    PPW = 41,
    AISI = 42,
    YYGAME = 43,
    ITOOLS = 45,
    BRAZIL = 46,
    PPS = 47,
    DOUDOU = 48,
    YOUYOU = 49,
    KOREA = 50,
    JIEJI = 51,
    DIANXIN = 52,
    YOUKU = 53,
    KUPAI = 54,
    XY = 57,
    KY7659 = 58,
    IIAPPLE = 61,
    INDIA = 62,
    SAUDI = 63,
    TURKEY = 64,
    /// <summary>
    /// Max is a bound and must stay above the largest real code.
    /// </summary>
    Max = 65,           //无意义
}
