/*
 * Pairs a game message type with the processor that handles it, and lists base codes for each
 * message group. NetMsgProcessorPair is a plain mutable holder whose type and processor can both
 * be replaced after construction.
 */
namespace PrideLor.Client.Network
{
    /// <summary>
    /// 网络消息处理类
    /// </summary>
    public class NetMsgProcessorPair
    {
        private NetMsgProcessor m_processor; //处理器
        private GameMsgType m_uMsgType; //消息类型

        /// <summary>
        /// Both arguments are stored as given with no checks, so a null processor is accepted.
        /// </summary>
        public NetMsgProcessorPair(GameMsgType MsgType, NetMsgProcessor processor)
        {
            m_uMsgType = MsgType;
            m_processor = processor;
        }

        public NetMsgProcessor getProcessor()
        {
            return m_processor;
        }

        public void setProcessor(NetMsgProcessor value)
        {
            m_processor = value;
        }

        public GameMsgType getMsgType()
        {
            return m_uMsgType;
        }

        public void setMsgType(GameMsgType value)
        {
            m_uMsgType = value;
        }
    }

    /// <summary>
    /// Every code is a multiple of 256, so each group sits in the high byte of the ushort with a
    /// zero low byte; for example MSG_TYPE_PLAYER is 1280 = 5 × 256 = 0x0500. Not every high byte
    /// is used: nothing sits at 1536 or 2560.
    /// </summary>
    class NetMsgTypeDef
    {
        public const ushort MSG_TYPE_SYSTEM = 0; //系统消息
        public const ushort MSG_TYPE_ACCOUNT = 256; //账号消息
        public const ushort MSG_TYPE_LOGIN = 512; //登录消息
        public const ushort MSG_TYPE_CHAT = 768; //聊天相关
        public const ushort MSG_TYPE_SERVER = 1024; //服务器相关
        public const ushort MSG_TYPE_PLAYER = 1280; //玩家相关
        public const ushort MSG_TYPE_QUEST = 1792; //任务相关
        public const ushort MSG_TYPE_EXCHANGE = 2048; //纪念币兑换	
        public const ushort MSG_TYPE_FRIEND = 2304; //好友自助
        public const ushort MSG_TYPE_FAMILY = 4096; //家族 
        public const ushort MSG_TYPE_MAIL = 4608; //邮箱
        public const ushort MSG_TYPE_MALL = 4864; //商城自助相关
        public const ushort MSG_TYPE_ROOM = 5120; //房间相关
        public const ushort MSG_TYPE_COUPLE = 5376; //情侣;
        public const ushort MSG_TYPE_RANKING = 5632; //排行榜
        public const ushort MSG_TYPE_VIP = 6144; //VIP相关信息
        public const ushort MSG_TYPE_CHECKIN = 6400; //签到领取相关	
        public const ushort MSG_TYPE_ACTIVITY = 6656; //活动
        public const ushort MSG_TYPE_DANCEGROUP = 6912; //情侣舞蹈基地
        public const ushort MSG_TYPE_STUDIO = 7168; //录音室
        public const ushort MSG_TYPE_AMUSEMENT = 7424; //游乐园
        public const ushort MSG_TYPE_PLATFORMPRIVILEGE = 7936; //平台特权
        public const ushort MSG_TYPE_LANTERN = 8192; //幸运空间
        public const ushort MSG_TYPE_NOTIFICATION = 8448; //用户通知消息
        public const ushort MSG_TYPE_MONTHCARD = 8704; //月卡消息
        public const ushort MSG_TYPE_LWSTAR = 8960; //累计登陆周末之星
        public const ushort MSG_TYPE_REDPACKET = 9216; //集红包活动
        public const ushort MSG_TYPE_MEDAL = 9472; //勋章系统
        public const ushort MSG_TYPE_HANDBOOK = 9728; //宝鉴系统
        public const ushort MSG_TYPE_VEHICLE = 9984; //坐骑系统
        public const ushort MSG_TYPE_FAIRYLAND = 10496; //探险岛系统
        public const ushort MSG_TYPE_NEWROOM = 10752; //新房间消息
        public const ushort MSG_TYPE_NEWROOMBROADCAST = 11008; //新房间广播消息
        public const ushort MSG_TYPE_CATWALK = 11264; //T台消息
        public const ushort MSG_TYPE_STARSHOW = 11520; //星光大典消息
        public const ushort MSG_TYPE_ONEYUAN = 11776; //一元礼包
        public const ushort MSG_TYPE_LOVEFUND = 12032; //心宇宙
        /// <summary>
        /// Jumps from 12032 (47 × 256) to 12800 (50 × 256), leaving high bytes 48 and 49
        /// unassigned.
        /// </summary>
        public const ushort MSG_TYPE_CHILD = 12800; //宝宝系统
        public const ushort MSG_TYPE_STARMENTOR = 13056; //明星导师
    }
}
