/*
 * Configuration message. doDecode fills the seven fields in the order they are declared. The
 * storage rule is a length-prefixed string read between the int max level and the challenge count,
 * and it is kept as the raw string.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 服务器发送精灵乐园配置信息
    /// </summary>
    public class GameMsg_S2C_FairyConfig : GameMsgBase
    {
        /// <summary>
        /// 最大关卡等级
        /// </summary>
        public int m_nMaxLevel;

        /// <summary>
        /// 存储规则（逗号分割数组）
        /// </summary>
        public string m_StrStorageRule;

        /// <summary>
        /// 默认挑战剩余次数
        /// </summary>
        public int m_nDefaultChallengeCount;

        /// <summary>
        /// 默认购买次数
        /// </summary>
        public int m_nDefaultBuyTimes;

        /// <summary>
        /// 购买消费货币类型
        /// </summary>
        public byte m_nBuyCostType;

        /// <summary>
        /// 购买一次消费金额
        /// </summary>
        public int m_nBuyCost;

        /// <summary>
        /// 已经购买次数
        /// </summary>
        public int m_nUsedBuyTimes;

        public GameMsg_S2C_FairyConfig()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_CONFIG)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nMaxLevel = DataIn.GetInt();
            this.m_StrStorageRule = DataIn.GetPerfixString();
            this.m_nDefaultChallengeCount = DataIn.GetInt();
            this.m_nDefaultBuyTimes = DataIn.GetInt();
            // The cost type is one byte, read between the two int purchase fields. Changing its
            // width would shift m_nBuyCost and m_nUsedBuyTimes.
            this.m_nBuyCostType = DataIn.GetByte();
            this.m_nBuyCost = DataIn.GetInt();
            this.m_nUsedBuyTimes = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyConfig();
        }
    }
}
