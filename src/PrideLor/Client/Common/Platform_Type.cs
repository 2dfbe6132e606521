
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Gaps: 35, 37, 38, 44, 55, 56, 59 and 60 are unused. Max is one past the last platform, not a
    /// member count.
    /// </summary>
    public enum Platform_Type : byte
    {
        None = 0,
        Internal, //Internal
        DownJoy,  //当乐
        UCWeb,    //UC
        Tencent,  //腾讯
        WL91, //91
        MIUI, //小米
        IOS,  //IOS
        QH360,    //360
        BAIDU, //百度
        KUWO, //酷我
        I4399,    //4399
        PPHelp,   //PP苹果助手
        TTDT, //天天动听
        KINGSOFT, //金山
        Efunfun,  //智明星通,ffxy.pc
        GAMECENTER, //GAMECENTER
        YUENAN,     //越南
        DDL,        //对对碰
        OPPO,       //OPPO
        WDJ,        //豌豆荚
        KUAIYONG,   //快用
        TONGBUTUI,  //同步推
        ANZHI,      //安智
        LENOVO, //联想,乐蛙
        ALIBABA,//阿里巴巴
        YINGYONGHUI,    //应用汇
        SGMY,  //水果蜜蜂                       
        VIVO,   //VIVO
        XUNLEI, //迅雷
        SY37,   //37Sy
        ENG_DDL,    //泰国对对碰
        HUAWEI, //华为
        THAILAND,   //泰国
        INDONESIA, //印尼
          /// <summary>
          /// The explicit 36 restarts numbering after INDONESIA 34.
          /// </summary>
          MUMAYI = 36, //木蚂蚁
        KUGOU = 39, //酷狗
        AMIGO, // 阿米人
        PPW, //PP助手
        AISI,  //爱思助手
        YYGAME,//友玩
        ITOOLS = 45,// 疯狂工具
        BRAZIL,//巴西印度尼西亚
        PPS,    //PPS
        DOUDOU,//逗逗
        YOUYOU,//悠悠
        KOREA,//韩国
        JIEJI,//节奇
        DIANXIN,//点心
        YOUKU,//优酷
        KUPAI, // 酷派
        XY = 57,//新宇  饭否  91手机
        KY7659, //酷易7659手机平台
        IIAPPLE = 61,//爱苹果
        INDIA,//印度
        SAUDI,//阿拉伯
        TURKEY,// 土耳其
        TT ,//TT手机
        PPTV, //PPTV
        MEITU,//美图
        USE91_IOS,
        USE_302,
        QIDIAN,
        YISHIWAN,
        XUNYOU,
        LORDAFEN,
        Max,

        // The names ThirdLoginControl and WorldUI_Control give the platforms above.
        DOWNJOY = DownJoy,
        WEB_UC = UCWeb,
        USE91 = WL91,
        TENCENT = Tencent,
        QIHOO360 = QH360,
        KUWOSDK = KUWO,
        YOUXIPAI4399 = I4399,
        PPHELP = PPHelp,
        EFUNFUN = Efunfun,
        VIETNAM = YUENAN,
        MMY = MUMAYI,
        YY = YYGAME,
    }
}
